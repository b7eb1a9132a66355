/*
 * Describes the L_EventContext table to the EntitySpaces runtime: its four columns, key, lengths
 * and provider type mapping. One instance is built during static initialization, when the field
 * initializer calls RegisterDelegateesDefault. That method creates the delegate map and the
 * singleton under a lock and registers esDefault. esDefault builds the provider-specific type map
 * once and caches it, and GetProviderMetadata looks delegates up by map name.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class LEventContextMetadata : esMetadata, IMetadata
	{
		private static LEventContextMetadata meta;
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		
		protected LEventContextMetadata()
		{
			_columns = new esColumnMetadataCollection();

			esColumnMetadata c;
	
			// EventType
			c = new esColumnMetadata("EventType", 0, typeof(System.String), esSystemType.String);
			c.PropertyName = "EventType";
			// EventType and EventContext together form the composite key used by LoadByPrimaryKey;
			// their lengths are 50 and 250 characters.
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
				
			// EventContext
			c = new esColumnMetadata("EventContext", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "EventContext";
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 250;
			_columns.Add(c);
				
			// EventStart
			c = new esColumnMetadata("EventStart", 2, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "EventStart";
			_columns.Add(c);
				
			// EventEnd
			c = new esColumnMetadata("EventEnd", 3, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "EventEnd";
			// Only EventEnd is marked nullable; EventStart keeps the metadata default.
			c.IsNullable = true;
			_columns.Add(c);
				
		}
		
		#region Singleton
		public static LEventContextMetadata Meta()
		{
			// Returns the instance built by the static initializer, which runs before this static
			// field is read.
			return meta;
		}
		#endregion
		
		static int _esDefault = RegisterDelegateesDefault();
		
		#region MapDelegates

		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(LEventContextMetadata))
			{
                if (LEventContextMetadata.mapDelegates == null)
                {
                    LEventContextMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
                }
				
				if (LEventContextMetadata.meta == null)
				{
					LEventContextMetadata.meta = new LEventContextMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws on a duplicate key, so this registration must run only
				// once, as the static field initializer arranges.
				mapDelegates.Add("esDefault", mapMethod);
				// Called right away so the esDefault provider map is built and cached during
				// initialization.
				mapMethod("esDefault");
			}
			return 0;
		}	
		
		private esProviderSpecificMetadata esDefault(string mapName) 
		{					
			// Builds the map only when it is absent; later calls return the cached instance.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				// Pairs each property with its SQL Server type, nvarchar or uniqueidentifier, and
				// the matching .NET type.
				meta.AddTypeMap("EventType", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("EventContext", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("EventStart", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("EventEnd", new esTypeMap("uniqueidentifier", "System.Guid"));				
				// Reads and writes both target the L_EventContext table.
				meta.Source = "L_EventContext";
				meta.Destination = "L_EventContext";
												
				_providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}
		
		#endregion
		
		#region Properties	
	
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
		
		#endregion
		
		#region Reverse Mapping Properties

		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for a name that was never
			// registered; this class registers only esDefault.
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}

		#endregion	
		
		#region ColumnNames
		public class ColumnNames
		{ 
			public const string EventType = "EventType";
			public const string EventContext = "EventContext";
			public const string EventStart = "EventStart";
			public const string EventEnd = "EventEnd";
		};
		#endregion	
		
		#region PropertyNames
		public class PropertyNames
		{ 
			/// <summary>
			/// These match ColumnNames because each property name equals its column name.
			/// </summary>
			public const string EventType = "EventType";
			public const string EventContext = "EventContext";
			public const string EventStart = "EventStart";
			public const string EventEnd = "EventEnd";
		};
		#endregion		
	}
}
