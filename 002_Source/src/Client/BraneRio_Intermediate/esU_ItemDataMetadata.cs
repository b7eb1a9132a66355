/*
 * Singleton that describes the U_ItemData columns: each column's ordinal, CLR type, key flag,
 * length and nullability, plus a provider map named "esDefault". The static field _esDefault runs
 * RegisterDelegateesDefault when the type is initialized. That method creates the delegate
 * dictionary and the singleton, registers esDefault and calls it once so the map is built ahead of
 * time. GetProviderMetadata finds a map's delegate by name and returns the map it builds.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlTypes;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class UItemDataMetadata : esMetadata, IMetadata
	{

		#region Protected Constructor
		
		protected UItemDataMetadata()
		{
			
			_columns = new esColumnMetadataCollection();	
			esColumnMetadata c;
		
			// The key column is at ordinal 0 with a 50-character limit. It is the only column
			// marked IsInPrimaryKey, and it is not marked nullable.
			c = new esColumnMetadata(ColumnNames.InternalItemID, 0, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.InternalItemID;
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
				
			c = new esColumnMetadata(ColumnNames.InternalJobSetID, 1, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.InternalJobSetID;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
				
			// The only Guid column, and nullable, which matches the Guid? property on the entity.
			c = new esColumnMetadata(ColumnNames.CurrentCapturedRecordID, 2, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PropertyNames.CurrentCapturedRecordID;
			c.IsNullable = true;
			_columns.Add(c);
				
			c = new esColumnMetadata(ColumnNames.Updated, 3, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Updated;
			// Holds at most one character, and may be null.
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);
				
		}
		#endregion
		
		static public UItemDataMetadata Meta()
		{
			return meta;
		}	
		
		#region Public Members
	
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

        public esProviderSpecificMetadata GetProviderMetadata(string mapName)
        {
            // The dictionary indexer throws KeyNotFoundException for a name that was never
            // registered, and "esDefault" is the only name registered here.
            MapToMeta mapMethod = mapDelegates[mapName];

            if (mapMethod != null)
                return mapMethod(mapName);
            else
                return null;
        }

        #endregion
		
        #region Private Methods
		/// <summary>
		/// The lock covers both null checks and the registration. A second call would throw from
		/// Add, because "esDefault" would already be a key; the static initializer runs it once per
		/// application.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
            // This is only executed once per the life of the application
			lock (typeof(UItemDataMetadata))
			{
               if(UItemDataMetadata.mapDelegates == null)
                {
                    UItemDataMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
            
                if (UItemDataMetadata.meta == null)
                {
                    UItemDataMetadata.meta = new UItemDataMetadata();
                }

                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
            }
			return 0;
		}

		private esProviderSpecificMetadata esDefault(string mapName)
		{

            // The map is built on the first call and stored under "esDefault", and later calls
            // return that cached instance.
            if (!_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			

                
                // Each type map pairs a column with its database type (nvarchar, uniqueidentifier,
                // nchar) and its CLR type name.
                meta.AddTypeMap("InternalItemID", new esTypeMap("nvarchar", "System.String"));			
                
                meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));			
                
                meta.AddTypeMap("CurrentCapturedRecordID", new esTypeMap("uniqueidentifier", "System.Guid"));			
                
                meta.AddTypeMap("Updated", new esTypeMap("nchar", "System.String"));			
                			
			
				
                // Both reads and writes use the same table name.
                meta.Source = "U_ItemData";
                meta.Destination = "U_ItemData";
				
                
                _providerMetadataMaps["esDefault"] = meta;
            }

            return _providerMetadataMaps["esDefault"];
        }

        #endregion

        static private UItemDataMetadata meta;
        static protected Dictionary<string, MapToMeta> mapDelegates;
		/// <summary>
		/// Initializing this field runs the registration when the type is initialized, so Meta()
		/// returns a singleton that is already populated.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();


        #region ColumnNames
        /// <summary>
        /// ColumnNames and PropertyNames hold the same strings. Column names key the row values,
        /// and property names are what FindByPropertyName matches in SetProperty.
        /// </summary>
        public class ColumnNames
        {
            public const string InternalItemID = "InternalItemID";
            public const string InternalJobSetID = "InternalJobSetID";
            public const string CurrentCapturedRecordID = "CurrentCapturedRecordID";
            public const string Updated = "Updated";
        }
        #endregion

        #region PropertyNames
        public class PropertyNames
        {
            public const string InternalItemID = "InternalItemID";
            public const string InternalJobSetID = "InternalJobSetID";
            public const string CurrentCapturedRecordID = "CurrentCapturedRecordID";
            public const string Updated = "Updated";
        }
        #endregion
	}
}
