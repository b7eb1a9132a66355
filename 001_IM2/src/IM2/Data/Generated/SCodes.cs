/*
 * Describes the S_Codes table to EntitySpaces with eleven column definitions, giving each one's
 * ordinal, length, nullability and key membership, and adds a provider map with each property's
 * SQL and .NET types. A single instance is created during type initialization by the static field
 * that calls RegisterDelegateesDefault. That method stores the esDefault builder under the name
 * "esDefault" and invokes it once, so the map is cached early. GetProviderMetadata then dispatches
 * by map name to the builder.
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
	public class SCodesMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Singleton created in RegisterDelegateesDefault and returned by Meta().
		/// </summary>
		private static SCodesMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		
		/// <summary>
		/// Ordinals run from 0 to 10 in the table's column order, and AutoID is the only primary
		/// key column.
		/// </summary>
		protected SCodesMetadata()
		{

			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			c = new esColumnMetadata("AutoID", 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "AutoID";
			c.IsInPrimaryKey = true;
			c.NumericPrecision  = 10;
			_columns.Add(c);

			c = new esColumnMetadata("ID", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "Id";
			c.CharacterMaxLength = 32; 
			_columns.Add(c);

			c = new esColumnMetadata("CategoryID", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "CategoryID";
			c.CharacterMaxLength = 21; 
			_columns.Add(c);

			c = new esColumnMetadata("StatusCode", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "StatusCode";
			c.CharacterMaxLength = 10; 
			_columns.Add(c);

			c = new esColumnMetadata("DisplaySequence", 4, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "DisplaySequence";
			c.NumericPrecision  = 10;
			_columns.Add(c);

			c = new esColumnMetadata("Behaviour", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "Behaviour";
			c.CharacterMaxLength = 500;
			// Only Behaviour, Def, ParentStatus, ApplicableItemTypes and CodeAttributes set
			// IsNullable; the other columns leave it untouched.
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("Def", 6, typeof(System.String), esSystemType.String);
			c.PropertyName = "Def";
			c.CharacterMaxLength = 500;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("ShowInList", 7, typeof(System.String), esSystemType.String);
			c.PropertyName = "ShowInList";
			c.CharacterMaxLength = 1; 
			_columns.Add(c);

			c = new esColumnMetadata("ParentStatus", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = "ParentStatus";
			c.CharacterMaxLength = 32;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("ApplicableItemTypes", 9, typeof(System.String), esSystemType.String);
			c.PropertyName = "ApplicableItemTypes";
			c.CharacterMaxLength = 500;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("CodeAttributes", 10, typeof(System.String), esSystemType.String);
			c.PropertyName = "CodeAttributes";
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);
		}


		public static SCodesMetadata Meta()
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
			// An unregistered name makes the dictionary indexer throw KeyNotFoundException, so the
			// null branch is reached only for a null delegate stored under a known name.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		static private int RegisterDelegateesDefault()
		{
			// Locking on the type object serializes registration, and the null checks reuse any
			// dictionary or instance that already exists.
			lock (typeof(SCodesMetadata))
			{
				if (mapDelegates == null)
				{
					mapDelegates = new Dictionary<string, MapToMeta>();
				}

				if (meta == null)
				{
					meta = new SCodesMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Add throws on a second registration under "esDefault".
				mapDelegates.Add("esDefault", mapMethod);
				// Calling the builder once here fills the provider map cache before any query asks
				// for it.
				mapMethod("esDefault");
			}
			return 0;
		}

		#region MAP esDefault

		/// <summary>
		/// Maps to S_Codes
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// The cache test uses mapName, but the store and the read use the literal "esDefault",
			// so they agree only for that name, which is the one registered.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				// This local shadows the static singleton field of the same name.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// Type maps are keyed by property name, hence Id rather than the column name ID.
				meta.AddTypeMap("AutoID", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Id", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CategoryID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("StatusCode", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DisplaySequence", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Behaviour", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Def", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ShowInList", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("ParentStatus", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ApplicableItemTypes", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CodeAttributes", new esTypeMap("ntext", "System.String"));			

				// Reads and writes both target S_Codes.
				meta.Source = "S_Codes";
				meta.Destination = "S_Codes";
				
				_providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}

		#endregion
		
		/// <summary>
		/// Exists to run registration during type initialization; the returned 0 is only stored.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();

		public class ColumnNames
		{ 
			 public const string AutoID = "AutoID";
			 /// <summary>
			 /// Column name ID differs from PropertyNames.Id, and every other constant matches
			 /// between the two classes.
			 /// </summary>
			 public const string Id = "ID";
			 public const string CategoryID = "CategoryID";
			 public const string StatusCode = "StatusCode";
			 public const string DisplaySequence = "DisplaySequence";
			 public const string Behaviour = "Behaviour";
			 public const string Def = "Def";
			 public const string ShowInList = "ShowInList";
			 public const string ParentStatus = "ParentStatus";
			 public const string ApplicableItemTypes = "ApplicableItemTypes";
			 public const string CodeAttributes = "CodeAttributes";
		}
		
		public class PropertyNames
		{ 
			 public const string AutoID = "AutoID";
			 public const string Id = "Id";
			 public const string CategoryID = "CategoryID";
			 public const string StatusCode = "StatusCode";
			 public const string DisplaySequence = "DisplaySequence";
			 public const string Behaviour = "Behaviour";
			 public const string Def = "Def";
			 public const string ShowInList = "ShowInList";
			 public const string ParentStatus = "ParentStatus";
			 public const string ApplicableItemTypes = "ApplicableItemTypes";
			 public const string CodeAttributes = "CodeAttributes";
		}
	}
}
