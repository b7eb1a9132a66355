/*
 * Describes the S_TypeDescription table to EntitySpaces: a singleton holds six column descriptions
 * plus a provider map from column names to database and .NET types. The static field initializer
 * creates the singleton, then registers and runs the esDefault delegate, which fills the cached
 * provider map before Meta() can return. Queries such as esSTypeDescriptionQuery read this
 * singleton through Meta(), and GetProviderMetadata resolves the map by name.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;

namespace BraneRio
{
	public class STypeDescriptionMetadata : esMetadata, IMetadata
	{
		#region Meta Singleton
		/// <summary>
		/// Set once during static initialization; Meta() returns it.
		/// </summary>
		private static STypeDescriptionMetadata meta;
		#endregion
		
		#region MapDelegates static
		/// <summary>
		/// Only "esDefault" is ever added, and Add would throw if registration ran a second time.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;
		#endregion
		
		#region RegisterDelegateesDefault
		private static int RegisterDelegateesDefault()
		{
			lock (typeof(STypeDescriptionMetadata))
			{
				if (STypeDescriptionMetadata.mapDelegates == null)
				{
					STypeDescriptionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				if (STypeDescriptionMetadata.meta == null)
				{
					STypeDescriptionMetadata.meta = new STypeDescriptionMetadata();
				}
							
				// The delegate is bound to the singleton instance, so it reads and writes that
				// instance's _providerMetadataMaps.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				// Running it here populates the cache eagerly.
				mapMethod("esDefault");
			}
			return 0;
		}
		
		#region esDefault
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// The provider map is cached under "esDefault" whatever mapName is; within this class
			// the only caller passes that same name.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				
				meta.AddTypeMap("AutoID", new esTypeMap("int", "System.Int32"));
				// ParentTable and LanguageID are fixed-length nchar columns; the others are
				// nvarchar.
				meta.AddTypeMap("ParentTable", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("CodeID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LanguageID", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("LongText", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ShortText", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				meta.Source = "S_TypeDescription";
				meta.Destination = "S_TypeDescription";
				
				
				
				_providerMetadataMaps["esDefault"] = meta;
			}
			return _providerMetadataMaps["esDefault"];
		}
		#endregion
		
		/// <summary>
		/// Static field initialization is what triggers the registration above; the 0 stored here
		/// is not read anywhere in this class.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		#endregion
		
		static public STypeDescriptionMetadata Meta()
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
			public const string AutoID = "AutoID";
			public const string ParentTable = "ParentTable";
			public const string CodeID = "CodeID";
			public const string LanguageID = "LanguageID";
			public const string LongText = "LongText";
			public const string ShortText = "ShortText";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{
			public const string AutoID = "AutoID";
			public const string ParentTable = "ParentTable";
			public const string CodeID = "CodeID";
			public const string LanguageID = "LanguageID";
			public const string LongText = "LongText";
			public const string ShortText = "ShortText";
		}
		#endregion
		
		#region Properties	
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// Unknown map names throw KeyNotFoundException from the indexer rather than returning
			// null.
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}
		#endregion
		
		protected STypeDescriptionMetadata()
		{
			

			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
	
			// AutoID at ordinal 0 is the sole primary-key column.
			c = new esColumnMetadata(STypeDescriptionMetadata.ColumnNames.AutoID, 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = STypeDescriptionMetadata.PropertyNames.AutoID;
			c.IsInPrimaryKey = true;
			c.NumericPrecision = 10;
			_columns.Add(c);
				
			c = new esColumnMetadata(STypeDescriptionMetadata.ColumnNames.ParentTable, 1, typeof(System.String), esSystemType.String);
			c.PropertyName = STypeDescriptionMetadata.PropertyNames.ParentTable;
			// Maximum lengths differ per column: 3 for ParentTable, 10 for LanguageID, 15 for
			// ShortText and 50 for CodeID and LongText.
			c.CharacterMaxLength = 3;
			_columns.Add(c);
				
			c = new esColumnMetadata(STypeDescriptionMetadata.ColumnNames.CodeID, 2, typeof(System.String), esSystemType.String);
			c.PropertyName = STypeDescriptionMetadata.PropertyNames.CodeID;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
				
			c = new esColumnMetadata(STypeDescriptionMetadata.ColumnNames.LanguageID, 3, typeof(System.String), esSystemType.String);
			c.PropertyName = STypeDescriptionMetadata.PropertyNames.LanguageID;
			c.CharacterMaxLength = 10;
			_columns.Add(c);
				
			c = new esColumnMetadata(STypeDescriptionMetadata.ColumnNames.LongText, 4, typeof(System.String), esSystemType.String);
			c.PropertyName = STypeDescriptionMetadata.PropertyNames.LongText;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
				
			c = new esColumnMetadata(STypeDescriptionMetadata.ColumnNames.ShortText, 5, typeof(System.String), esSystemType.String);
			c.PropertyName = STypeDescriptionMetadata.PropertyNames.ShortText;
			c.CharacterMaxLength = 15;
			_columns.Add(c);
		}		
	}
}
