/*
 * Holds the EntitySpaces description of S_IdentifierSubTypes used by the entity, collection and
 * query classes. It lists six string columns, two of which form the primary key, plus an esDefault
 * map giving each column's nvarchar type and the table name. Type initialization creates the
 * single instance through RegisterDelegateesDefault, which also caches the map. Meta hands out
 * that instance, and GetProviderMetadata resolves a map name through the registered delegates.
 */
using System;
using System.Collections.Generic;

using EntitySpaces;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class SIdentifierSubTypesMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Set during type initialization and returned by Meta.
		/// </summary>
		private static SIdentifierSubTypesMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		/// <summary>
		/// Its initializer runs RegisterDelegateesDefault when the type is first used, so Meta
		/// never returns the field before it is set.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
	
		/// <summary>
		/// IdentifierType and IdentifierSubType, at ordinals 0 and 1, both set IsInPrimaryKey,
		/// giving the composite key that the collection's FindByPrimaryKey takes in the same order.
		/// </summary>
		protected SIdentifierSubTypesMetadata()
		{
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			c = new esColumnMetadata("IdentifierType", 0, typeof(System.String), esSystemType.String);
			c.PropertyName = "IdentifierType";
			c.IsInPrimaryKey = true;	
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("IdentifierSubType", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "IdentifierSubType";
			c.IsInPrimaryKey = true;	
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			// Regex, Symbologies, Substitutions and CheckDigitAlgo each allow 1000 characters and,
			// like the key columns, are not marked nullable.
			c = new esColumnMetadata("Regex", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "Regex";
			c.CharacterMaxLength = 1000;
			_columns.Add(c);

			c = new esColumnMetadata("Symbologies", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "Symbologies";
			c.CharacterMaxLength = 1000;
			_columns.Add(c);

			c = new esColumnMetadata("Substitutions", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "Substitutions";
			c.CharacterMaxLength = 1000;
			_columns.Add(c);

			c = new esColumnMetadata("CheckDigitAlgo", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "CheckDigitAlgo";
			c.CharacterMaxLength = 1000;
			_columns.Add(c);

		}
	
		static public SIdentifierSubTypesMetadata Meta()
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
			public const string IdentifierType = "IdentifierType";
			public const string IdentifierSubType = "IdentifierSubType";
			public const string Regex = "Regex";
			public const string Symbologies = "Symbologies";
			public const string Substitutions = "Substitutions";
			public const string CheckDigitAlgo = "CheckDigitAlgo";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{ 
			public const string IdentifierType = "IdentifierType";
			public const string IdentifierSubType = "IdentifierSubType";
			public const string Regex = "Regex";
			public const string Symbologies = "Symbologies";
			public const string Substitutions = "Substitutions";
			public const string CheckDigitAlgo = "CheckDigitAlgo";
		}
		#endregion

		/// <summary>
		/// A name other than esDefault is not in mapDelegates, so the indexer throws
		/// KeyNotFoundException before the null check is reached.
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
		/// Creates the delegate table and the singleton if they are null, then registers and
		/// immediately invokes esDefault so the map exists before any lookup. The lock on the type
		/// object serializes this work.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(SIdentifierSubTypesMetadata))
			{
                if (SIdentifierSubTypesMetadata.mapDelegates == null)
				{
					SIdentifierSubTypesMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (SIdentifierSubTypesMetadata.meta == null)
				{
					SIdentifierSubTypesMetadata.meta = new SIdentifierSubTypesMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;		
		}
	
		/// <summary>
		/// Caches the map under esDefault; with that name as input, only the first call constructs
		/// it and each later call returns the same object.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
					
				meta.AddTypeMap("IdentifierType", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("IdentifierSubType", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Regex", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Symbologies", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Substitutions", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CheckDigitAlgo", new esTypeMap("nvarchar", "System.String"));				
				
			
				// Source and Destination both name S_IdentifierSubTypes.
				meta.Source = "S_IdentifierSubTypes";
				meta.Destination = "S_IdentifierSubTypes";
				
				_providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}
		#endregion		
		
	}
}
