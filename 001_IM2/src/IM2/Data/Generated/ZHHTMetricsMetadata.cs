/*
 * Describes the Z_HHTMetrics table to EntitySpaces with ten column definitions, including
 * ordinals, lengths, nullability and a Guid primary key. It also adds a provider map that pairs
 * each property with its SQL and .NET types. During type initialization a static field runs
 * RegisterDelegateesDefault, which creates the single instance, registers its esDefault builder
 * under "esDefault" and calls it once to cache the map. GetProviderMetadata dispatches by map name
 * to that builder, and esZHHTMetricsQuery reads the singleton through Meta().
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections.Generic;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	public class ZHHTMetricsMetadata : esMetadata, IMetadata
	{
		private static ZHHTMetricsMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		
		/// <summary>
		/// Ordinals 0 to 9 follow the table's column order; only ID is in the key, and
		/// OperatingSiteID, UserID and Context are the only nullable columns.
		/// </summary>
		protected ZHHTMetricsMetadata()
		{

			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			c = new esColumnMetadata("ID", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "Id";
			c.IsInPrimaryKey = true;
			_columns.Add(c);

			c = new esColumnMetadata("SerialNo", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "SerialNo";
			c.CharacterMaxLength = 50; 
			_columns.Add(c);

			c = new esColumnMetadata("OperatingSiteID", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "OperatingSiteID";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("UserID", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "UserID";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("MetricDate", 4, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "MetricDate";
			c.NumericPrecision  = 23;
			c.NumericScale  = 3;
			_columns.Add(c);

			c = new esColumnMetadata("MetricGroup", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "MetricGroup";
			c.CharacterMaxLength = 50; 
			_columns.Add(c);

			c = new esColumnMetadata("MetricSubGroup", 6, typeof(System.String), esSystemType.String);
			c.PropertyName = "MetricSubGroup";
			c.CharacterMaxLength = 50; 
			_columns.Add(c);

			c = new esColumnMetadata("MetricKey", 7, typeof(System.String), esSystemType.String);
			c.PropertyName = "MetricKey";
			c.CharacterMaxLength = 50; 
			_columns.Add(c);

			c = new esColumnMetadata("MetricValue", 8, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "MetricValue";
			c.NumericPrecision  = 10;
			_columns.Add(c);

			c = new esColumnMetadata("Context", 9, typeof(System.String), esSystemType.String);
			c.PropertyName = "Context";
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);
		}

		/// <summary>
		/// Static accessor for the singleton, which esZHHTMetricsQuery.Meta returns.
		/// </summary>
		static public ZHHTMetricsMetadata Meta()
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

		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// An unknown map name throws KeyNotFoundException from the indexer, and null comes
			// back only for a stored null delegate.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		static private int RegisterDelegateesDefault()
		{
			// The type lock serializes registration, and an existing dictionary or instance is
			// reused.
			lock (typeof(ZHHTMetricsMetadata))
			{
				if (mapDelegates == null)
				{
					mapDelegates = new Dictionary<string, MapToMeta>();
				}

				if (meta == null)
				{
					meta = new ZHHTMetricsMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// A second registration under "esDefault" would throw from Add.
				mapDelegates.Add("esDefault", mapMethod);
				// Invoking the builder here caches the provider map during type initialization.
				mapMethod("esDefault");
			}
			return 0;
		}

		#region MAP esDefault

		/// <summary>
		/// Maps to Z_HHTMetrics
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// The cache check uses mapName while storage uses "esDefault", so the two agree only
			// for the registered name.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				// Local variable that shadows the static singleton field.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// Keys are property names, so Id rather than ID.
				meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("SerialNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("OperatingSiteID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("UserID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MetricDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("MetricGroup", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MetricSubGroup", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MetricKey", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MetricValue", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Context", new esTypeMap("ntext", "System.String"));			

				meta.Source = "Z_HHTMetrics";
				meta.Destination = "Z_HHTMetrics";
				
				_providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}

		#endregion
		
		/// <summary>
		/// Exists to trigger registration while static fields initialize; its value 0 is not
		/// otherwise used in this class.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		
		public class ColumnNames
		{ 
			 /// <summary>
			 /// Id is the one constant whose column name, ID, differs from its property name, Id.
			 /// </summary>
			 public const string Id = "ID";
			 public const string SerialNo = "SerialNo";
			 public const string OperatingSiteID = "OperatingSiteID";
			 public const string UserID = "UserID";
			 public const string MetricDate = "MetricDate";
			 public const string MetricGroup = "MetricGroup";
			 public const string MetricSubGroup = "MetricSubGroup";
			 public const string MetricKey = "MetricKey";
			 public const string MetricValue = "MetricValue";
			 public const string Context = "Context";
		}
		
		public class PropertyNames
		{ 
			 public const string Id = "Id";
			 public const string SerialNo = "SerialNo";
			 public const string OperatingSiteID = "OperatingSiteID";
			 public const string UserID = "UserID";
			 public const string MetricDate = "MetricDate";
			 public const string MetricGroup = "MetricGroup";
			 public const string MetricSubGroup = "MetricSubGroup";
			 public const string MetricKey = "MetricKey";
			 public const string MetricValue = "MetricValue";
			 public const string Context = "Context";
		}	
	}
}
