/*
 * Describes the C_MessageAcknowledgement table to EntitySpaces: five columns with their .NET
 * types, key, string lengths and nullability, plus a map of each column to its database type. The
 * static field initializer builds the single instance under a lock, registers the esDefault map
 * delegate and calls it once, so the provider map is cached before first use. Meta() returns that
 * instance, and GetProviderMetadata looks a map delegate up by name.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CMessageAcknowledgementMetadata : esMetadata, IMetadata
	{
		protected CMessageAcknowledgementMetadata()
		{			
			// The second argument of each esColumnMetadata is its ordinal, 0 to 4.
			// AcknowledgementID is the only key column, and it and MessageID are the only columns
			// not set IsNullable.
			_columns = new esColumnMetadataCollection();

			esColumnMetadata c;

			c = new esColumnMetadata("AcknowledgementID", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CMessageAcknowledgementMetadata.PropertyNames.AcknowledgementID;
			c.IsInPrimaryKey = true;
			_columns.Add(c);

			c = new esColumnMetadata("MessageID", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = CMessageAcknowledgementMetadata.PropertyNames.MessageID;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("UserID", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = CMessageAcknowledgementMetadata.PropertyNames.UserID;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("AcknowledgementDate", 3, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CMessageAcknowledgementMetadata.PropertyNames.AcknowledgementDate;
			// Precision 23 and scale 3 describe a datetime kept to milliseconds, which matches the
			// datetime type given in esDefault.
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("OperatingSiteID", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = CMessageAcknowledgementMetadata.PropertyNames.OperatingSiteID;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);
		}

		static public CMessageAcknowledgementMetadata Meta()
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
			public const string AcknowledgementID = "AcknowledgementID";
			public const string MessageID = "MessageID";
			public const string UserID = "UserID";
			public const string AcknowledgementDate = "AcknowledgementDate";
			public const string OperatingSiteID = "OperatingSiteID";
		}
		#endregion	

		#region PropertyNames
		public class PropertyNames
		{ 
			public const string AcknowledgementID = "AcknowledgementID";
			public const string MessageID = "MessageID";
			public const string UserID = "UserID";
			public const string AcknowledgementDate = "AcknowledgementDate";
			public const string OperatingSiteID = "OperatingSiteID";
		}
		#endregion	

		#region MAP_META delegate	
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// Indexing the dictionary throws KeyNotFoundException for a name that was never
			// registered. Only esDefault is registered here, so the null branch is reached only
			// when a null delegate was stored.
			MapToMeta mapMethod = mapDelegates[mapName];		
			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		#endregion

		#region DataBase Instantiater
		/// <summary>
		/// Runs from the initializer of _esDefault. The lock and the null checks create meta and
		/// mapDelegates once, and calling the delegate straight away fills the cached provider map.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(CMessageAcknowledgementMetadata))
			{
				if(CMessageAcknowledgementMetadata.mapDelegates == null)
				{
					CMessageAcknowledgementMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				if (CMessageAcknowledgementMetadata.meta == null)
				{
					CMessageAcknowledgementMetadata.meta = new CMessageAcknowledgementMetadata();
				}
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the map on the first call and reuses it afterwards. The entry is always stored
		/// and returned under esDefault, whatever mapName is passed.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{			
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				meta.AddTypeMap("AcknowledgementID", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("MessageID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("UserID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AcknowledgementDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("OperatingSiteID", new esTypeMap("nvarchar", "System.String"));
				meta.Source = "C_MessageAcknowledgement";
				meta.Destination = "C_MessageAcknowledgement";
				_providerMetadataMaps["esDefault"] = meta;
			}
			return _providerMetadataMaps["esDefault"];
		}
		#endregion

		static private CMessageAcknowledgementMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		/// <summary>
		/// Static fields initialize in textual order, so meta and mapDelegates are still null when
		/// this call creates them.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
	}
}
