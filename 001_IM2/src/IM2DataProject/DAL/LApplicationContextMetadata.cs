/*
 * Column and provider metadata for the L_ApplicationContext table, kept as one shared instance.
 * Type initialization runs RegisterDelegateesDefault, which creates that instance, registers the
 * esDefault map builder and calls it once. The provider map therefore exists before Meta() is
 * first used. Entities, collections and queries reach the columns through Meta() and the database
 * types through GetProviderMetadata.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class LApplicationContextMetadata : esMetadata, IMetadata
	{
		static LApplicationContextMetadata meta;

		private static int RegisterDelegateesDefault()
		{
			lock (typeof(LApplicationContextMetadata))
			{
				if (LApplicationContextMetadata.mapDelegates == null)
				{
					LApplicationContextMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if (LApplicationContextMetadata.meta == null)
				{
					LApplicationContextMetadata.meta = new LApplicationContextMetadata();
				}
				
				// Add would throw on a second esDefault entry; the static initializer runs this
				// code only once.
				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapDelegate);
				mapDelegate("esDefault");
			}
			return 0;
		}		

		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// The map is built on the first call and then served from _providerMetadataMaps. Each
			// type map ties a property name to its database type and its .NET type.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata _meta = new esProviderSpecificMetadata();
				_meta.AddTypeMap("System", new esTypeMap("nvarchar", "System.String"));
				_meta.AddTypeMap("Context", new esTypeMap("nvarchar", "System.String"));
				_meta.AddTypeMap("Value", new esTypeMap("nvarchar", "System.String"));
				
				_meta.Source = "L_ApplicationContext";
				_meta.Destination = "L_ApplicationContext";
				
				_providerMetadataMaps["esDefault"] = _meta;
			}
			return _providerMetadataMaps["esDefault"];
		}

		/// <summary>
		/// Runs in text order during type initialization; mapDelegates has no initializer, so the
		/// dictionary assigned above is kept.
		/// </summary>
		private static int _esDefault = RegisterDelegateesDefault();
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		protected LApplicationContextMetadata()
		{
			// System and Context together form the primary key, so a row is found only by both
			// values. All three columns are strings of at most 50 characters.
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			c = new esColumnMetadata("System", 0, typeof(System.String), esSystemType.String);
			c.PropertyName = LApplicationContextMetadata.PropertyNames.System;
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("Context", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = LApplicationContextMetadata.PropertyNames.Context;
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("Value", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = LApplicationContextMetadata.PropertyNames.Value;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
		}
		
		public static LApplicationContextMetadata Meta()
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
			public const string System = "System";
			public const string Context = "Context";
			public const string Value = "Value";
		}
	#endregion		
	
	#region PropertyNames
		public class PropertyNames
		{ 
			public const string System = "System";
			public const string Context = "Context";
			public const string Value = "Value";
		}
	#endregion
	
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// Any name other than esDefault makes the indexer throw KeyNotFoundException.
			MapToMeta mapDelegate = mapDelegates[mapName];
			
			if (null != mapDelegate)
				return mapDelegate(mapName);
			else
				return null;
		}	
	}
}
