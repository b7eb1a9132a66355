/*
 * Describes the V_Sites source for EntitySpaces: fourteen string columns with their ordinals,
 * lengths, nullability and primary key, plus a provider map from each column to its database type.
 * Exactly one instance exists. It is created while the static field _esDefault is initialised, and
 * that same step registers the esDefault builder under the name "esDefault" and calls it once, so
 * the provider map is built before any caller asks for it. Callers then reach the metadata through
 * Meta(), and GetProviderMetadata looks up the builder by map name and runs it.
 */
using System;
using System.Xml.Serialization;
using System.Data.Common;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class VSitesMetadata : esMetadata, IMetadata
	{
		#region MetadataPropertiesSupport
	
        /// <summary>
        /// Returns the single instance made during static initialisation.
        /// </summary>
        static public VSitesMetadata Meta()
        {
            return meta;
        }		
		
		public  Guid DataID
		{
			get { return base._dataID; }
		}

        /// <summary>
        /// Always false, so only the "esDefault" map is registered.
        /// </summary>
        public bool MultiProviderMode
        {
            get { return false; }
        }

        public esColumnMetadataCollection Columns
        {
            get { return base._columns;  }
        }   
		#endregion
	
		#region ColumnNames
		/// <summary>
		/// Database column names. Each currently matches its entry in PropertyNames.
		/// </summary>
		public class ColumnNames
		{ 
		    public const string SiteID = "SiteID";
		    public const string SiteTypeID = "SiteTypeID";
		    public const string SiteName = "SiteName";
		    public const string FlatNo = "FlatNo";
		    public const string BuildingNameNo = "BuildingNameNo";
		    public const string StreetAddress = "StreetAddress";
		    public const string District = "District";
		    public const string Town = "Town";
		    public const string County = "County";
		    public const string Country = "Country";
		    public const string Postcode = "Postcode";
		    public const string SiteAttributes = "SiteAttributes";
		    public const string Region = "Region";
		    public const string Area = "Area";
		};
		#endregion
		
		#region PropertyNames
		/// <summary>
		/// Entity property names linked to the columns in the constructor.
		/// </summary>
		public class PropertyNames
		{ 
            public const string SiteID = "SiteID";
            public const string SiteTypeID = "SiteTypeID";
            public const string SiteName = "SiteName";
            public const string FlatNo = "FlatNo";
            public const string BuildingNameNo = "BuildingNameNo";
            public const string StreetAddress = "StreetAddress";
            public const string District = "District";
            public const string Town = "Town";
            public const string County = "County";
            public const string Country = "Country";
            public const string Postcode = "Postcode";
            public const string SiteAttributes = "SiteAttributes";
            public const string Region = "Region";
            public const string Area = "Area";
		};
		#endregion		

		#region Map To Delegate Method Name
		private static VSitesMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;		
		/// <summary>
		/// Static fields initialise in textual order, so meta and mapDelegates are still null when
		/// this initialiser calls RegisterDelegateesDefault.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		#endregion		

		#region Static Constructor
		/// <summary>
		/// Runs once through the _esDefault initialiser. Because Dictionary.Add throws on a
		/// duplicate key, a second call would fail at the Add. Calling the delegate straight away
		/// builds and caches the provider map.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(VSitesMetadata))
			{
				if (VSitesMetadata.mapDelegates == null)
				{
					VSitesMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (VSitesMetadata.meta == null)
				{
					VSitesMetadata.meta = new VSitesMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                
				mapDelegates.Add("esDefault", mapMethod);

				mapMethod("esDefault");
			}
			return 0;
		}
		#endregion  		
		
		#region Constructor
		
		/// <summary>
		/// Protected, so the instance normally comes only from the static initialisation above.
		/// Columns are added with ordinals 0 to 13 in order.
		/// </summary>
		protected VSitesMetadata()
		{
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

		// SiteID is the only primary-key column. SiteID, SiteTypeID and SiteName never set
		// IsNullable; the other eleven set it to true.
		c = new esColumnMetadata(VSitesMetadata.ColumnNames.SiteID, 0, typeof(System.String), esSystemType.String);
		c.PropertyName = VSitesMetadata.PropertyNames.SiteID;
		c.IsInPrimaryKey = true;
		c.CharacterMaxLength = 50;
					_columns.Add(c);
		
		
		
		c = new esColumnMetadata(VSitesMetadata.ColumnNames.SiteTypeID, 1, typeof(System.String), esSystemType.String);
		c.PropertyName = VSitesMetadata.PropertyNames.SiteTypeID;
		c.CharacterMaxLength = 50;
					_columns.Add(c);
		
		
		
		c = new esColumnMetadata(VSitesMetadata.ColumnNames.SiteName, 2, typeof(System.String), esSystemType.String);
		c.PropertyName = VSitesMetadata.PropertyNames.SiteName;
		c.CharacterMaxLength = 50;
					_columns.Add(c);
		
		
		
		c = new esColumnMetadata(VSitesMetadata.ColumnNames.FlatNo, 3, typeof(System.String), esSystemType.String);
		c.PropertyName = VSitesMetadata.PropertyNames.FlatNo;
		c.CharacterMaxLength = 50;
		c.IsNullable = true;
					_columns.Add(c);
		
		
		
		c = new esColumnMetadata(VSitesMetadata.ColumnNames.BuildingNameNo, 4, typeof(System.String), esSystemType.String);
		c.PropertyName = VSitesMetadata.PropertyNames.BuildingNameNo;
		c.CharacterMaxLength = 50;
		c.IsNullable = true;
					_columns.Add(c);
		
		
		
		c = new esColumnMetadata(VSitesMetadata.ColumnNames.StreetAddress, 5, typeof(System.String), esSystemType.String);
		c.PropertyName = VSitesMetadata.PropertyNames.StreetAddress;
		c.CharacterMaxLength = 50;
		c.IsNullable = true;
					_columns.Add(c);
		
		
		
		c = new esColumnMetadata(VSitesMetadata.ColumnNames.District, 6, typeof(System.String), esSystemType.String);
		c.PropertyName = VSitesMetadata.PropertyNames.District;
		c.CharacterMaxLength = 50;
		c.IsNullable = true;
					_columns.Add(c);
		
		
		
		c = new esColumnMetadata(VSitesMetadata.ColumnNames.Town, 7, typeof(System.String), esSystemType.String);
		c.PropertyName = VSitesMetadata.PropertyNames.Town;
		c.CharacterMaxLength = 50;
		c.IsNullable = true;
					_columns.Add(c);
		
		
		
		c = new esColumnMetadata(VSitesMetadata.ColumnNames.County, 8, typeof(System.String), esSystemType.String);
		c.PropertyName = VSitesMetadata.PropertyNames.County;
		c.CharacterMaxLength = 50;
		c.IsNullable = true;
					_columns.Add(c);
		
		
		
		c = new esColumnMetadata(VSitesMetadata.ColumnNames.Country, 9, typeof(System.String), esSystemType.String);
		c.PropertyName = VSitesMetadata.PropertyNames.Country;
		c.CharacterMaxLength = 50;
		c.IsNullable = true;
					_columns.Add(c);
		
		
		
		// Postcode is the only column limited to 20 characters; every other column except
		// SiteAttributes allows 50.
		c = new esColumnMetadata(VSitesMetadata.ColumnNames.Postcode, 10, typeof(System.String), esSystemType.String);
		c.PropertyName = VSitesMetadata.PropertyNames.Postcode;
		c.CharacterMaxLength = 20;
		c.IsNullable = true;
					_columns.Add(c);
		
		
		
		// The length limit here is far larger than the others, and esDefault maps this column to
		// ntext rather than nvarchar.
		c = new esColumnMetadata(VSitesMetadata.ColumnNames.SiteAttributes, 11, typeof(System.String), esSystemType.String);
		c.PropertyName = VSitesMetadata.PropertyNames.SiteAttributes;
		c.CharacterMaxLength = 536870911;
		c.IsNullable = true;
					_columns.Add(c);
		
		
		
		c = new esColumnMetadata(VSitesMetadata.ColumnNames.Region, 12, typeof(System.String), esSystemType.String);
		c.PropertyName = VSitesMetadata.PropertyNames.Region;
		c.CharacterMaxLength = 50;
		c.IsNullable = true;
					_columns.Add(c);
		
		
		
		c = new esColumnMetadata(VSitesMetadata.ColumnNames.Area, 13, typeof(System.String), esSystemType.String);
		c.PropertyName = VSitesMetadata.PropertyNames.Area;
		c.CharacterMaxLength = 50;
		c.IsNullable = true;
					_columns.Add(c);
		
		
					
		}
		#endregion		
	
		#region Esprovider Metadata Maps
		
		/// <summary>
		/// Builds the map only when mapName is not already cached, then returns the entry stored
		/// under "esDefault". Thirteen columns map to nvarchar and SiteAttributes maps to ntext.
		/// Source and Destination are both "V_Sites", so reads and writes name the same object.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!_providerMetadataMaps.ContainsKey(mapName))
			{		
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				
			meta.AddTypeMap("SiteID", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("SiteTypeID", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("SiteName", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("FlatNo", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("BuildingNameNo", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("StreetAddress", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("District", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("Town", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("County", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("Country", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("Postcode", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("SiteAttributes", new esTypeMap("ntext", "System.String"));
			meta.AddTypeMap("Region", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("Area", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				meta.Source = "V_Sites";
				meta.Destination = "V_Sites";
				
				this._providerMetadataMaps["esDefault"] = meta;
			}

			return this._providerMetadataMaps["esDefault"];
		}
		#endregion		
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for an unregistered name, so null
			// is returned only when a null delegate is stored.
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}
	}	
}
