/*
 * Describes the L_Messages table to EntitySpaces. It records twelve columns with their CLR types,
 * sizes, key and nullability, and, under the map name "esDefault", each column's database type and
 * the table used as source and destination. A single instance lives in the static field meta,
 * created by RegisterDelegateesDefault when the static field _esDefault is initialized. That call
 * also registers esDefault as the map delegate and runs it once, so the provider map is built
 * before any query asks for it. Meta() hands out the instance, and GetProviderMetadata reaches
 * esDefault through the delegate table.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	public class LMessagesMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// The one instance of this class; the constructor is protected, so outside a subclass it
		/// is created only in RegisterDelegateesDefault.
		/// </summary>
		private static LMessagesMetadata meta;		
		/// <summary>
		/// Map name to the delegate that builds that provider map; only "esDefault" is added.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		#region LMessagesMetadata
		protected LMessagesMetadata()
		{
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// Each column's ordinal is its position, 0 to 11, in the order added; MessageID alone
			// is marked as primary key.
			c = new esColumnMetadata("MessageID", 0, typeof(System.String), esSystemType.String);
			c.PropertyName = LMessagesMetadata.PropertyNames.MessageID;
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("Sender", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = LMessagesMetadata.PropertyNames.Sender;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("MessageDate", 2, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = LMessagesMetadata.PropertyNames.MessageDate;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			_columns.Add(c);

			c = new esColumnMetadata("MessageTitle", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = LMessagesMetadata.PropertyNames.MessageTitle;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("MessageText", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = LMessagesMetadata.PropertyNames.MessageText;
			c.CharacterMaxLength = 1000;
			_columns.Add(c);

			c = new esColumnMetadata("InternalJobSetID", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = LMessagesMetadata.PropertyNames.InternalJobSetID;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("OperatingSiteID", 6, typeof(System.String), esSystemType.String);
			c.PropertyName = LMessagesMetadata.PropertyNames.OperatingSiteID;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("UserID", 7, typeof(System.String), esSystemType.String);
			c.PropertyName = LMessagesMetadata.PropertyNames.UserID;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("Deleted", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = LMessagesMetadata.PropertyNames.Deleted;
			c.CharacterMaxLength = 1;
			_columns.Add(c);

			// MessageRead and CreationDate are the only columns marked nullable; the collection's
			// unread count treats a null or false MessageRead as unread.
			c = new esColumnMetadata("MessageRead", 9, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = LMessagesMetadata.PropertyNames.MessageRead;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("ReceiptRequired", 10, typeof(System.String), esSystemType.String);
			c.PropertyName = LMessagesMetadata.PropertyNames.ReceiptRequired;
			c.CharacterMaxLength = 1;
			_columns.Add(c);

			c = new esColumnMetadata("CreationDate", 11, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = LMessagesMetadata.PropertyNames.CreationDate;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);
		}
		#endregion

		#region Static Meta Properties
        static public LMessagesMetadata Meta()
		{
			return meta;
		}	
		#endregion

		public Guid DataID
		{
			get { return _dataID; }
		}

		public bool MultiProviderMode 
		{
			get { return false; }
		}

		public esColumnMetadataCollection Columns	
		{
			get	{ return _columns; }
		}	

		#region ColumnNames
		public class ColumnNames
		{ 
			public const string MessageID = "MessageID";
			public const string Sender = "Sender";
			public const string MessageDate = "MessageDate";
			public const string MessageTitle = "MessageTitle";
			public const string MessageText = "MessageText";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string OperatingSiteID = "OperatingSiteID";
			public const string UserID = "UserID";
			public const string Deleted = "Deleted";
			public const string MessageRead = "MessageRead";
			public const string ReceiptRequired = "ReceiptRequired";
			public const string CreationDate = "CreationDate";
		}
		#endregion	

		#region PropertyNames
		public class PropertyNames
		{
			public const string MessageID = "MessageID";
			public const string Sender = "Sender";
			public const string MessageDate = "MessageDate";
			public const string MessageTitle = "MessageTitle";
			public const string MessageText = "MessageText";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string OperatingSiteID = "OperatingSiteID";
			public const string UserID = "UserID";
			public const string Deleted = "Deleted";
			public const string MessageRead = "MessageRead";
			public const string ReceiptRequired = "ReceiptRequired";
			public const string CreationDate = "CreationDate";
		}
		#endregion

		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// Only "esDefault" is registered, so any other name makes the Dictionary indexer throw
			// KeyNotFoundException; the null branch is reached only if a null delegate were
			// stored.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region MAP esDefault

		/// <summary>
        /// Maps to L_Messages
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
            // This is only executed once per the life of the application
			lock (typeof(LMessagesMetadata))
			{
                // Runs once, from the _esDefault initializer at the end of the class during static
                // initialization; the lock serializes the checks and the Add below, which throws
                // if the key is already present.
                if (LMessagesMetadata.mapDelegates == null)
                {
                    LMessagesMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
                }

				if (LMessagesMetadata.meta == null)
				{
					LMessagesMetadata.meta = new LMessagesMetadata();
				}

                // The delegate is bound to the meta instance, so esDefault writes into that
                // instance's provider maps; calling it here builds the map now rather than on
                // first query.
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
			}

            return 0;
		}

		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// The map is built once and cached under "esDefault"; later calls return the cached
			// object. The local named meta is a new esProviderSpecificMetadata, not the static
			// field.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

                meta.AddTypeMap("MessageID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Sender", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MessageDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("MessageTitle", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MessageText", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("OperatingSiteID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("UserID", new esTypeMap("nvarchar", "System.String"));
				// Deleted and ReceiptRequired are nchar, matching CharacterMaxLength 1 in the
				// constructor; the collection filter leaves out rows where Deleted is "Y".
				meta.AddTypeMap("Deleted", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("MessageRead", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("ReceiptRequired", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("CreationDate", new esTypeMap("datetime", "System.DateTime"));

				meta.Source = "L_Messages";
				meta.Destination = "L_Messages";

				_providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}
		#endregion

		/// <summary>
		/// The returned 0 is not used; initializing this field is what triggers registration.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
	}
}
