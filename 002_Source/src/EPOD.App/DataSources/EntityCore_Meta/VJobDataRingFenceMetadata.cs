/*
 * Describes the V_JobDataRingFence view to EntitySpaces: three string columns with InternalJobID
 * as primary key, plus a provider map. The map gives nvarchar and ntext types and names the view
 * as both source and destination. The single instance is created when the type is first used: the
 * _esDefault field initialiser registers the esDefault delegate and builds the map once.
 * Collections reach that instance through Meta() and request a map by name from
 * GetProviderMetadata, which runs the registered delegate. Built maps are cached in
 * _providerMetadataMaps.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class VJobDataRingFenceMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// The single shared instance, set by RegisterDelegateesDefault and returned by Meta().
		/// </summary>
		private static VJobDataRingFenceMetadata meta;
		/// <summary>
		/// Maps a map name to the delegate that builds it. The code here adds only esDefault.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// Protected, so instances come only from registration or subclasses. The ordinal passed
		/// with each column follows its position, 0 to 2.
		/// </summary>
		protected VJobDataRingFenceMetadata()
		{
			_columns = new esColumnMetadataCollection();

            esColumnMetadata c;

            c = new esColumnMetadata("InternalJobID", 0, typeof(System.String), esSystemType.String);
            c.PropertyName = "InternalJobID";
            c.IsInPrimaryKey = true;
            c.CharacterMaxLength = 50;
            _columns.Add(c);

            c = new esColumnMetadata("InternalJobSetID", 1, typeof(System.String), esSystemType.String);
            c.PropertyName = "InternalJobSetID";
            c.CharacterMaxLength = 50;
            _columns.Add(c);

            c = new esColumnMetadata("SiteAttributes", 2, typeof(System.String), esSystemType.String);
            c.PropertyName = "SiteAttributes";
            // SiteAttributes is the only nullable column. Its large length pairs with the ntext
            // type map below.
            c.CharacterMaxLength = 536870911;
            c.IsNullable = true;
            _columns.Add(c);

		}
		
		#region

		static public VJobDataRingFenceMetadata Meta()
		{
			return meta;
		}

        public Guid DataID
        {
            get { return _dataID; }
        }
		 
		#endregion	
		
		/// <summary>
		/// Static field initialisers run when the type is first used, so this call creates meta and
		/// the delegate map before Meta() can be read. The returned 0 only gives the field a value.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();

        public bool MultiProviderMode
        {
            get
            {
                return false;
            }
        }

		public esColumnMetadataCollection Columns
		{
			get	{ return _columns; }
		}
		
		#region ColumnNames
        public class ColumnNames
        {
            public const string InternalJobID = "InternalJobID";
            public const string InternalJobSetID = "InternalJobSetID";
            public const string SiteAttributes = "SiteAttributes";
        }
		#endregion
		
		#region PropertyNames
        public class PropertyNames
        {
            public const string InternalJobID = "InternalJobID";
            public const string InternalJobSetID = "InternalJobSetID";
            public const string SiteAttributes = "SiteAttributes";
        }
		#endregion
		
        /// <summary>
        /// Looks up the delegate and runs it. An unknown name makes the dictionary indexer throw
        /// KeyNotFoundException, so the null branch is reached only if a null delegate was stored.
        /// </summary>
        public esProviderSpecificMetadata GetProviderMetadata(string mapName)
        {
            MapToMeta m = mapDelegates[mapName];

			if (m != null)
			{
				return m(mapName);
			}
			else
			{
				return null;
			}
        }
		
		#region MAP esDefault
		
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(VJobDataRingFenceMetadata))
			{
                // The lock on the type object serialises registration. The null checks keep a
                // dictionary or instance that already exists.
                if(VJobDataRingFenceMetadata.mapDelegates == null)
                {
                    VJobDataRingFenceMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
                if (VJobDataRingFenceMetadata.meta == null)
                {
                    VJobDataRingFenceMetadata.meta = new VJobDataRingFenceMetadata();
                }

                // Binds esDefault to the singleton and calls it once, so the provider map is built
                // and cached during registration. Adding esDefault a second time would throw,
                // since Dictionary.Add rejects duplicate keys.
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
            }

			return 0;
		}				
		
		/// <summary>
		/// Builds the map only when mapName is missing from _providerMetadataMaps, then returns the
		/// entry stored under esDefault. The local meta inside hides the static field of that name.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!_providerMetadataMaps.ContainsKey(mapName))
			{
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
                

                meta.AddTypeMap("InternalJobID", new esTypeMap("nvarchar", "System.String"));
                
                meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
                
                meta.AddTypeMap("SiteAttributes", new esTypeMap("ntext", "System.String"));
                

				// Both reads and writes name the V_JobDataRingFence view.
				meta.Source = "V_JobDataRingFence";
				meta.Destination = "V_JobDataRingFence";
				
				_providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}
		#endregion
		
		
		
	}
}
