/*
 * Holds the column and provider metadata for the C_Image table as one shared instance. During type
 * initialization, the _esDefault field runs RegisterDelegateesDefault. That method creates the
 * instance, whose constructor lists the nine columns in ordinal order, and registers esDefault as
 * the mapping delegate under that name. It calls the delegate once, so the database type map is
 * built and cached up front. Entities, collections and queries reach the instance through Meta(),
 * and GetProviderMetadata looks up a delegate by map name.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CImageMetadata : esMetadata, IMetadata
	{
		#region Private Constructor

		protected CImageMetadata()
		{
			this._columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// Ordinals run from 0 to 8 in column order. Id is the only primary-key column, and Id
			// and CreateDate are the only columns not marked nullable here.
			c = new esColumnMetadata(CImageMetadata.ColumnNames.Id, 0, typeof(System.Guid), esSystemType.Guid);
			c.IsInPrimaryKey = true;
			
			c.PropertyName = CImageMetadata.PropertyNames.Id;
			this._columns.Add(c);
			
			c = new esColumnMetadata(CImageMetadata.ColumnNames.CreateDate, 1, typeof(System.DateTime), esSystemType.DateTime);
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.PropertyName = CImageMetadata.PropertyNames.CreateDate;
			this._columns.Add(c);
			
			c = new esColumnMetadata(CImageMetadata.ColumnNames.ImageGroupID, 2, typeof(System.Guid), esSystemType.Guid);
			c.IsNullable = true;
			c.PropertyName = CImageMetadata.PropertyNames.ImageGroupID;
			this._columns.Add(c);
			
			c = new esColumnMetadata(CImageMetadata.ColumnNames.Format, 3, typeof(System.String), esSystemType.String);
			// Format allows at most 3 characters according to this metadata.
			c.CharacterMaxLength = 3;
			c.IsNullable = true;
			c.PropertyName = CImageMetadata.PropertyNames.Format;
			this._columns.Add(c);
			
			c = new esColumnMetadata(CImageMetadata.ColumnNames.Image, 4, typeof(System.Byte[]), esSystemType.ByteArray);
			c.CharacterMaxLength = 1073741823;
			c.IsNullable = true;
			c.PropertyName = CImageMetadata.PropertyNames.Image;
			this._columns.Add(c);
			
			c = new esColumnMetadata(CImageMetadata.ColumnNames.TextTag, 5, typeof(System.String), esSystemType.String);
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			c.PropertyName = CImageMetadata.PropertyNames.TextTag;
			this._columns.Add(c);
			
			c = new esColumnMetadata(CImageMetadata.ColumnNames.SiteID, 6, typeof(System.String), esSystemType.String);
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			c.PropertyName = CImageMetadata.PropertyNames.SiteID;
			this._columns.Add(c);
			
			c = new esColumnMetadata(CImageMetadata.ColumnNames.ImageGPS, 7, typeof(System.Guid), esSystemType.Guid);
			c.IsNullable = true;
			c.PropertyName = CImageMetadata.PropertyNames.ImageGPS;
			this._columns.Add(c);
			
			c = new esColumnMetadata(CImageMetadata.ColumnNames.ImageAttributes, 8, typeof(System.String), esSystemType.String);
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			c.PropertyName = CImageMetadata.PropertyNames.ImageAttributes;
			this._columns.Add(c);
		}
		#endregion	

		/// <summary>
		/// Returns the instance created during type initialization; it is not created lazily here.
		/// </summary>
		public static CImageMetadata Meta()
		{
			return meta;
		}	

		/// <summary>
		/// Static initializers run in textual order, so this one runs first. The meta and
		/// mapDelegates fields, declared later, have no initializers and so keep the values it
		/// sets.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		static int RegisterDelegateesDefault()
		{
			// Locks on the type and creates the dictionary and the instance only if they are
			// absent. The esDefault key can be added only once, because Dictionary.Add rejects a
			// duplicate key.
			lock (typeof(CImageMetadata)) 
			{
				if (CImageMetadata.mapDelegates == null) 
				{
					CImageMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}	

				if (CImageMetadata.meta == null) 
				{
					CImageMetadata.meta = new CImageMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(CImageMetadata.meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				// Calling the delegate at once builds and caches the esDefault provider map during
				// type initialization.
				mapMethod("esDefault");
			}
			return 0;
		}

		#region esDefault
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Builds the map on the first call only; later calls return the cached copy stored
			// under esDefault.
			if (!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				
				// Each entry pairs a property with its database type name and the matching CLR
				// type name.
				meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("CreateDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("ImageGroupID", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Format", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Image", new esTypeMap("image", "System.Byte[]"));
				meta.AddTypeMap("TextTag", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("SiteID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ImageGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("ImageAttributes", new esTypeMap("ntext", "System.String"));			
				
				
				// Both reads and writes target the same table, C_Image.
				meta.Source = "C_Image";
				meta.Destination = "C_Image";
				
				_providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}

		#endregion

		private static CImageMetadata meta;

		protected static Dictionary<string, MapToMeta> mapDelegates;
		
		public System.Guid DataID 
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
		/// Database column names. Only Id differs from its property name, as ID. Queries and row
		/// access use these names, while SetProperty lookups use PropertyNames.
		/// </summary>
		public class ColumnNames
		{ 
			public const string Id = "ID";
			public const string CreateDate = "CreateDate";
			public const string ImageGroupID = "ImageGroupID";
			public const string Format = "Format";
			public const string Image = "Image";
			public const string TextTag = "TextTag";
			public const string SiteID = "SiteID";
			public const string ImageGPS = "ImageGPS";
			public const string ImageAttributes = "ImageAttributes";
		}
		#endregion

	
		#region PropertyNames
		public class PropertyNames
		{ 
			public const string Id = "Id";
			public const string CreateDate = "CreateDate";
			public const string ImageGroupID = "ImageGroupID";
			public const string Format = "Format";
			public const string Image = "Image";
			public const string TextTag = "TextTag";
			public const string SiteID = "SiteID";
			public const string ImageGPS = "ImageGPS";
			public const string ImageAttributes = "ImageAttributes";
		}
		#endregion
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for a map name that was never
			// registered. This class registers only esDefault, so the null branch applies only if
			// a null delegate had been stored.
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;	
		}
		
	}
}
