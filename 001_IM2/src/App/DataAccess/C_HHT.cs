/*
 * Describes the C_HHT table to the EntitySpaces framework: one shared CHhtMetadata instance holds
 * fifteen column descriptions, and a provider map gives each property a database type. When the
 * type is initialized, the _esDefault field initializer runs RegisterDelegateesDefault. That call
 * creates the shared instance and the delegate dictionary, registers the esDefault map builder,
 * and calls it once so the map is already built. Meta() then hands out the instance, and
 * GetProviderMetadata resolves a map name through the dictionary to the cached
 * esProviderSpecificMetadata.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.Loader;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
#region CHHTMetadata

/// <summary>
/// The constructor is protected, so callers get the single shared instance through Meta() rather
/// than constructing their own.
/// </summary>
public class CHhtMetadata : esMetadata, IMetadata
{
	protected CHhtMetadata()
	{
        // Columns are added in ordinal order 0 to 14, so each ordinal passed below equals the
        // column's position in the collection.
        _columns = new esColumnMetadataCollection();
        esColumnMetadata c;
		
		c = new esColumnMetadata(ColumnNames.SerialNo, 0, typeof(string), esSystemType.String);
		c.PropertyName				= PropertyNames.SerialNo;		
		// SerialNo is the only column flagged as primary key, so a C_HHT row is identified by
		// serial number alone.
		c.IsInPrimaryKey = true;
		c.CharacterMaxLength		= 50;
		_columns.Add(c);

		c = new esColumnMetadata(ColumnNames.CustomerHHTID, 1, typeof(string), esSystemType.String);
		c.PropertyName				= PropertyNames.CustomerHHTID;		
		c.CharacterMaxLength		= 50;
		c.IsNullable = true;
		_columns.Add(c);

		c = new esColumnMetadata(ColumnNames.HHTType, 2, typeof(string), esSystemType.String);
		c.PropertyName				= PropertyNames.HHTType;		
		c.CharacterMaxLength		= 50;
		// HHTType, like SerialNo, leaves IsNullable unset; every other column in this table is
		// marked nullable.
		_columns.Add(c);

		c = new esColumnMetadata(ColumnNames.Imei, 3, typeof(string), esSystemType.String);
		c.PropertyName				= PropertyNames.Imei;		
		c.CharacterMaxLength		= 50;
		c.IsNullable = true;
		_columns.Add(c);

		c = new esColumnMetadata(ColumnNames.PhoneNumber, 4, typeof(string), esSystemType.String);
		c.PropertyName				= PropertyNames.PhoneNumber;		
		c.CharacterMaxLength		= 50;
		c.IsNullable = true;
		_columns.Add(c);

		c = new esColumnMetadata(ColumnNames.LoggedOnUserID, 5, typeof(string), esSystemType.String);
		c.PropertyName				= PropertyNames.LoggedOnUserID;		
		c.CharacterMaxLength		= 50;
		c.IsNullable = true;
		_columns.Add(c);

		c = new esColumnMetadata(ColumnNames.LastUserChange, 6, typeof(System.DateTime), esSystemType.DateTime);
		c.PropertyName				= PropertyNames.LastUserChange;		
		// Precision 23 and scale 3 describe a datetime value with three fractional-second digits,
		// matching the datetime type map below.
		c.NumericPrecision			= 23;
		c.NumericScale				= 3;
		c.IsNullable = true;
		_columns.Add(c);

		c = new esColumnMetadata(ColumnNames.LastOperatingSite, 7, typeof(string), esSystemType.String);
		c.PropertyName				= PropertyNames.LastOperatingSite;		
		c.CharacterMaxLength		= 50;
		c.IsNullable = true;
		_columns.Add(c);

		c = new esColumnMetadata(ColumnNames.AppVersion, 8, typeof(string), esSystemType.String);
		c.PropertyName				= PropertyNames.AppVersion;		
		c.CharacterMaxLength		= 50;
		c.IsNullable = true;
		_columns.Add(c);

		c = new esColumnMetadata(ColumnNames.FirmwareVersion, 9, typeof(string), esSystemType.String);
		c.PropertyName				= PropertyNames.FirmwareVersion;		
		c.CharacterMaxLength		= 50;
		c.IsNullable = true;
		_columns.Add(c);

		c = new esColumnMetadata(ColumnNames.PackageVersion, 10, typeof(string), esSystemType.String);
		c.PropertyName				= PropertyNames.PackageVersion;		
		c.CharacterMaxLength		= 50;
		c.IsNullable = true;
		_columns.Add(c);

		c = new esColumnMetadata(ColumnNames.SystemImageVersion, 11, typeof(string), esSystemType.String);
		c.PropertyName				= PropertyNames.SystemImageVersion;		
		c.CharacterMaxLength		= 50;
		c.IsNullable = true;
		_columns.Add(c);

		c = new esColumnMetadata(ColumnNames.MacAddress, 12, typeof(string), esSystemType.String);
		c.PropertyName				= PropertyNames.MacAddress;		
		c.CharacterMaxLength		= 50;
		c.IsNullable = true;
		_columns.Add(c);

		c = new esColumnMetadata(ColumnNames.BluetoothDeviceAddress, 13, typeof(string), esSystemType.String);
		c.PropertyName				= PropertyNames.BluetoothDeviceAddress;		
		c.CharacterMaxLength		= 50;
		c.IsNullable = true;
		_columns.Add(c);

		c = new esColumnMetadata(ColumnNames.DeviceAttributes, 14, typeof(string), esSystemType.String);
		c.PropertyName				= PropertyNames.DeviceAttributes;		
		// This is the largest length in the table, set for the one column mapped to ntext below;
		// every other string column allows 50 characters.
		c.CharacterMaxLength		= 536870911;
		c.IsNullable = true;
		_columns.Add(c);

	}
	
	/// <summary>
	/// Reading meta forces the static initializer to run first, so even the first call returns an
	/// instance whose esDefault map is already built.
	/// </summary>
	public static CHhtMetadata Meta()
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
        public const string SerialNo = "SerialNo";
        public const string CustomerHHTID = "CustomerHHTID";
        public const string HHTType = "HHTType";
        /// <summary>
        /// Imei is the only entry whose column spelling ('IMEI') differs from its property spelling
        /// ('Imei'); the provider type map below is keyed by 'Imei'.
        /// </summary>
        public const string Imei = "IMEI";
        public const string PhoneNumber = "PhoneNumber";
        public const string LoggedOnUserID = "LoggedOnUserID";
        public const string LastUserChange = "LastUserChange";
        public const string LastOperatingSite = "LastOperatingSite";
		public const string AppVersion = "AppVersion";
		public const string FirmwareVersion = "FirmwareVersion";
		public const string PackageVersion = "PackageVersion";
		public const string SystemImageVersion = "SystemImageVersion";
		public const string MacAddress = "MacAddress";
		public const string BluetoothDeviceAddress = "BluetoothDeviceAddress";
		public const string DeviceAttributes = "DeviceAttributes";
	}
	#endregion	
	
	#region PropertyNames
	public class PropertyNames
	{ 
        public const string SerialNo = "SerialNo";
        public const string CustomerHHTID = "CustomerHHTID";
        public const string HHTType = "HHTType";
        public const string Imei = "Imei";
        public const string PhoneNumber = "PhoneNumber";
        public const string LoggedOnUserID = "LoggedOnUserID";
        public const string LastUserChange = "LastUserChange";
        public const string LastOperatingSite = "LastOperatingSite";
		public const string AppVersion = "AppVersion";
		public const string FirmwareVersion = "FirmwareVersion";
		public const string PackageVersion = "PackageVersion";
		public const string SystemImageVersion = "SystemImageVersion";
		public const string MacAddress = "MacAddress";
        public const string BluetoothDeviceAddress = "BluetoothDeviceAddress";
		public const string DeviceAttributes = "DeviceAttributes";
	}
	#endregion	
	
	/// <summary>
	/// An unregistered mapName makes the dictionary indexer throw KeyNotFoundException. Null comes
	/// back only when a null delegate is stored under that name, and this class registers only
	/// "esDefault".
	/// </summary>
	public esProviderSpecificMetadata GetProviderMetadata(string mapName)
	{
		MapToMeta mapDelegate = mapDelegates[mapName];

		if (mapDelegate != null)
			return mapDelegate(mapName);
		else
			return null;
	}

	#region MAP esDefault
	
	/// <summary>
	/// Runs from the _esDefault field initializer during type initialization. The lock on the type
	/// object serializes the work, and Dictionary.Add would throw ArgumentException if "esDefault"
	/// were already present.
	/// </summary>
	static private int RegisterDelegateesDefault()
	{
		// This is only executed once per the life of the application
		lock (typeof(CHhtMetadata))
		{
			// meta and mapDelegates have no initializers of their own and are still null when this
			// runs, so these checks are what create them.
			if (CHhtMetadata.mapDelegates == null)
			{
				CHhtMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
			}

			if (CHhtMetadata.meta == null)
			{
				CHhtMetadata.meta = new CHhtMetadata();
			}

			// The delegate is bound to the shared instance, so the map it builds lands in that
			// instance's _providerMetadataMaps.
			MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
			mapDelegates.Add("esDefault", mapDelegate);
			// Invoking the delegate immediately builds and caches the esDefault map, so later
			// GetProviderMetadata calls only read it.
			mapDelegate("esDefault");
		}
		return 0;
	}	

	private esProviderSpecificMetadata esDefault(string mapName)
	{
		// Builds the map on the first call only; after that the cached object is returned. The map
		// is stored and read under "esDefault", the only name this builder is registered for.
		if(!_providerMetadataMaps.ContainsKey(mapName))
		{
            // This local meta hides the static CHhtMetadata field of the same name for the rest of
            // the block.
            esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


		    // Keys are literal copies of the PropertyNames strings, so they do not follow a change
		    // to those constants; nvarchar, datetime and ntext are SQL Server type names.
		    meta.AddTypeMap("SerialNo", new esTypeMap("nvarchar", "System.String"));
		    meta.AddTypeMap("CustomerHHTID", new esTypeMap("nvarchar", "System.String"));
		    meta.AddTypeMap("HHTType", new esTypeMap("nvarchar", "System.String"));
		    meta.AddTypeMap("Imei", new esTypeMap("nvarchar", "System.String"));
		    meta.AddTypeMap("PhoneNumber", new esTypeMap("nvarchar", "System.String"));
		    meta.AddTypeMap("LoggedOnUserID", new esTypeMap("nvarchar", "System.String"));
		    meta.AddTypeMap("LastUserChange", new esTypeMap("datetime", "System.DateTime"));
		    meta.AddTypeMap("LastOperatingSite", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("AppVersion", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("FirmwareVersion", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("PackageVersion", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("SystemImageVersion", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("MacAddress", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("BluetoothDeviceAddress", new esTypeMap("nvarchar", "System.String"));
			meta.AddTypeMap("DeviceAttributes", new esTypeMap("ntext", "System.String"));
						
			meta.Source = "C_HHT";
			meta.Destination = "C_HHT";

			_providerMetadataMaps["esDefault"] = meta;
		}

		return _providerMetadataMaps["esDefault"];
	}
	#endregion
	
	/// <summary>
	/// Declared before meta and mapDelegates, and static initializers run in textual order, so this
	/// call runs first; adding an initializer to either of those fields would overwrite what it set
	/// up.
	/// </summary>
	static private int _esDefault = RegisterDelegateesDefault();
	static private CHhtMetadata meta;
	protected static Dictionary<string, MapToMeta> mapDelegates;
}

#endregion

}
