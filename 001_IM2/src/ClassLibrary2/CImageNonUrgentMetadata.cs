/*
 * Describes the C_ImageNonUrgent table to EntitySpaces: nine columns with ordinals, .NET types,
 * lengths and nullability, plus a default provider map of database type names. One instance is
 * built during static initialization by RegisterDelegateesDefault. That method also registers the
 * esDefault map builder and runs it at once, so the map is cached before any use. Meta() hands out
 * that instance, and GetProviderMetadata calls the builder registered under a map name and returns
 * its result.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.LoaderMT;

namespace BraneRio
{
	public class CImageNonUrgentMetadata : EntitySpaces.Core.esMetadata, IMetadata
	{
		#region Private Constructors

		/// <summary>
		/// The singleton, assigned by RegisterDelegateesDefault and read by Meta().
		/// </summary>
		private static CImageNonUrgentMetadata meta;

        /// <summary>
        /// Assigning this static field runs RegisterDelegateesDefault once during type
        /// initialization; the 0 it returns carries no meaning. It is declared after meta, so meta
        /// still holds its default null when the method checks it.
        /// </summary>
        private static int _esDefault = RegisterDelegateesDefault();

		/// <summary>
		/// Ordinals 0 to 8 follow the order of the Add calls. Id is the only column marked as
		/// primary key, and every column except Id and CreateDate is nullable.
		/// </summary>
		protected CImageNonUrgentMetadata()
		{
			_columns = new esColumnMetadataCollection();

			esColumnMetadata c;

			c = new esColumnMetadata(ColumnNames.Id, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PropertyNames.Id;
			c.IsInPrimaryKey = true;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.CreateDate, 1, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = PropertyNames.CreateDate;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.ImageGroupID, 2, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PropertyNames.ImageGroupID;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Format, 3, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Format;
			c.CharacterMaxLength = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Image, 4, typeof(System.Byte[]), esSystemType.ByteArray);
			c.PropertyName = PropertyNames.Image;
			c.CharacterMaxLength = 1073741823;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.TextTag, 5, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.TextTag;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.SiteID, 6, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.SiteID;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.ImageGPS, 7, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PropertyNames.ImageGPS;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.ImageAttributes, 8, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.ImageAttributes;
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);
		}
		
		#endregion
		
		/// <summary>
		/// Returns the instance built during static initialization; nothing is created here.
		/// </summary>
		static public CImageNonUrgentMetadata Meta()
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

        public esColumnMetadataCollection  Columns
		{
			get	{ return base._columns; }
        }


		#region ColumnNames
		/// <summary>
		/// Database column names. They match PropertyNames except for Id, whose column is ID.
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

		/// <summary>
		/// Looks up the builder registered for mapName; esDefault is the only name that
		/// RegisterDelegateesDefault registers.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region ProviderMetadataMaps

		/// <summary>
		/// Map name to builder table, created and filled by RegisterDelegateesDefault.
		/// </summary>
		static protected Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		/// <summary>
		/// Runs under a lock on the type object. It creates the delegate table and the singleton
		/// when they are absent, registers esDefault, then calls it once so the provider map is
		/// cached.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(CImageNonUrgentMetadata))
			{
                if(CImageNonUrgentMetadata.mapDelegates == null)
                {
                    CImageNonUrgentMetadata.mapDelegates = new Dictionary<string,esMetadata.MapToMeta>();
                }
                
                if (CImageNonUrgentMetadata.meta == null)
                {
                    CImageNonUrgentMetadata.meta = new CImageNonUrgentMetadata();
                }
                
                // The delegate is bound to the singleton, so every GetProviderMetadata call reads
                // the singleton's cache.
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the provider-specific map on the first call and stores it under esDefault; later
		/// calls return that stored object. Type maps are keyed by property name and pair a
		/// database type name with its .NET type.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("CreateDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("ImageGroupID", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Format", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Image", new esTypeMap("image", "System.Byte[]"));
				meta.AddTypeMap("TextTag", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("SiteID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ImageGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("ImageAttributes", new esTypeMap("ntext", "System.String"));			
				
				
				
				// Both reads and writes target the C_ImageNonUrgent table.
				meta.Source = "C_ImageNonUrgent";
				meta.Destination = "C_ImageNonUrgent";
				

				this._providerMetadataMaps["esDefault"] = meta;
			}

			return this._providerMetadataMaps["esDefault"];
		}

		#endregion
		
	}


}
