/*
 * Describes the M_User table to EntitySpaces: one shared MUserMetadata instance lists ten columns
 * with a two-column primary key, and a provider map gives each property its database type. The
 * _esDefault field initializer runs RegisterDelegateesDefault when the type is initialized. That
 * call creates the instance and the delegate dictionary, registers the esDefault builder and calls
 * it once. Meta() returns that instance, and GetProviderMetadata resolves a map name through the
 * dictionary to the cached map.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.Loader;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	#region MUserMetadata

	public class MUserMetadata : esMetadata, IMetadata
	{
		protected MUserMetadata()
		{
            _columns = new esColumnMetadataCollection();
            esColumnMetadata c;
			
			c = new esColumnMetadata(ColumnNames.OperatingSiteID, 0, typeof(string), esSystemType.String);
			c.PropertyName				= PropertyNames.OperatingSiteID;		
			// OperatingSiteID and UserID, ordinals 0 and 1, are both flagged as primary key;
			// MUserCollection.FindByPrimaryKey passes its values in this same order.
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength		= 50;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.UserID, 1, typeof(string), esSystemType.String);
			c.PropertyName				= PropertyNames.UserID;		
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength		= 50;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Password, 2, typeof(string), esSystemType.String);
			c.PropertyName				= PropertyNames.Password;		
			c.CharacterMaxLength		= 50;
			// Password, UserName and FullManifest leave IsNullable unset, like the key columns;
			// the remaining five columns are nullable.
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.UserName, 3, typeof(string), esSystemType.String);
			c.PropertyName				= PropertyNames.UserName;		
			c.CharacterMaxLength		= 50;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.FullManifest, 4, typeof(string), esSystemType.String);
			c.PropertyName				= PropertyNames.FullManifest;		
			// FullManifest and LoggedOn hold one character each and map to nchar in the provider
			// map.
			c.CharacterMaxLength		= 1;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.AssignedHHTID, 5, typeof(string), esSystemType.String);
			c.PropertyName				= PropertyNames.AssignedHHTID;		
			c.CharacterMaxLength		= 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.UserAttributes, 6, typeof(string), esSystemType.String);
			c.PropertyName				= PropertyNames.UserAttributes;		
			c.CharacterMaxLength		= 536870911;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.LoggedOn, 7, typeof(string), esSystemType.String);
			c.PropertyName				= PropertyNames.LoggedOn;		
			c.CharacterMaxLength		= 1;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.LoggedOnUniqueName, 8, typeof(string), esSystemType.String);
			c.PropertyName				= PropertyNames.LoggedOnUniqueName;		
			c.CharacterMaxLength		= 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.LoggedOnDateTime, 9, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName				= PropertyNames.LoggedOnDateTime;		
			// Precision 23 and scale 3 describe a datetime with three fractional-second digits,
			// matching the datetime type map below.
			c.NumericPrecision			= 23;
			c.NumericScale				= 3;
			c.IsNullable = true;
			_columns.Add(c);

		}
		
		/// <summary>
		/// Accessing meta triggers the static initializer first, so callers such as the query and
		/// collection Meta properties get the instance with its esDefault map already built.
		/// </summary>
		static public MUserMetadata Meta()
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
            public const string OperatingSiteID = "OperatingSiteID";
            public const string UserID = "UserID";
            public const string Password = "Password";
            public const string UserName = "UserName";
            public const string FullManifest = "FullManifest";
            public const string AssignedHHTID = "AssignedHHTID";
            public const string UserAttributes = "UserAttributes";
            public const string LoggedOn = "LoggedOn";
            public const string LoggedOnUniqueName = "LoggedOnUniqueName";
            public const string LoggedOnDateTime = "LoggedOnDateTime";
		}
		#endregion	
		
		#region PropertyNames
		public class PropertyNames
		{ 
            public const string OperatingSiteID = "OperatingSiteID";
            public const string UserID = "UserID";
            public const string Password = "Password";
            public const string UserName = "UserName";
            public const string FullManifest = "FullManifest";
            public const string AssignedHHTID = "AssignedHHTID";
            public const string UserAttributes = "UserAttributes";
            public const string LoggedOn = "LoggedOn";
            public const string LoggedOnUniqueName = "LoggedOnUniqueName";
            public const string LoggedOnDateTime = "LoggedOnDateTime";
		}
		#endregion	
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The indexer throws KeyNotFoundException for an unregistered name; null comes back
			// only for a null delegate stored under that name.
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}

		#region MAP esDefault
		
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(MUserMetadata))
			{
				// meta and mapDelegates have no initializers, so they are still null when the
				// _esDefault initializer calls this method, and they are created here.
				if(MUserMetadata.mapDelegates == null)
				{
					MUserMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (MUserMetadata.meta == null)
				{
					MUserMetadata.meta = new MUserMetadata();
				}

				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				// Add throws ArgumentException on a duplicate key, so registration depends on this
				// method running once per type.
				mapDelegates.Add("esDefault", mapDelegate);
				// Calling the delegate now builds the esDefault map during type initialization
				// instead of on the first lookup.
				mapDelegate("esDefault");
			}
			return 0;
		}	

		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Builds the map once and stores it under "esDefault", the only name this builder is
			// registered for, so later calls return the cached object.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
                // This local meta hides the static MUserMetadata field of the same name inside the
                // block.
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


			    // Keys are literal copies of the PropertyNames strings, so they do not follow a
			    // change to those constants.
			    meta.AddTypeMap("OperatingSiteID", new esTypeMap("nvarchar", "System.String"));
			    meta.AddTypeMap("UserID", new esTypeMap("nvarchar", "System.String"));
			    meta.AddTypeMap("Password", new esTypeMap("nvarchar", "System.String"));
			    meta.AddTypeMap("UserName", new esTypeMap("nvarchar", "System.String"));
			    meta.AddTypeMap("FullManifest", new esTypeMap("nchar", "System.String"));
			    meta.AddTypeMap("AssignedHHTID", new esTypeMap("nvarchar", "System.String"));
			    meta.AddTypeMap("UserAttributes", new esTypeMap("ntext", "System.String"));
			    meta.AddTypeMap("LoggedOn", new esTypeMap("nchar", "System.String"));
			    meta.AddTypeMap("LoggedOnUniqueName", new esTypeMap("nvarchar", "System.String"));
			    meta.AddTypeMap("LoggedOnDateTime", new esTypeMap("datetime", "System.DateTime"));
							
			
			meta.Source = "M_User";
			meta.Destination = "M_User";
		
			    _providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}
		#endregion
		
		/// <summary>
		/// Declared before meta and mapDelegates, and static initializers run in textual order, so
		/// adding an initializer to either of those fields would overwrite what this call set up.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
	
	    static private MUserMetadata meta;
	    protected static Dictionary<string, MapToMeta> mapDelegates;

	}
	#endregion
}
