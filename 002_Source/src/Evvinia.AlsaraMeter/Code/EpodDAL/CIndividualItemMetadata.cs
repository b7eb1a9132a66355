/*
 * Describes the C_IndividualItem table: its column names, property names, types, sizes,
 * nullability and key column, plus a provider map of database types. One instance is built once by
 * the static initializer, which also registers the only map, "esDefault", and builds it eagerly.
 * Meta() returns that instance, and GetProviderMetadata looks maps up by name.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class CIndividualItemMetadata : esMetadata, IMetadata
	{
		#region Connections and DataStores

		/// <summary>
		/// Shared by all instances and filled under a lock in RegisterDelegateesDefault. It maps a
		/// provider map name to the method that builds that map.
		/// </summary>
		protected static System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		#endregion

		#region ColumnNames

		/// <summary>
		/// Database column names. PropertyNames holds the matching entity property names, which
		/// differ only for the key ("ID" here, "Id" there).
		/// </summary>
		public class ColumnNames
		{
			public const string Id = "ID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string ActualItemID = "ActualItemID";
			public const string SecondaryItemID = "SecondaryItemID";
			public const string IndividualItemAttributes = "IndividualItemAttributes";
			public const string ItemStatusQuantityID = "ItemStatusQuantityID";
			public const string SignatureImageGroupID = "SignatureImageGroupID";
			public const string PhotoImageGroupID = "PhotoImageGroupID";
			public const string RecordedAt = "RecordedAt";
			public const string QuestionnaireID = "QuestionnaireID";
		}
		#endregion	

		#region PropertyNames

		public class PropertyNames
		{
			public const string Id = "Id";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string ActualItemID = "ActualItemID";
			public const string SecondaryItemID = "SecondaryItemID";
			public const string IndividualItemAttributes = "IndividualItemAttributes";
			public const string ItemStatusQuantityID = "ItemStatusQuantityID";
			public const string SignatureImageGroupID = "SignatureImageGroupID";
			public const string PhotoImageGroupID = "PhotoImageGroupID";
			public const string RecordedAt = "RecordedAt";
			public const string QuestionnaireID = "QuestionnaireID";
		}
		#endregion	
		
		#region Properties	

		public System.Guid DataID
		{
			get { return _dataID; }
		}

		public bool MultiProviderMode
		{
			get { return false; }
		}

        public EntitySpaces.Interfaces.esColumnMetadataCollection Columns
		{
			get	{ return _columns; }
		}

		/// <summary>
		/// A name not in mapDelegates makes the dictionary indexer throw KeyNotFoundException
		/// before the null check is reached. The only registered name is "esDefault".
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		#endregion

		/// <summary>
		/// Returns the instance created during static initialisation; _esDefault's initializer has
		/// already run RegisterDelegateesDefault by the time this is called.
		/// </summary>
		static public CIndividualItemMetadata Meta()
		{
			return meta;
		}	
		
		#region Constructor
		
		/// <summary>
		/// Protected, so instances come only from RegisterDelegateesDefault. Builds the column list
		/// with Id as the sole primary key column. Id, InternalJobSetID and ItemStatusQuantityID
		/// are the only columns whose IsNullable is not set.
		/// </summary>
		protected CIndividualItemMetadata()
		{
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			c = new esColumnMetadata(CIndividualItemMetadata.ColumnNames.Id, 0, typeof(System.Guid), esSystemType.Guid);
            c.PropertyName = CIndividualItemMetadata.PropertyNames.Id;			
			c.IsInPrimaryKey = true;
            _columns.Add(c);

            c = new esColumnMetadata(CIndividualItemMetadata.ColumnNames.InternalJobSetID, 1, typeof(System.String), esSystemType.String);
            c.PropertyName = CIndividualItemMetadata.PropertyNames.InternalJobSetID;			
			c.CharacterMaxLength = 50;
            _columns.Add(c);

            c = new esColumnMetadata(CIndividualItemMetadata.ColumnNames.ActualItemID, 1, typeof(System.String), esSystemType.String);
            c.PropertyName = CIndividualItemMetadata.PropertyNames.ActualItemID;			
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
            _columns.Add(c);

            c = new esColumnMetadata(CIndividualItemMetadata.ColumnNames.SecondaryItemID, 2, typeof(System.String), esSystemType.String);
            c.PropertyName = CIndividualItemMetadata.PropertyNames.SecondaryItemID;			
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
            _columns.Add(c);

            c = new esColumnMetadata(CIndividualItemMetadata.ColumnNames.IndividualItemAttributes, 3, typeof(System.String), esSystemType.String);
            c.PropertyName = CIndividualItemMetadata.PropertyNames.IndividualItemAttributes;			
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
            _columns.Add(c);

            c = new esColumnMetadata(CIndividualItemMetadata.ColumnNames.ItemStatusQuantityID, 4, typeof(System.Guid), esSystemType.Guid);
            c.PropertyName = CIndividualItemMetadata.PropertyNames.ItemStatusQuantityID;			
            _columns.Add(c);

            c = new esColumnMetadata(CIndividualItemMetadata.ColumnNames.SignatureImageGroupID, 5, typeof(System.Guid), esSystemType.Guid);
            c.PropertyName = CIndividualItemMetadata.PropertyNames.SignatureImageGroupID;			
			c.IsNullable = true;
            _columns.Add(c);

            c = new esColumnMetadata(CIndividualItemMetadata.ColumnNames.PhotoImageGroupID, 6, typeof(System.Guid), esSystemType.Guid);
            c.PropertyName = CIndividualItemMetadata.PropertyNames.PhotoImageGroupID;			
			c.IsNullable = true;
            _columns.Add(c);

            c = new esColumnMetadata(CIndividualItemMetadata.ColumnNames.RecordedAt, 7, typeof(System.DateTime), esSystemType.DateTime);
            c.PropertyName = CIndividualItemMetadata.PropertyNames.RecordedAt;			
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
            _columns.Add(c);

            c = new esColumnMetadata(CIndividualItemMetadata.ColumnNames.QuestionnaireID, 8, typeof(System.Guid), esSystemType.Guid);
            c.PropertyName = CIndividualItemMetadata.PropertyNames.QuestionnaireID;			
			c.IsNullable = true;
            _columns.Add(c);
		}
		#endregion
		
		/// <summary>
		/// Runs once, from the static field initializer. Under a lock on the type it creates the
		/// delegate table and the shared instance if they are absent. It then registers esDefault
		/// and calls it, so the default map is cached before first use. Adding "esDefault" a second
		/// time would make Dictionary.Add throw ArgumentException. The returned 0 only gives
		/// _esDefault a value.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(CIndividualItemMetadata))
			{
				if(CIndividualItemMetadata.mapDelegates == null)
				{
					CIndividualItemMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if (CIndividualItemMetadata.meta == null)
				{
					CIndividualItemMetadata.meta = new CIndividualItemMetadata();
				}				

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the provider map on the first request and caches it in _providerMetadataMaps
		/// under the fixed key "esDefault"; later calls return the cached map. It pairs each
		/// property with its SQL type and .NET type, and names C_IndividualItem as both source and
		/// destination.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("ActualItemID", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("SecondaryItemID", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("IndividualItemAttributes", new esTypeMap("ntext", "System.String"));			
				meta.AddTypeMap("ItemStatusQuantityID", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("SignatureImageGroupID", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("PhotoImageGroupID", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("RecordedAt", new esTypeMap("datetime", "System.DateTime"));			
				meta.AddTypeMap("QuestionnaireID", new esTypeMap("uniqueidentifier", "System.Guid"));			

				
				meta.Source = "C_IndividualItem";
				meta.Destination = "C_IndividualItem";
				
				this._providerMetadataMaps["esDefault"] = meta;
			}

			return this._providerMetadataMaps["esDefault"];
		}
		
		/// <summary>
		/// Declared before _esDefault. Static initializers run in textual order and this field has
		/// none, so the assignment made by RegisterDelegateesDefault is not overwritten.
		/// </summary>
		static private CIndividualItemMetadata meta;
		static private int _esDefault = RegisterDelegateesDefault();
	}
}
