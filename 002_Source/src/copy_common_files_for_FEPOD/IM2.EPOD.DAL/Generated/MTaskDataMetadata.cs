/*
 * Describes the task data table to the EntitySpaces runtime. It holds column definitions, their
 * database types and the source table name. A single instance is built once by a static
 * initializer, which also registers the "esDefault" provider map and builds that map immediately.
 * Entities then fetch the schema through Meta() and GetProviderMetadata. ColumnNames and
 * PropertyNames expose the same names as constants, so they can be used in code without string
 * literals.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{	

	/// <summary>
	/// Encapsulates the 'M_TaskData' table
	/// </summary>

	public class MTaskDataMetadata : esMetadata, IMetadata
	{	

		#region MTaskDataMetadata Methods

		/// <summary>
		/// Process-wide singleton, set once by RegisterDelegateesDefault during type
		/// initialization.
		/// </summary>
		private static MTaskDataMetadata meta;
		
		/// <summary>
		/// Maps a provider map name to the delegate that builds its provider-specific metadata;
		/// only "esDefault" is registered here.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;
		
		/// <summary>
		/// Builds the column list in ordinal order 0 through 14; each esColumnMetadata is given its
		/// position explicitly, so new columns must take the next free ordinal.
		/// </summary>
		protected MTaskDataMetadata()
		{			
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// The sole primary-key column and the only one marked IsInPrimaryKey; it is not marked
			// nullable.
			c = new esColumnMetadata("InternalTaskID", 0, typeof(System.String), esSystemType.String);
			c.PropertyName = "InternalTaskID";
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("InternalJobSetID", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "InternalJobSetID";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("InternalJobID", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "InternalJobID";
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("DisplayedTaskID", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "DisplayedTaskID";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			// NumericPrecision 10 matches a 32-bit int, whose maximum 2147483647 has ten digits.
			c = new esColumnMetadata("TaskDisplayOrder", 4, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "TaskDisplayOrder";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("TaskType", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "TaskType";
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("TaskSubType", 6, typeof(System.String), esSystemType.String);
			c.PropertyName = "TaskSubType";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			// Flag-style columns like this one are limited to one character and map to nchar in
			// the provider map below.
			c = new esColumnMetadata("OnceOnlyTask", 7, typeof(System.String), esSystemType.String);
			c.PropertyName = "OnceOnlyTask";
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);

			// Precision 23 and scale 3 describe a datetime value that keeps millisecond digits.
			c = new esColumnMetadata("TaskCreationTime", 8, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "TaskCreationTime";
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("UserCreated", 9, typeof(System.String), esSystemType.String);
			c.PropertyName = "UserCreated";
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("TaskLastServerUpdate", 10, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "TaskLastServerUpdate";
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("TaskPreRequisites", 11, typeof(System.String), esSystemType.String);
			c.PropertyName = "TaskPreRequisites";
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("SignatureRequired", 12, typeof(System.String), esSystemType.String);
			c.PropertyName = "SignatureRequired";
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("PhotoRequired", 13, typeof(System.String), esSystemType.String);
			c.PropertyName = "PhotoRequired";
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("TaskAttributes", 14, typeof(System.String), esSystemType.String);
			c.PropertyName = "TaskAttributes";
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);
		}
		
		/// <summary>
		/// Because the static field initializer runs RegisterDelegateesDefault during type
		/// initialization, the first call here already sees a constructed instance.
		/// </summary>
		static public MTaskDataMetadata Meta()
		{
			return meta;
		}
		
		
		public Guid DataID
		{
			get { return base._dataID; }
		}		
		
		public bool MultiProviderMode
		{
			get { return false; }
		}		
		
		public esColumnMetadataCollection Columns
		{
			get { return base._columns; }
		}
		
	
		/// <summary>
		/// An unregistered mapName makes the Dictionary indexer throw KeyNotFoundException; null
		/// comes back only if a null delegate was stored under that name.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapDelegate = mapDelegates[mapName];
			
			if (mapDelegate != null)
				return mapDelegate(mapName);
			else 
				return null;
		}
			
		
		#endregion
		
		/// <summary>
		/// Returns an int only so that it can initialize the static _esDefault field, which runs it
		/// during type initialization. The lock and null checks guard creation of the dictionary
		/// and the singleton. Add would throw ArgumentException if "esDefault" were registered a
		/// second time.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(MTaskDataMetadata))
			{
                if(MTaskDataMetadata.mapDelegates == null)
                {
					MTaskDataMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				if (MTaskDataMetadata.meta == null)
				{
					MTaskDataMetadata.meta = new MTaskDataMetadata();
				}
				
				// The delegate is bound to the singleton instance, so later calls through
				// mapDelegates build into that instance's _providerMetadataMaps.
				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapDelegate);		
				// Invoked immediately so the provider map exists before any entity asks for it.
				mapDelegate("esDefault");
        	}
			
			return 0;
		}
		
		/// <summary>
		/// Builds the type map on the first call and caches it in _providerMetadataMaps under
		/// "esDefault". Later calls return the cached object without rebuilding it.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{	
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{						
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				
				// Each entry pairs a column with its database type and its .NET type; the two must
				// agree with the column definitions in the constructor.
				meta.AddTypeMap("InternalTaskID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InternalJobID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DisplayedTaskID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("TaskDisplayOrder", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("TaskType", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("TaskSubType", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("OnceOnlyTask", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("TaskCreationTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("UserCreated", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("TaskLastServerUpdate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("TaskPreRequisites", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("SignatureRequired", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("PhotoRequired", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("TaskAttributes", new esTypeMap("ntext", "System.String"));			


				// Both reads and writes target the same table.
				meta.Source = "M_TaskData";
				meta.Destination = "M_TaskData";
				
				this._providerMetadataMaps["esDefault"] = meta;
			}

			return this._providerMetadataMaps["esDefault"];
		}
		
		/// <summary>
		/// Static initializer whose side effect performs the one-time registration; the stored
		/// value itself is always 0.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		
		#region ColumnNames
		
		/// <summary>
		/// Database column names; in this table they are identical to the PropertyNames values.
		/// </summary>
		public class ColumnNames
		{ 
			public const string InternalTaskID = "InternalTaskID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string InternalJobID = "InternalJobID";
			public const string DisplayedTaskID = "DisplayedTaskID";
			public const string TaskDisplayOrder = "TaskDisplayOrder";
			public const string TaskType = "TaskType";
			public const string TaskSubType = "TaskSubType";
			public const string OnceOnlyTask = "OnceOnlyTask";
			public const string TaskCreationTime = "TaskCreationTime";
			public const string UserCreated = "UserCreated";
			public const string TaskLastServerUpdate = "TaskLastServerUpdate";
			public const string TaskPreRequisites = "TaskPreRequisites";
			public const string SignatureRequired = "SignatureRequired";
			public const string PhotoRequired = "PhotoRequired";
			public const string TaskAttributes = "TaskAttributes";
		}		
		#endregion
		
		#region PropertyNames
		
		/// <summary>
		/// Entity property names, used for lookups such as FindByPropertyName.
		/// </summary>
		public class PropertyNames
		{ 
			public const string InternalTaskID = "InternalTaskID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string InternalJobID = "InternalJobID";
			public const string DisplayedTaskID = "DisplayedTaskID";
			public const string TaskDisplayOrder = "TaskDisplayOrder";
			public const string TaskType = "TaskType";
			public const string TaskSubType = "TaskSubType";
			public const string OnceOnlyTask = "OnceOnlyTask";
			public const string TaskCreationTime = "TaskCreationTime";
			public const string UserCreated = "UserCreated";
			public const string TaskLastServerUpdate = "TaskLastServerUpdate";
			public const string TaskPreRequisites = "TaskPreRequisites";
			public const string SignatureRequired = "SignatureRequired";
			public const string PhotoRequired = "PhotoRequired";
			public const string TaskAttributes = "TaskAttributes";
		}		
		#endregion
	}
}
