/*
 * Describes the C_JobSetData table for the EntitySpaces layer: nine columns with their ordinals,
 * types, lengths, nullability and primary key, plus a per-provider type map. The single instance
 * is made during static initialization, when the _esDefault field runs RegisterDelegateesDefault.
 * That call creates the instance, registers the esDefault builder under its name and invokes it
 * once, so the map exists before any query asks for it. Meta() hands out that shared instance, and
 * GetProviderMetadata looks up builders by map name.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CJobSetDataMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Shared instance returned by Meta(); it is assigned only inside
		/// RegisterDelegateesDefault.
		/// </summary>
		private static CJobSetDataMetadata meta;
		/// <summary>
		/// Builders keyed by map name; esDefault is the only key added in this class.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;

		public static CJobSetDataMetadata Meta()
		{
			return meta;
		}

		public Guid DataID { get { return _dataID; } }
		public bool MultiProviderMode{ get { return false; } }
		public esColumnMetadataCollection Columns	{ get { return this._columns; } }

		/// <summary>
		/// Protected, so the static registration is how the instance gets made here. Each column's
		/// ordinal follows its position, 0 through 8. ID is the sole primary key column, and
		/// PrimaryUser, OtherUsers, VehicleID, TrailerID and Status are the columns marked
		/// nullable.
		/// </summary>
		protected CJobSetDataMetadata()
		{
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
			c = new esColumnMetadata("ID", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "Id";
			c.IsInPrimaryKey = true;
			_columns.Add(c);			
			c = new esColumnMetadata("InternalJobSetID", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "InternalJobSetID";
			c.CharacterMaxLength = 50;
			_columns.Add(c);			
			c = new esColumnMetadata("SerialNo", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "SerialNo";
			c.CharacterMaxLength = 50;
			_columns.Add(c);			
			c = new esColumnMetadata("PrimaryUser", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "PrimaryUser";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);			
			c = new esColumnMetadata("UserAssignmentDate", 4, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "UserAssignmentDate";
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			_columns.Add(c);			
			c = new esColumnMetadata("OtherUsers", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "OtherUsers";
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);			
			c = new esColumnMetadata("VehicleID", 6, typeof(System.String), esSystemType.String);
			c.PropertyName = "VehicleID";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);			
			c = new esColumnMetadata("TrailerID", 7, typeof(System.String), esSystemType.String);
			c.PropertyName = "TrailerID";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);			
			c = new esColumnMetadata("Status", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = "Status";
			c.CharacterMaxLength = 32;
			c.IsNullable = true;
			_columns.Add(c);		
			
		}

		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException for a name that was never registered,
		/// so the null branch is reached only if a null delegate was stored under that name.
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
		/// Runs once, from the _esDefault initializer. The lock on the type guards creation of both
		/// statics. Dictionary.Add throws on a duplicate key, so a second call would throw at the
		/// esDefault registration.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(CJobSetDataMetadata))
			{
				if(mapDelegates == null)
				{
					mapDelegates = new Dictionary<string, MapToMeta>();
				}

				if(meta == null)
				{
					meta = new CJobSetDataMetadata();
				}

				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapDelegate);
				// Invoking the builder here fills _providerMetadataMaps eagerly instead of on the
				// first query.
				mapDelegate("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the SQL type for each property and the source and destination table name, then
		/// caches the result in _providerMetadataMaps under the key esDefault. Later calls find
		/// that key and return the cached map.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata providerMeta = new esProviderSpecificMetadata();

				providerMeta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));
				providerMeta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
				providerMeta.AddTypeMap("SerialNo", new esTypeMap("nvarchar", "System.String"));
				providerMeta.AddTypeMap("PrimaryUser", new esTypeMap("nvarchar", "System.String"));
				providerMeta.AddTypeMap("UserAssignmentDate", new esTypeMap("datetime", "System.DateTime"));
				providerMeta.AddTypeMap("OtherUsers", new esTypeMap("ntext", "System.String"));
				providerMeta.AddTypeMap("VehicleID", new esTypeMap("nvarchar", "System.String"));
				providerMeta.AddTypeMap("TrailerID", new esTypeMap("nvarchar", "System.String"));
				providerMeta.AddTypeMap("Status", new esTypeMap("nvarchar", "System.String"));

				providerMeta.Source = "C_JobSetData";
				providerMeta.Destination = "C_JobSetData";

				this._providerMetadataMaps["esDefault"] = providerMeta;
			}

			return this._providerMetadataMaps["esDefault"];
		}
        
        /// <summary>
        /// Static field initializer that triggers registration when the class is first used; the
        /// returned 0 is not read elsewhere in this class.
        /// </summary>
        private static int _esDefault = RegisterDelegateesDefault();
		#endregion
		
		#region ColumnNames
		/// <summary>
		/// Database column names; only Id differs from its property name, because it maps to the
		/// column ID.
		/// </summary>
		public class ColumnNames
		{
            public const string Id = "ID";
            public const string InternalJobSetID = "InternalJobSetID";
            public const string SerialNo = "SerialNo";
            public const string PrimaryUser = "PrimaryUser";
            public const string UserAssignmentDate = "UserAssignmentDate";
            public const string OtherUsers = "OtherUsers";
            public const string VehicleID = "VehicleID";
            public const string TrailerID = "TrailerID";
            public const string Status = "Status";
		}
		#endregion
	
		#region PropertyNames
		/// <summary>
		/// Entity property names, matching the PropertyName set on each column in the constructor.
		/// </summary>
		public class PropertyNames
		{
            public const string Id = "Id";
            public const string InternalJobSetID = "InternalJobSetID";
            public const string SerialNo = "SerialNo";
            public const string PrimaryUser = "PrimaryUser";
            public const string UserAssignmentDate = "UserAssignmentDate";
            public const string OtherUsers = "OtherUsers";
            public const string VehicleID = "VehicleID";
            public const string TrailerID = "TrailerID";
            public const string Status = "Status";
		}
		#endregion

    }
}
