/*
 * Describes the C_JobData table to EntitySpaces: column names, ordinals, CLR and system types,
 * lengths, nullability and the primary key, plus a provider map of database types. One shared
 * instance is built during type initialization, when the static field _esDefault runs
 * RegisterDelegateesDefault. That method creates the instance, registers the esDefault mapping
 * delegate and calls it once, so the provider map is cached before first use. Meta() returns the
 * shared instance, and GetProviderMetadata reaches the cached map through the registered delegate.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CJobDataMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// The constructor is protected so that callers go through Meta() and share the single
		/// instance; it fills the column collection held by the base class.
		/// </summary>
		protected CJobDataMetadata()
		{			
			_columns = new esColumnMetadataCollection();

			esColumnMetadata c;

			// ID is the sole primary-key column. ID, InternalJobID and InternalJobSetID are left
			// non-nullable, and every later column sets IsNullable.
			c = new esColumnMetadata("ID", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CJobDataMetadata.PropertyNames.Id;
			c.IsInPrimaryKey = true;
			_columns.Add(c);
		
			// The database column name comes first, and PropertyName links it to the entity
			// property; CharacterMaxLength limits these string columns to 50 characters.
			c = new esColumnMetadata("InternalJobID", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = CJobDataMetadata.PropertyNames.InternalJobID;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("InternalJobSetID", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = CJobDataMetadata.PropertyNames.InternalJobSetID;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			// Every DateTime column in this table carries the same precision of 23 and scale of 3.
			c = new esColumnMetadata("RecordCreateTime", 2, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CJobDataMetadata.PropertyNames.RecordCreateTime;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("PrimaryUser", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = CJobDataMetadata.PropertyNames.PrimaryUser;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("OtherUsers", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = CJobDataMetadata.PropertyNames.OtherUsers;
			// OtherUsers, JobCapturedData and Context share this length and are the columns mapped
			// to ntext in esDefault; the other string columns use 50 or 32.
			c.CharacterMaxLength = 536870911;

			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("JobCapturedData", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = CJobDataMetadata.PropertyNames.JobCapturedData;
			c.CharacterMaxLength = 536870911;

			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("JobDriverETA", 6, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CJobDataMetadata.PropertyNames.JobDriverETA;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("JobDriverETATime", 7, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CJobDataMetadata.PropertyNames.JobDriverETATime;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			// JobDriverETAReason and JobStatus are capped at 32 characters rather than 50.
			c = new esColumnMetadata("JobDriverETAReason", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = CJobDataMetadata.PropertyNames.JobDriverETAReason;
			c.CharacterMaxLength = 32;
			c.IsNullable = true;
			_columns.Add(c);

			// The columns ending in GPS hold Guid values, matching their uniqueidentifier entries
			// in esDefault.
			c = new esColumnMetadata("JobDriverETAGPS", 9, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CJobDataMetadata.PropertyNames.JobDriverETAGPS;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("JobViewTime", 10, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CJobDataMetadata.PropertyNames.JobViewTime;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("JobViewGPS", 11, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CJobDataMetadata.PropertyNames.JobViewGPS;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("JobArrivalTime", 12, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CJobDataMetadata.PropertyNames.JobArrivalTime;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("JobArrivalGPS", 13, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CJobDataMetadata.PropertyNames.JobArrivalGPS;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("JobAccessTime", 14, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CJobDataMetadata.PropertyNames.JobAccessTime;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("JobAccessGPS", 15, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CJobDataMetadata.PropertyNames.JobAccessGPS;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("JobStatus", 16, typeof(System.String), esSystemType.String);
			c.PropertyName = CJobDataMetadata.PropertyNames.JobStatus;
			c.CharacterMaxLength = 32;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("JobStatusTime", 17, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CJobDataMetadata.PropertyNames.JobStatusTime;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("JobStatusGPS", 18, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CJobDataMetadata.PropertyNames.JobStatusGPS;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("SignatureImageGroupID", 19, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CJobDataMetadata.PropertyNames.SignatureImageGroupID;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("PhotoImageGroupID", 20, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CJobDataMetadata.PropertyNames.PhotoImageGroupID;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("Context", 21, typeof(System.String), esSystemType.String);
			c.PropertyName = CJobDataMetadata.PropertyNames.Context;
			c.CharacterMaxLength = 536870911;

			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("QuestionnaireID", 22, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CJobDataMetadata.PropertyNames.QuestionnaireID;
			c.IsNullable = true;
			_columns.Add(c);

		}
		
		/// <summary>
		/// Returns the instance created during type initialization; the first use of anything
		/// static on this class triggers that initialization.
		/// </summary>
		public static CJobDataMetadata Meta()
		{
			return meta;
		}	
		
		/// <summary>
		/// Returns the identifier kept by the base metadata class, to satisfy the IMetadata
		/// contract.
		/// </summary>
		public Guid DataID
		{
			get { return base._dataID; }
		}

		/// <summary>
		/// Always false, because only the single esDefault provider map is registered.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return false; }
		}

		public esColumnMetadataCollection Columns
		{
			get { return base._columns; }
		}					

		#region ColumnNames
		/// <summary>
		/// Database column names. They match PropertyNames except for the key, which is ID here and
		/// Id there, so row access must use these names and property lookups the other set.
		/// </summary>
		public class ColumnNames
		{ 
			public const string Id = "ID";
			public const string InternalJobID = "InternalJobID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string RecordCreateTime = "RecordCreateTime";
			public const string PrimaryUser = "PrimaryUser";
			public const string OtherUsers = "OtherUsers";
			public const string JobCapturedData = "JobCapturedData";
			public const string JobDriverETA = "JobDriverETA";
			public const string JobDriverETATime = "JobDriverETATime";
			public const string JobDriverETAReason = "JobDriverETAReason";
			public const string JobDriverETAGPS = "JobDriverETAGPS";
			public const string JobViewTime = "JobViewTime";
			public const string JobViewGPS = "JobViewGPS";
			public const string JobArrivalTime = "JobArrivalTime";
			public const string JobArrivalGPS = "JobArrivalGPS";
			public const string JobAccessTime = "JobAccessTime";
			public const string JobAccessGPS = "JobAccessGPS";
			public const string JobStatus = "JobStatus";
			public const string JobStatusTime = "JobStatusTime";
			public const string JobStatusGPS = "JobStatusGPS";
			public const string SignatureImageGroupID = "SignatureImageGroupID";
			public const string PhotoImageGroupID = "PhotoImageGroupID";
			public const string Context = "Context";
			public const string QuestionnaireID = "QuestionnaireID";
		}
		#endregion	
	
		#region PropertyNames
		/// <summary>
		/// Entity property names, used by FindByPropertyName and as the keys of the esDefault type
		/// map.
		/// </summary>
		public class PropertyNames
		{ 
			public const string Id = "Id";
			public const string InternalJobID = "InternalJobID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string RecordCreateTime = "RecordCreateTime";
			public const string PrimaryUser = "PrimaryUser";
			public const string OtherUsers = "OtherUsers";
			public const string JobCapturedData = "JobCapturedData";
			public const string JobDriverETA = "JobDriverETA";
			public const string JobDriverETATime = "JobDriverETATime";
			public const string JobDriverETAReason = "JobDriverETAReason";
			public const string JobDriverETAGPS = "JobDriverETAGPS";
			public const string JobViewTime = "JobViewTime";
			public const string JobViewGPS = "JobViewGPS";
			public const string JobArrivalTime = "JobArrivalTime";
			public const string JobArrivalGPS = "JobArrivalGPS";
			public const string JobAccessTime = "JobAccessTime";
			public const string JobAccessGPS = "JobAccessGPS";
			public const string JobStatus = "JobStatus";
			public const string JobStatusTime = "JobStatusTime";
			public const string JobStatusGPS = "JobStatusGPS";
			public const string SignatureImageGroupID = "SignatureImageGroupID";
			public const string PhotoImageGroupID = "PhotoImageGroupID";
			public const string Context = "Context";
			public const string QuestionnaireID = "QuestionnaireID";
		}
		#endregion	

		#region MAP_META delegate	
		/// <summary>
		/// Looks up and invokes the delegate registered under mapName; only esDefault is
		/// registered, and the Dictionary indexer throws KeyNotFoundException for a name that was
		/// never added.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];		
					
			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		#endregion

		#region DataBase Instantiater
		
		/// <summary>
		/// Called from the initializer of the static field _esDefault, so it returns 0 only to have
		/// a value to assign; the null checks keep meta and mapDelegates to one instance each.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(CJobDataMetadata))
			{
				if(CJobDataMetadata.mapDelegates == null)
				{
					CJobDataMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (CJobDataMetadata.meta == null)
				{
					CJobDataMetadata.meta = new CJobDataMetadata();
				}

				// The delegate is bound to the shared meta instance, and calling it immediately
				// builds and caches the provider map; Dictionary.Add would throw on a second
				// registration of the same key, which the once-only static initializer never
				// attempts.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the provider map on the first call and returns the cached one afterwards; the map
		/// is stored and read under the fixed key esDefault.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{			
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// Type maps are keyed by property name (Id, not ID), and each pairs a SQL Server
				// type with a CLR type name.
				meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("InternalJobID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("RecordCreateTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("PrimaryUser", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("OtherUsers", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("JobCapturedData", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("JobDriverETA", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobDriverETATime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobDriverETAReason", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("JobDriverETAGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("JobViewTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobViewGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("JobArrivalTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobArrivalGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("JobAccessTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobAccessGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("JobStatus", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("JobStatusTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobStatusGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("SignatureImageGroupID", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("PhotoImageGroupID", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Context", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("QuestionnaireID", new esTypeMap("uniqueidentifier", "System.Guid"));			
				


				// Source and Destination name the same table, so reads and writes both go to
				// C_JobData.
				meta.Source = "C_JobData";
				meta.Destination = "C_JobData";
				
				_providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}

		#endregion
		
		/// <summary>
		/// These two fields have no initializers, so they start null and are set inside
		/// RegisterDelegateesDefault; any initializer added here would run before _esDefault's,
		/// because static initializers run in textual order.
		/// </summary>
		static private CJobDataMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		/// <summary>
		/// Evaluating this initializer is what builds meta and registers the esDefault delegate.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
	}
}
