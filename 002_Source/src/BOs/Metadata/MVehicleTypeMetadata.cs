/*
 * Describes the M_VehicleType table for the entity and query classes. The constructor lists the
 * seven string columns with their ordinals, lengths, key flag and nullability. A single shared
 * instance, with a map of provider-specific metadata builders, is created once by a static field
 * initializer that locks on the type, registers the "esDefault" builder and runs it immediately.
 * The builder caches, under "esDefault", the database type of each column and the table name that
 * reads and writes use. ColumnNames holds the column name strings and PropertyNames holds the
 * matching property name strings; in this class the two sets are identical.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class MVehicleTypeMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// The one shared instance returned by Meta(); it is set inside RegisterDelegateesDefault.
		/// </summary>
		private static MVehicleTypeMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;

		protected MVehicleTypeMetadata()
		{
			// The column ordinals passed below follow the order in which columns are added, from 0
			// to 6.
			_columns = new esColumnMetadataCollection();
	
			esColumnMetadata c;

			c = new esColumnMetadata("VehicleTypeID", 0, typeof(System.String), esSystemType.String);
			c.PropertyName = ColumnNames.VehicleTypeID;
			// VehicleTypeID is the only key column, which is why the load methods take one string.
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
	
			c = new esColumnMetadata("VehicleClassID", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = ColumnNames.VehicleClassID;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
	
			c = new esColumnMetadata("FuelTypes", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = ColumnNames.FuelTypes;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
	
			c = new esColumnMetadata("RequiresVehicleChecks", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = ColumnNames.RequiresVehicleChecks;
			c.CharacterMaxLength = 1;
			_columns.Add(c);
	
			c = new esColumnMetadata("HasFridge", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = ColumnNames.HasFridge;
			c.CharacterMaxLength = 1;
			_columns.Add(c);
	
			c = new esColumnMetadata("OdometerUnit", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = ColumnNames.OdometerUnit;
			c.CharacterMaxLength = 1;
			_columns.Add(c);
	
			c = new esColumnMetadata("Behaviour", 6, typeof(System.String), esSystemType.String);
			c.PropertyName = ColumnNames.Behaviour;
			c.CharacterMaxLength = 536870911;
			// Behaviour is the only column marked nullable here.
			c.IsNullable = true;
			_columns.Add(c);
	
		}

		#region Static Meta Properties

		/// <summary>
		/// Reading meta triggers the type's static field initializers, so _esDefault has already
		/// registered and built the instance by the time it is returned.
		/// </summary>
		static public MVehicleTypeMetadata Meta()
		{
			return meta;
		}
	
		#endregion

		#region Data Properties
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

		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// Only "esDefault" is registered, and the dictionary indexer throws
			// KeyNotFoundException for any other name.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region MAP esDefault
		
		/// <summary>
		/// Reached only through the _esDefault initializer; the lock and the null checks keep a
		/// single dictionary and a single instance.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(MVehicleTypeMetadata))
			{
				if(MVehicleTypeMetadata.mapDelegates == null)
				{
					MVehicleTypeMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (MVehicleTypeMetadata.meta == null)
				{
					MVehicleTypeMetadata.meta = new MVehicleTypeMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				// Calling the builder here fills the cache at startup instead of on the first
				// lookup.
				mapMethod("esDefault");
			}
			return 0;
		}

		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Called only with "esDefault", so this check and the cache key written below refer to
			// the same entry.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				meta.AddTypeMap("VehicleTypeID", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("VehicleClassID", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("FuelTypes", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("RequiresVehicleChecks", new esTypeMap("nchar", "System.String"));			
				meta.AddTypeMap("HasFridge", new esTypeMap("nchar", "System.String"));			
				meta.AddTypeMap("OdometerUnit", new esTypeMap("nchar", "System.String"));			
				meta.AddTypeMap("Behaviour", new esTypeMap("ntext", "System.String"));			
				// Source and Destination name the table used for loading and for saving.
				meta.Source = "M_VehicleType";
				meta.Destination = "M_VehicleType";
				
				this._providerMetadataMaps["esDefault"] = meta;
			}

			return this._providerMetadataMaps["esDefault"];
		}

		#endregion
		
		/// <summary>
		/// Assigning this field is what runs the registration, once, when the type is initialized.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();

		#region Property Names
			
		/// <summary>
		/// The entity's getters and setters use these names to find values in the row.
		/// </summary>
		public class ColumnNames
		{ 
			public const string VehicleTypeID = "VehicleTypeID";
			public const string VehicleClassID = "VehicleClassID";
			public const string FuelTypes = "FuelTypes";
			public const string RequiresVehicleChecks = "RequiresVehicleChecks";
			public const string HasFridge = "HasFridge";
			public const string OdometerUnit = "OdometerUnit";
			public const string Behaviour = "Behaviour";
		}
		#endregion

		public class PropertyNames
		{ 
			public const string VehicleTypeID = "VehicleTypeID";
			public const string VehicleClassID = "VehicleClassID";
			public const string FuelTypes = "FuelTypes";
			public const string RequiresVehicleChecks = "RequiresVehicleChecks";
			public const string HasFridge = "HasFridge";
			public const string OdometerUnit = "OdometerUnit";
			public const string Behaviour = "Behaviour";
		}

	}
}
