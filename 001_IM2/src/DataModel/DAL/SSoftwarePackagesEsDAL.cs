/*
 * Describes the S_SoftwarePackages table to EntitySpaces: one metadata singleton holds six column
 * descriptions, and a provider map translates each column to its database and .NET type. Static
 * initialization builds the singleton, registers the esDefault mapping delegate and runs it once,
 * so the provider map is filled before any caller reaches Meta(). GetProviderMetadata later looks
 * the delegate up by map name and returns the cached map it produces.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;

namespace BraneRio
{
	#region SSoftwarePackagesMetadata
	
	public class SSoftwarePackagesMetadata : esMetadata, IMetadata
	{
		#region Meta Singleton
		/// <summary>
		/// The single shared instance; it is created only inside RegisterDelegateesDefault and
		/// handed out by Meta().
		/// </summary>
		private static SSoftwarePackagesMetadata meta;
		#endregion
		
		#region MapDelegates static
		/// <summary>
		/// Maps names to the delegates that build provider-specific metadata; only "esDefault" is
		/// registered here.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;
		#endregion
		
		#region RegisterDelegateesDefault
		private static int RegisterDelegateesDefault()
		{
			// Locking on the type serializes the null checks and the registration, so the
			// singleton and the dictionary are created once.
			lock (typeof(SSoftwarePackagesMetadata))
			{
				if (SSoftwarePackagesMetadata.mapDelegates == null)
				{
					SSoftwarePackagesMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				if (SSoftwarePackagesMetadata.meta == null)
				{
					SSoftwarePackagesMetadata.meta = new SSoftwarePackagesMetadata();
				}
							
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Add throws on a duplicate key, so this registration must run only once; the
				// static field initializer guarantees that.
				mapDelegates.Add("esDefault", mapMethod);
				// Invoking the delegate now fills _providerMetadataMaps up front instead of on the
				// first GetProviderMetadata call.
				mapMethod("esDefault");
			}
			return 0;
		}
		
		#region esDefault
		/// <summary>
		/// Builds the provider map on the first call and caches it under "esDefault"; later calls
		/// skip the block and return the same object.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				
				meta.AddTypeMap("PackageID", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ReleaseNumber", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ReleaseDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("FileName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PackageLocation", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				// Reads and writes both target the same table.
				meta.Source = "S_SoftwarePackages";
				meta.Destination = "S_SoftwarePackages";
				
				
				
				_providerMetadataMaps["esDefault"] = meta;
			}
			return _providerMetadataMaps["esDefault"];
		}
		#endregion
		
		/// <summary>
		/// This initializer runs when the type is first used, and it is what triggers
		/// RegisterDelegateesDefault; the stored 0 is not read anywhere in this class.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		#endregion
		
		/// <summary>
		/// Calling this static method forces type initialization first, so the singleton is already
		/// built when it is returned.
		/// </summary>
		static public SSoftwarePackagesMetadata Meta()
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
			public const string PackageID = "PackageID";
			public const string ReleaseNumber = "ReleaseNumber";
			public const string Description = "Description";
			public const string ReleaseDate = "ReleaseDate";
			public const string FileName = "FileName";
			public const string PackageLocation = "PackageLocation";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{
			public const string PackageID = "PackageID";
			public const string ReleaseNumber = "ReleaseNumber";
			public const string Description = "Description";
			public const string ReleaseDate = "ReleaseDate";
			public const string FileName = "FileName";
			public const string PackageLocation = "PackageLocation";
		}
		#endregion
		
		#region Properties	
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The indexer throws KeyNotFoundException for any name other than "esDefault"; the
			// null branch is reached only if a null delegate was stored.
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}
		#endregion
		
		protected SSoftwarePackagesMetadata()
		{
			

			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
	
			// Ordinals 0 to 5 follow the column order used throughout; PackageID is the only
			// primary-key column.
			c = new esColumnMetadata(SSoftwarePackagesMetadata.ColumnNames.PackageID, 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = SSoftwarePackagesMetadata.PropertyNames.PackageID;
			c.IsInPrimaryKey = true;
			c.NumericPrecision = 10;
			_columns.Add(c);
				
			c = new esColumnMetadata(SSoftwarePackagesMetadata.ColumnNames.ReleaseNumber, 1, typeof(System.String), esSystemType.String);
			c.PropertyName = SSoftwarePackagesMetadata.PropertyNames.ReleaseNumber;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
				
			c = new esColumnMetadata(SSoftwarePackagesMetadata.ColumnNames.Description, 2, typeof(System.String), esSystemType.String);
			c.PropertyName = SSoftwarePackagesMetadata.PropertyNames.Description;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
				
			c = new esColumnMetadata(SSoftwarePackagesMetadata.ColumnNames.ReleaseDate, 3, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = SSoftwarePackagesMetadata.PropertyNames.ReleaseDate;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			_columns.Add(c);
				
			c = new esColumnMetadata(SSoftwarePackagesMetadata.ColumnNames.FileName, 4, typeof(System.String), esSystemType.String);
			c.PropertyName = SSoftwarePackagesMetadata.PropertyNames.FileName;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
				
			c = new esColumnMetadata(SSoftwarePackagesMetadata.ColumnNames.PackageLocation, 5, typeof(System.String), esSystemType.String);
			c.PropertyName = SSoftwarePackagesMetadata.PropertyNames.PackageLocation;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
		}		
	}
	#endregion
	

	

}
