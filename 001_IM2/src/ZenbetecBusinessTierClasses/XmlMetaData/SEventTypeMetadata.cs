/*
 * Describes the S_EventType table for EntitySpaces. The constructor lists seven string columns
 * with their ordinal, length, key flag and nullability. A per-type static initializer builds the
 * one instance, registers the esDefault provider map and fills it. Meta returns that instance, and
 * GetProviderMetadata looks up a registered map by name, returning each column's database type
 * along with the source and destination table.
 */
using System;
using System.Collections.Generic;

using EntitySpaces;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class SEventTypeMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Set once inside RegisterDelegateesDefault; Meta returns it.
		/// </summary>
		private static SEventTypeMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		/// <summary>
		/// Initializing this field during type initialization runs RegisterDelegateesDefault, so
		/// meta and mapDelegates are set before Meta can return anything; the value itself is
		/// always 0.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
	
		/// <summary>
		/// Builds the column list with ordinals 0 through 6; EventType alone is in the primary key
		/// and Attributes alone is nullable.
		/// </summary>
		protected SEventTypeMetadata()
		{
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			c = new esColumnMetadata("EventType", 0, typeof(System.String), esSystemType.String);
			c.PropertyName = "EventType";
			c.IsInPrimaryKey = true;	
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			// RecordGPS and TimeLog hold one character each and map to nchar in esDefault.
			c = new esColumnMetadata("RecordGPS", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "RecordGPS";
			c.CharacterMaxLength = 1;
			_columns.Add(c);

			c = new esColumnMetadata("EventGroup", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "EventGroup";
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("Additional1", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "Additional1";
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("Additional2", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "Additional2";
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("TimeLog", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "TimeLog";
			c.CharacterMaxLength = 1;
			_columns.Add(c);

			// Attributes is mapped to ntext in esDefault, unlike the nvarchar and nchar columns.
			c = new esColumnMetadata("Attributes", 6, typeof(System.String), esSystemType.String);
			c.PropertyName = "Attributes";
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);

		}
	
		static public SEventTypeMetadata Meta()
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
            get	{ return base._columns; }
        }

		#region ColumnNames
		public class ColumnNames
		{ 
			public const string EventType = "EventType";
			public const string RecordGPS = "RecordGPS";
			public const string EventGroup = "EventGroup";
			public const string Additional1 = "Additional1";
			public const string Additional2 = "Additional2";
			public const string TimeLog = "TimeLog";
			public const string Attributes = "Attributes";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{ 
			public const string EventType = "EventType";
			public const string RecordGPS = "RecordGPS";
			public const string EventGroup = "EventGroup";
			public const string Additional1 = "Additional1";
			public const string Additional2 = "Additional2";
			public const string TimeLog = "TimeLog";
			public const string Attributes = "Attributes";
		}
		#endregion

		/// <summary>
		/// Only esDefault is registered, so any other name makes the dictionary indexer throw
		/// KeyNotFoundException; a found delegate builds the map or returns the cached one.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region MAP esDefault

		/// <summary>
		/// Runs under a lock on the type. It creates the delegate table and the singleton if they
		/// are absent, registers esDefault bound to that instance, then calls it once so its map is
		/// cached before first use. Add throws if the same name is registered a second time.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(SEventTypeMetadata))
			{
                if (SEventTypeMetadata.mapDelegates == null)
				{
					SEventTypeMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (SEventTypeMetadata.meta == null)
				{
					SEventTypeMetadata.meta = new SEventTypeMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;		
		}
	
		/// <summary>
		/// Called with esDefault, as the registered delegate is, the first call builds the type map
		/// and later calls return the cached entry from the inherited _providerMetadataMaps.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
					
				meta.AddTypeMap("EventType", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("RecordGPS", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("EventGroup", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Additional1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Additional2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("TimeLog", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("Attributes", new esTypeMap("ntext", "System.String"));			
				
			
				// Source and Destination both name S_EventType, the table this metadata describes.
				meta.Source = "S_EventType";
				meta.Destination = "S_EventType";
				
				_providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}
		#endregion		
		
	}
}
