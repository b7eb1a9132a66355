/*
 * Describes the C_TaskData table to EntitySpaces. It records seventeen columns with their CLR
 * types, sizes, key and nullability, and, under the map name "esDefault", each column's database
 * type and the table used as source and destination. The static field _esDefault is initialized by
 * RegisterDelegateesDefault, which creates the single instance in meta, registers esDefault as the
 * map delegate and runs it once, so the provider map exists before first use. Meta() returns that
 * instance, and GetProviderMetadata dispatches through the delegate table.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CTaskDataMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Protected, so outside a subclass the only instance is the one RegisterDelegateesDefault
		/// stores in meta.
		/// </summary>
		protected CTaskDataMetadata()
		{			
			_columns = new esColumnMetadataCollection();

			esColumnMetadata c;

			// The column is named "ID" in the table but its property is "Id"; ColumnNames and
			// PropertyNames keep the two spellings apart, and this is the only column where they
			// differ.
			c = new esColumnMetadata("ID", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CTaskDataMetadata.PropertyNames.Id;
			c.IsInPrimaryKey = true;
			_columns.Add(c);

			// With ID, InternalTaskID and InternalJobSetID are the only columns not marked
			// nullable; every column after them may hold null.
			c = new esColumnMetadata("InternalTaskID", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = CTaskDataMetadata.PropertyNames.InternalTaskID;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("InternalJobSetID", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = CTaskDataMetadata.PropertyNames.InternalJobSetID;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			// JobCapturedID, the two image group IDs, the three GPS columns and QuestionnaireID
			// are all nullable Guid columns, mapped to uniqueidentifier in esDefault.
			c = new esColumnMetadata("JobCapturedID", 3, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CTaskDataMetadata.PropertyNames.JobCapturedID;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("RecordCreateTime", 4, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CTaskDataMetadata.PropertyNames.RecordCreateTime;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("TaskActualStart", 5, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CTaskDataMetadata.PropertyNames.TaskActualStart;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("TaskActualEnd", 6, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CTaskDataMetadata.PropertyNames.TaskActualEnd;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("TaskStatus", 7, typeof(System.String), esSystemType.String);
			c.PropertyName = CTaskDataMetadata.PropertyNames.TaskStatus;
			c.CharacterMaxLength = 32;
			c.IsNullable = true;
			_columns.Add(c);

			// TaskAttributes and ResultSummary carry the same CharacterMaxLength and are the two
			// columns mapped to ntext in esDefault.
			c = new esColumnMetadata("TaskAttributes", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = CTaskDataMetadata.PropertyNames.TaskAttributes;
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("SignatureImageGroupID", 9, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CTaskDataMetadata.PropertyNames.SignatureImageGroupID;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("PhotoImageGroupID", 10, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CTaskDataMetadata.PropertyNames.PhotoImageGroupID;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("ResultSummary", 11, typeof(System.String), esSystemType.String);
			c.PropertyName = CTaskDataMetadata.PropertyNames.ResultSummary;
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("TaskStatusTime", 12, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CTaskDataMetadata.PropertyNames.TaskStatusTime;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("TaskStatusGPS", 13, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CTaskDataMetadata.PropertyNames.TaskStatusGPS;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("TaskActualStartGPS", 14, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CTaskDataMetadata.PropertyNames.TaskActualStartGPS;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("TaskActualEndGPS", 15, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CTaskDataMetadata.PropertyNames.TaskActualEndGPS;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("QuestionnaireID", 16, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CTaskDataMetadata.PropertyNames.QuestionnaireID;
			c.IsNullable = true;
			_columns.Add(c);
		}

		/// <summary>
		/// Static initialization completes before this method can run, so by then meta holds the
		/// instance created in RegisterDelegateesDefault.
		/// </summary>
		static public CTaskDataMetadata Meta()
		{
			return meta;
		}

		public Guid DataID
		{
			// DataID and Columns read fields kept by the esMetadata base class; Columns is the
			// collection filled by the constructor.
			get { return base._dataID; }
		}

		public bool MultiProviderMode
		{
			get { return false; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return base._columns; }
		}

		#region ColumnNames
		/// <summary>
		/// ColumnNames holds the table's spellings and PropertyNames the entity's. esColumnMetadata
		/// takes the column name and PropertyName the property name, so a new column needs an entry
		/// in both.
		/// </summary>
		public class ColumnNames
		{ 
			public const string Id = "ID";
			public const string InternalTaskID = "InternalTaskID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string JobCapturedID = "JobCapturedID";
			public const string RecordCreateTime = "RecordCreateTime";
			public const string TaskActualStart = "TaskActualStart";
			public const string TaskActualEnd = "TaskActualEnd";
			public const string TaskStatus = "TaskStatus";
			public const string TaskAttributes = "TaskAttributes";
			public const string SignatureImageGroupID = "SignatureImageGroupID";
			public const string PhotoImageGroupID = "PhotoImageGroupID";
			public const string ResultSummary = "ResultSummary";
			public const string TaskStatusTime = "TaskStatusTime";
			public const string TaskStatusGPS = "TaskStatusGPS";
			public const string TaskActualStartGPS = "TaskActualStartGPS";
			public const string TaskActualEndGPS = "TaskActualEndGPS";
			public const string QuestionnaireID = "QuestionnaireID";
		}
		#endregion	

		#region PropertyNames
		public class PropertyNames
		{ 
			public const string Id = "Id";
			public const string InternalTaskID = "InternalTaskID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string JobCapturedID = "JobCapturedID";
			public const string RecordCreateTime = "RecordCreateTime";
			public const string TaskActualStart = "TaskActualStart";
			public const string TaskActualEnd = "TaskActualEnd";
			public const string TaskStatus = "TaskStatus";
			public const string TaskAttributes = "TaskAttributes";
			public const string SignatureImageGroupID = "SignatureImageGroupID";
			public const string PhotoImageGroupID = "PhotoImageGroupID";
			public const string ResultSummary = "ResultSummary";
			public const string TaskStatusTime = "TaskStatusTime";
			public const string TaskStatusGPS = "TaskStatusGPS";
			public const string TaskActualStartGPS = "TaskActualStartGPS";
			public const string TaskActualEndGPS = "TaskActualEndGPS";
			public const string QuestionnaireID = "QuestionnaireID";
		}
		#endregion	

		#region MAP_META delegate	
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// Only "esDefault" is registered; another name makes the Dictionary indexer throw
			// KeyNotFoundException before the null check runs.
			MapToMeta mapMethod = mapDelegates[mapName];		
			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		#endregion

		#region DataBase Instantiater
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(CTaskDataMetadata))
			{
				// Runs once, from the _esDefault initializer during static initialization. meta
				// and mapDelegates are declared above _esDefault without initializers, so the
				// values set here are not overwritten by later field initialization.
				if(CTaskDataMetadata.mapDelegates == null)
				{
					CTaskDataMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				if (CTaskDataMetadata.meta == null)
				{
					CTaskDataMetadata.meta = new CTaskDataMetadata();
				}
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws on a duplicate key, so this method must not run a second
				// time; calling the delegate right away builds the provider map now.
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}

		private esProviderSpecificMetadata esDefault(string mapName)
		{			
			// Builds the map once and caches it under "esDefault"; later calls return the cached
			// object. The local meta shadows the static field of the same name.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("InternalTaskID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("JobCapturedID", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("RecordCreateTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("TaskActualStart", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("TaskActualEnd", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("TaskStatus", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("TaskAttributes", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("SignatureImageGroupID", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("PhotoImageGroupID", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("ResultSummary", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("TaskStatusTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("TaskStatusGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("TaskActualStartGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("TaskActualEndGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("QuestionnaireID", new esTypeMap("uniqueidentifier", "System.Guid"));
				// Both are C_TaskData, so queries and saves go to the same table.
				meta.Source = "C_TaskData";
				meta.Destination = "C_TaskData";
				_providerMetadataMaps["esDefault"] = meta;
			}
			return _providerMetadataMaps["esDefault"];
		}
		#endregion

		static private CTaskDataMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		/// <summary>
		/// The value 0 is not used; initializing this field is what triggers the registration
		/// above.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
	}
}
