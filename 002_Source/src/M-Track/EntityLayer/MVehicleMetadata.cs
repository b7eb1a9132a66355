/*
 * Describes the M_Vehicle table: eleven columns with ordinals, lengths, nullability and SQL type
 * mappings, kept as one shared instance. The static initializer for _esDefault runs
 * RegisterDelegateesDefault when the type is first used. That call creates the instance and
 * registers and invokes the esDefault map builder, so collections and queries calling Meta find
 * the column list and provider map ready. GetProviderMetadata resolves a map name to its
 * registered delegate.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class MVehicleMetadata : esMetadata, IMetadata
	{
        #region Public Methods
		public static MVehicleMetadata Meta()
		{
			return meta;
		}	
		#endregion

        #region Private Constructor
		/// <summary>
		/// Filled only by RegisterDelegateesDefault during static initialization. Meta returns null
		/// before that.
		/// </summary>
		private static MVehicleMetadata meta;
        protected static Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// Of the eleven columns, VehicleID, VehicleTypeID and Active are required. The other eight
		/// allow null, and VehicleID alone forms the primary key.
		/// </summary>
		protected MVehicleMetadata()
		{
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
			c = new esColumnMetadata("VehicleID", 0, typeof(string), esSystemType.String);
			c.PropertyName = "VehicleID";
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("VehicleTypeID", 1, typeof(string), esSystemType.String);
			c.PropertyName = "VehicleTypeID";
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("VehicleName", 2, typeof(string), esSystemType.String);
			c.PropertyName = "VehicleName";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			// Single-character string, held as nchar(1) in the type map below.
			c = new esColumnMetadata("Active", 3, typeof(string), esSystemType.String);
			c.PropertyName = "Active";
			c.CharacterMaxLength = 1;
			_columns.Add(c);

			// Nullable int with ten digits of precision, matching the int type map.
			c = new esColumnMetadata("LastOdometer", 4, typeof(int), esSystemType.Int32);
			c.PropertyName = "LastOdometer";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			_columns.Add(c);

			// Both date columns use precision 23 and scale 3, matching the SQL datetime mapping
			// below.
			c = new esColumnMetadata("LastVehicleCheck", 5, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "LastVehicleCheck";
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("LastVehicleCheckStatus", 6, typeof(string), esSystemType.String);
			c.PropertyName = "LastVehicleCheckStatus";
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("LastDefectSheetNumber", 7, typeof(string), esSystemType.String);
			c.PropertyName = "LastDefectSheetNumber";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("LastFueledDate", 8, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "LastFueledDate";
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

            // Guid columns carry no length or precision, only nullability, and map to
            // uniqueidentifier.
            c = new esColumnMetadata("CurrentCapturedQuestionnaireID", 9, typeof(System.Guid), esSystemType.Guid);
            c.PropertyName = "CurrentCapturedQuestionnaireID";
            c.IsNullable = true;
            _columns.Add(c);

            c = new esColumnMetadata("CapturedFuelQuestionnaireID", 10, typeof(System.Guid), esSystemType.Guid);
            c.PropertyName = "CapturedFuelQuestionnaireID";
            c.IsNullable = true;
            _columns.Add(c);
		}
		#endregion
		
		/// <summary>
		/// Field initializer that runs the registration as the type is initialized. The lock on the
		/// type object guards the two static fields while they are created.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(MVehicleMetadata))
			{
                if(MVehicleMetadata.mapDelegates == null)
                {
                    MVehicleMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (MVehicleMetadata.meta == null)
                {
                    MVehicleMetadata.meta = new MVehicleMetadata();
                }

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Add throws on a repeated key, so registration depends on this running once.
				mapDelegates.Add("esDefault", mapMethod);
				// Calling the delegate here builds and stores the provider map straight away
				// instead of on the first lookup.
				mapMethod("esDefault");
			}
			return 0;
		}	
		
		/// <summary>
		/// First call builds the map and stores it under "esDefault" in _providerMetadataMaps. Each
		/// later call returns that stored map without rebuilding it.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata  meta = new esProviderSpecificMetadata();


				// One entry per column, pairing the SQL type with the .NET type. The ordinals and
				// lengths come from the column list in the constructor.
				meta.AddTypeMap("VehicleID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("VehicleTypeID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("VehicleName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Active", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("LastOdometer", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("LastVehicleCheck", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("LastVehicleCheckStatus", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("LastDefectSheetNumber", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LastFueledDate", new esTypeMap("datetime", "System.DateTime"));
                meta.AddTypeMap("CurrentCapturedQuestionnaireID", new esTypeMap("uniqueidentifier", "System.Guid"));
                meta.AddTypeMap("CapturedFuelQuestionnaireID", new esTypeMap("uniqueidentifier", "System.Guid"));


				// Loads and saves both use the same table.
				meta.Source = "M_Vehicle";
				meta.Destination = "M_Vehicle";
				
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
            // An unregistered name makes the dictionary indexer throw KeyNotFoundException rather
            // than return null.
            MapToMeta mapMethod = mapDelegates[mapName];

            if (mapMethod != null)
                return mapMethod(mapName);
            else
                return null;
        }
		
		#region ColumnNames
		/// <summary>
		/// Values match PropertyNames exactly, because each column's property name equals its
		/// column name.
		/// </summary>
		public class ColumnNames
		{ 
			public const string VehicleID = "VehicleID";
            public const string VehicleTypeID = "VehicleTypeID";
            public const string VehicleName = "VehicleName";
            public const string Active = "Active";
            public const string LastOdometer = "LastOdometer";
            public const string LastVehicleCheck = "LastVehicleCheck";
            public const string LastVehicleCheckStatus = "LastVehicleCheckStatus";
            public const string LastDefectSheetNumber = "LastDefectSheetNumber";
            public const string LastFueledDate = "LastFueledDate";
            public const string CurrentCapturedQuestionnaireID = "CurrentCapturedQuestionnaireID";
            public const string CapturedFuelQuestionnaireID = "CapturedFuelQuestionnaireID";
		}
		#endregion	
		
		#region PropertyNames
		public class PropertyNames
		{ 
			public const string VehicleID = "VehicleID";
            public const string VehicleTypeID = "VehicleTypeID";
            public const string VehicleName = "VehicleName";
            public const string Active = "Active";
            public const string LastOdometer = "LastOdometer";
            public const string LastVehicleCheck = "LastVehicleCheck";
            public const string LastVehicleCheckStatus = "LastVehicleCheckStatus";
            public const string LastDefectSheetNumber = "LastDefectSheetNumber";
            public const string LastFueledDate = "LastFueledDate";
            public const string CurrentCapturedQuestionnaireID = "CurrentCapturedQuestionnaireID";
            public const string CapturedFuelQuestionnaireID = "CapturedFuelQuestionnaireID";
		}
		#endregion	
	}
}
