/*
 * Describes the C_GPS table to the EntitySpaces framework. The protected constructor builds the
 * ordered column list with types, sizes and nullability, and esDefault builds the provider type
 * map that pairs each property with a database type. The single shared instance is created inside
 * RegisterDelegateesDefault. That method runs once, from the static initializer of _esDefault, and
 * also registers esDefault as a delegate under the key esDefault. Callers get the instance through
 * Meta() and the type map through GetProviderMetadata, which dispatches by map name to the
 * registered delegate.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	/// <summary>
	/// ColumnNames holds database names and PropertyNames holds entity names. The two differ only
	/// for Id/ID and the three dilution values, such as Pdop/PDOP.
	/// </summary>
	public class CGpsMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor
		/// <summary>
		/// Being protected, it is reached from outside only through Meta(), whose instance is built
		/// once by the registration method.
		/// </summary>
		protected CGpsMetadata()
		{
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// Each column gets a fixed ordinal, 0 to 18, in the order it is added. Id is the only
			// primary key column. Id, SerialNo and DeviceTime are the only columns not marked
			// nullable.
			c = new esColumnMetadata(CGpsMetadata.ColumnNames.Id, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CGpsMetadata.PropertyNames.Id;
			c.IsInPrimaryKey = true;
			_columns.Add(c);

			// The 50-character limit goes with the nvarchar type given to SerialNo in esDefault.
			c = new esColumnMetadata(CGpsMetadata.ColumnNames.SerialNo, 1, typeof(System.String), esSystemType.String);
			c.PropertyName = CGpsMetadata.PropertyNames.SerialNo;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.DeviceTime, 2, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CGpsMetadata.PropertyNames.DeviceTime;
			// Precision 23 and scale 3 describe a datetime kept to three fractional second digits,
			// that is, milliseconds.
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.Latitude, 3, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = CGpsMetadata.PropertyNames.Latitude;
			// numeric(13,10) leaves 3 digits before the point and 10 after, so values reach at
			// most ±999.9999999999. For example, 51.5074 is stored as 51.5074000000.
			c.NumericPrecision = 13;
			c.NumericScale = 10;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.Longitude, 4, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = CGpsMetadata.PropertyNames.Longitude;
			c.NumericPrecision = 13;
			c.NumericScale = 10;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.Speed, 5, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = CGpsMetadata.PropertyNames.Speed;
			// numeric(4,1) allows three integer digits and one decimal, so 999.9 is the largest
			// magnitude and 1000.0 does not fit.
			c.NumericPrecision = 4;
			c.NumericScale = 1;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.GPSTime, 6, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CGpsMetadata.PropertyNames.GPSTime;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.Heading, 7, typeof(System.Double), esSystemType.Double);
			c.PropertyName = CGpsMetadata.PropertyNames.Heading;
			// Precision 53 is the mantissa width in bits of a double, which goes with the float
			// type given to this property in esDefault.
			c.NumericPrecision = 53;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.AboveSeaLevel, 8, typeof(System.Double), esSystemType.Double);
			c.PropertyName = CGpsMetadata.PropertyNames.AboveSeaLevel;
			c.NumericPrecision = 53;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.Pdop, 9, typeof(System.Double), esSystemType.Double);
			c.PropertyName = CGpsMetadata.PropertyNames.Pdop;
			c.NumericPrecision = 53;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.Vdop, 10, typeof(System.Double), esSystemType.Double);
			c.PropertyName = CGpsMetadata.PropertyNames.Vdop;
			c.NumericPrecision = 53;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.Hdop, 11, typeof(System.Double), esSystemType.Double);
			c.PropertyName = CGpsMetadata.PropertyNames.Hdop;
			c.NumericPrecision = 53;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.OperatingSiteID, 12, typeof(System.String), esSystemType.String);
			c.PropertyName = CGpsMetadata.PropertyNames.OperatingSiteID;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.UserID, 13, typeof(System.String), esSystemType.String);
			c.PropertyName = CGpsMetadata.PropertyNames.UserID;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.VehicleID, 14, typeof(System.String), esSystemType.String);
			c.PropertyName = CGpsMetadata.PropertyNames.VehicleID;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.FixType, 15, typeof(System.String), esSystemType.String);
			c.PropertyName = CGpsMetadata.PropertyNames.FixType;
			// Length 1 pairs with the nchar type map, so the column holds a single character;
			// FixQuality and GPSInstallType are declared the same way.
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.FixQuality, 16, typeof(System.String), esSystemType.String);
			c.PropertyName = CGpsMetadata.PropertyNames.FixQuality;
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.InternalJobSetID, 17, typeof(System.String), esSystemType.String);
			c.PropertyName = CGpsMetadata.PropertyNames.InternalJobSetID;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(CGpsMetadata.ColumnNames.GPSInstallType, 18, typeof(System.String), esSystemType.String);
			c.PropertyName = CGpsMetadata.PropertyNames.GPSInstallType;
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);
		}
		#endregion

		/// <summary>
		/// Returns the instance built during static initialization. The initializer of _esDefault
		/// runs before any static member is used, so meta is already set here.
		/// </summary>
		static public CGpsMetadata Meta()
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

		#region ColumnNames
		/// <summary>
		/// Database column names used by the framework. The matching PropertyNames entries are also
		/// the keys of the esDefault type map.
		/// </summary>
		public class ColumnNames
		{ 
			public const string Id = "ID";
			public const string SerialNo = "SerialNo";
			public const string DeviceTime = "DeviceTime";
			public const string Latitude = "Latitude";
			public const string Longitude = "Longitude";
			public const string Speed = "Speed";
			public const string GPSTime = "GPSTime";
			public const string Heading = "Heading";
			public const string AboveSeaLevel = "AboveSeaLevel";
			public const string Pdop = "PDOP";
			public const string Vdop = "VDOP";
			public const string Hdop = "HDOP";
			public const string OperatingSiteID = "OperatingSiteID";
			public const string UserID = "UserID";
			public const string VehicleID = "VehicleID";
			public const string FixType = "FixType";
			public const string FixQuality = "FixQuality";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string GPSInstallType = "GPSInstallType";
		}
		#endregion
		
		#region PropertyNames
		public class PropertyNames
		{ 
			public const string Id = "Id";
			public const string SerialNo = "SerialNo";
			public const string DeviceTime = "DeviceTime";
			public const string Latitude = "Latitude";
			public const string Longitude = "Longitude";
			public const string Speed = "Speed";
			public const string GPSTime = "GPSTime";
			public const string Heading = "Heading";
			public const string AboveSeaLevel = "AboveSeaLevel";
			public const string Pdop = "Pdop";
			public const string Vdop = "Vdop";
			public const string Hdop = "Hdop";
			public const string OperatingSiteID = "OperatingSiteID";
			public const string UserID = "UserID";
			public const string VehicleID = "VehicleID";
			public const string FixType = "FixType";
			public const string FixQuality = "FixQuality";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string GPSInstallType = "GPSInstallType";
		}
		#endregion

		/// <summary>
		/// Looks up the delegate by mapName in the static dictionary and invokes it with that same
		/// name. The only key registered in this class is esDefault.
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
		/// Returns 0 only so that it can serve as the initializer of _esDefault. The lock on the
		/// type guards creation of the dictionary and the instance. A second call would add
		/// esDefault again, and Dictionary.Add throws on a duplicate key.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(CGpsMetadata))
			{
				if (CGpsMetadata.mapDelegates == null)
				{
					CGpsMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

				if (CGpsMetadata.meta == null)
				{
					CGpsMetadata.meta = new CGpsMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				// Invoking the delegate once here builds and caches the provider map before its
				// first use.
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// When called with esDefault, the first call builds the map and stores it in
		/// _providerMetadataMaps, and later calls return that same cached object.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata providerMetadata = new esProviderSpecificMetadata();

				// The keys are property names, not column names, so Pdop is mapped here while its
				// column is PDOP. Each entry pairs a SQL Server type name with its .NET type.
				providerMetadata.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));
				providerMetadata.AddTypeMap("SerialNo", new esTypeMap("nvarchar", "System.String"));
				providerMetadata.AddTypeMap("DeviceTime", new esTypeMap("datetime", "System.DateTime"));
				providerMetadata.AddTypeMap("Latitude", new esTypeMap("numeric", "System.Decimal"));
				providerMetadata.AddTypeMap("Longitude", new esTypeMap("numeric", "System.Decimal"));
				providerMetadata.AddTypeMap("Speed", new esTypeMap("numeric", "System.Decimal"));
				providerMetadata.AddTypeMap("GPSTime", new esTypeMap("datetime", "System.DateTime"));
				providerMetadata.AddTypeMap("Heading", new esTypeMap("float", "System.Double"));
				providerMetadata.AddTypeMap("AboveSeaLevel", new esTypeMap("float", "System.Double"));
				providerMetadata.AddTypeMap("Pdop", new esTypeMap("float", "System.Double"));
				providerMetadata.AddTypeMap("Vdop", new esTypeMap("float", "System.Double"));
				providerMetadata.AddTypeMap("Hdop", new esTypeMap("float", "System.Double"));
				providerMetadata.AddTypeMap("OperatingSiteID", new esTypeMap("nvarchar", "System.String"));
				providerMetadata.AddTypeMap("UserID", new esTypeMap("nvarchar", "System.String"));
				providerMetadata.AddTypeMap("VehicleID", new esTypeMap("nvarchar", "System.String"));
				providerMetadata.AddTypeMap("FixType", new esTypeMap("nchar", "System.String"));
				providerMetadata.AddTypeMap("FixQuality", new esTypeMap("nchar", "System.String"));
				providerMetadata.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
				providerMetadata.AddTypeMap("GPSInstallType", new esTypeMap("nchar", "System.String"));

				// Reads and writes both target the C_GPS table.
				providerMetadata.Source = "C_GPS";
				providerMetadata.Destination = "C_GPS";

				this._providerMetadataMaps["esDefault"] = providerMetadata;
			}

			return this._providerMetadataMaps["esDefault"];
		}

		#endregion

		static private CGpsMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
		/// <summary>
		/// Static field initializers run in textual order. meta and mapDelegates have none, so they
		/// start null and are filled in when this initializer calls RegisterDelegateesDefault.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
	}
}
