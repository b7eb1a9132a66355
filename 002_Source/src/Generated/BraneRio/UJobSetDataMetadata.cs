/*
 * Describes the U_JobSetData table to EntitySpaces: four columns with their ordinals, key, lengths
 * and nullability, and one provider map named esDefault that gives the SQL types and the source
 * and destination table. A single instance is built during static initialization. At that point
 * _esDefault runs RegisterDelegateesDefault, which creates the instance, registers esDefault in
 * mapDelegates and calls it once, so the map is cached before Meta() hands the instance out.
 * GetProviderMetadata then looks up the delegate by map name and returns the cached map.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class UJobSetDataMetadata : esMetadata, IMetadata
	{
		private static UJobSetDataMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		
		/// <summary>
		/// Exists only to run RegisterDelegateesDefault during static initialization; meta and
		/// mapDelegates have no initializers of their own, so nothing later resets the values this
		/// call sets.
		/// </summary>
		private static int _esDefault = RegisterDelegateesDefault();
		
		protected UJobSetDataMetadata()
		{
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
		
			// Ordinals 0 to 3 follow the order of Add, and InternalJobSetID is the only primary
			// key column.
			c = new esColumnMetadata("InternalJobSetID", 0, typeof(System.String), esSystemType.String);
			c.PropertyName = "InternalJobSetID";
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
			
			c = new esColumnMetadata("CurrentCapturedRecordID", 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "CurrentCapturedRecordID";
			c.IsNullable = true;
			_columns.Add(c);
			
			c = new esColumnMetadata("Status", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "Status";
			c.CharacterMaxLength = 32;
			c.IsNullable = true;
			_columns.Add(c);
			
			c = new esColumnMetadata("Updated", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "Updated";
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);
			
		}
		
		static public UJobSetDataMetadata Meta()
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
			// The Dictionary indexer throws KeyNotFoundException for a name that was never
			// registered; only esDefault is registered here.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		
		#pragma warning disable 169		
		private static int RegisterDelegateesDefault()
		{
			lock(typeof(UJobSetDataMetadata))
			{
				if(UJobSetDataMetadata.mapDelegates == null)
				{
					UJobSetDataMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(UJobSetDataMetadata.meta == null)
				{
					UJobSetDataMetadata.meta = new UJobSetDataMetadata();
				}
			
				// Calling the delegate once here builds and caches the esDefault map, so later
				// lookups return that same object.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}
		
		#pragma warning restore 169
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// The map is built on the first call and stored in _providerMetadataMaps; later calls
			// return the stored instance.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CurrentCapturedRecordID", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Status", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Updated", new esTypeMap("nchar", "System.String"));			
				meta.Source = "U_JobSetData";
				meta.Destination = "U_JobSetData";
				
				_providerMetadataMaps["esDefault"] = meta;
			}
			
			return _providerMetadataMaps["esDefault"];
		}

		#region ColumnNames
		/// <summary>
		/// Database column names; PropertyNames holds the matching entity property names, which
		/// here are the same strings.
		/// </summary>
		public class ColumnNames
		{ 
			
			public const string InternalJobSetID = "InternalJobSetID";
			public const string CurrentCapturedRecordID = "CurrentCapturedRecordID";
			public const string Status = "Status";
			public const string Updated = "Updated";
		}
		#endregion	
		
		#region PropertyNames
		public class PropertyNames
		{
			
			public const string InternalJobSetID = "InternalJobSetID";
			public const string CurrentCapturedRecordID = "CurrentCapturedRecordID";
			public const string Status = "Status";
			public const string Updated = "Updated";
		}
		#endregion	
	}
	
}
