/*
 * Holds the column layout and the default SQL type mapping for the M_VehicleClass table as one
 * shared instance. A static field initializer runs RegisterDelegateesDefault during type
 * initialization. That call creates the instance, registers esDefault under the name "esDefault"
 * and calls it once, so the provider map exists before first use. Meta returns the instance, and
 * GetProviderMetadata finds maps by name through the registered delegates.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class MVehicleClassMetadata : esMetadata, IMetadata
	{
        #region Public methods
		public static MVehicleClassMetadata Meta()
		{
			return meta;
		}	
        #endregion

        #region Private constructor
		/// <summary>
		/// Set only by RegisterDelegateesDefault. It is null until the type's static initialization
		/// has run.
		/// </summary>
		private static MVehicleClassMetadata meta;
        protected static Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// Four columns with ordinals 0 to 3. Only VehicleClassID is in the primary key, and only
		/// Behaviour may be null; HasTrailer and IsTrailer hold single characters.
		/// </summary>
		protected MVehicleClassMetadata()
		{
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
			c = new esColumnMetadata("VehicleClassID", 0, typeof(string), esSystemType.String);
			c.PropertyName = "VehicleClassID";
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("HasTrailer", 1, typeof(string), esSystemType.String);
			c.PropertyName = "HasTrailer";
			c.CharacterMaxLength = 1;
			_columns.Add(c);

			c = new esColumnMetadata("IsTrailer", 2, typeof(string), esSystemType.String);
			c.PropertyName = "IsTrailer";
			c.CharacterMaxLength = 1;
			_columns.Add(c);

			c = new esColumnMetadata("Behaviour", 3, typeof(string), esSystemType.String);
			c.PropertyName = "Behaviour";
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);
		}
		#endregion
	
		/// <summary>
		/// Runs once as part of static initialization, which is what fills meta and mapDelegates.
		/// The returned 0 serves only as the field's value.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(MVehicleClassMetadata))
			{
                if (MVehicleClassMetadata.mapDelegates == null)
                {
                    MVehicleClassMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (MVehicleClassMetadata.meta == null)
                {
                    MVehicleClassMetadata.meta = new MVehicleClassMetadata();
                }

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws on a duplicate key, so this relies on the method running
				// only once per type.
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}	
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Builds the map on the first call and stores it under "esDefault" in
			// _providerMetadataMaps. Later calls return that stored entry.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata  meta = new esProviderSpecificMetadata();


				meta.AddTypeMap("VehicleClassID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HasTrailer", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("IsTrailer", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("Behaviour", new esTypeMap("ntext", "System.String"));

				
				// Reads and writes both target the same table.
				meta.Source = "M_VehicleClass";
				meta.Destination = "M_VehicleClass";
				
				this._providerMetadataMaps["esDefault"] = meta;
			}

			return this._providerMetadataMaps["esDefault"];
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

        public esProviderSpecificMetadata GetProviderMetadata(string mapName)
        {
            // A name that was never registered throws KeyNotFoundException from the indexer
            // instead of reaching the null branch. Only "esDefault" is registered.
            MapToMeta mapMethod = mapDelegates[mapName];

            if (mapMethod != null)
                return mapMethod(mapName);
            else
                return null;
        }
		
		#region ColumnNames
		/// <summary>
		/// Column names and property names are identical strings, so ColumnNames and PropertyNames
		/// hold equal values.
		/// </summary>
		public class ColumnNames
		{
            public const string VehicleClassID = "VehicleClassID";
            public const string HasTrailer = "HasTrailer";
            public const string IsTrailer = "IsTrailer";
            public const string Behaviour = "Behaviour";
		}
		#endregion	
		
		#region PropertyNames
		public class PropertyNames
		{
            public const string VehicleClassID = "VehicleClassID";
            public const string HasTrailer = "HasTrailer";
            public const string IsTrailer = "IsTrailer";
            public const string Behaviour = "Behaviour";
		}
		#endregion	
	}
}
