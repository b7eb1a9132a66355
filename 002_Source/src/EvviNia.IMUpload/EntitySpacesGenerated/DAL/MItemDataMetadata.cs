/*
 * Describes the M_ItemData table to EntitySpaces. The protected constructor fills a column list
 * giving each field its ordinal, .NET type, length, precision and nullability, and one shared
 * instance is exposed through Meta(). During static initialization that instance is built first.
 * The _esDefault initializer then runs the registration in the companion partial file, which
 * stores an "esDefault" delegate in mapDelegates and builds the provider type maps straight away.
 * GetProviderMetadata later looks that delegate up by name, and the query classes use ColumnNames
 * and the shared instance to build their column items.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public partial class MItemDataMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor
		
		/// <summary>
		/// Only this class can call it, from the static field meta or from the registration method,
		/// so one instance normally serves the whole process.
		/// </summary>
		protected MItemDataMetadata() : base()
		{
			// Ordinals below run from 0 to 17 in declaration order. A new column needs the next
			// ordinal plus matching entries in ColumnNames, PropertyNames and the esDefault type
			// maps.
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
			
			c = new esColumnMetadata(ColumnNames.InternalItemID, 0, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.InternalItemID;
			// InternalItemID is the only column flagged as part of the primary key, so it alone
			// identifies a row.
			c.IsInPrimaryKey		= true;
			// The length of 50 matches the nvarchar type map that esDefault gives this column.
			c.CharacterMaxLength	= 50;												
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.InternalTaskID, 1, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.InternalTaskID;
			c.CharacterMaxLength	= 50;												
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.InternalJobSetID, 2, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.InternalJobSetID;
			c.CharacterMaxLength	= 50;												
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.ItemID, 3, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.ItemID;
			c.CharacterMaxLength	= 50;												
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.ItemIDMatchMode, 4, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.ItemIDMatchMode;
			// A length of 1 holds a single-character value; UserCreated, SignatureRequired,
			// PhotoRequired and Deleted use the same width.
			c.CharacterMaxLength	= 1;	
			c.IsNullable			= true;											
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.PrimaryIdentifierType, 5, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.PrimaryIdentifierType;
			c.CharacterMaxLength	= 50;	
			c.IsNullable			= true;											
			_columns.Add(c);		
			
			// Precision 23 with scale 3 pairs with the datetime type map for this column, allowing
			// three fractional-second digits.
			c = new esColumnMetadata(ColumnNames.ItemCreationTime, 6, typeof(System.DateTime),
										esSystemType.DateTime);
			c.PropertyName			= PropertyNames.ItemCreationTime;
			c.NumericPrecision		= 23;
			c.NumericScale			= 3;
			c.IsNullable			= true;											
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.UserCreated, 7, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.UserCreated;
			c.CharacterMaxLength	= 1;	
			c.IsNullable			= true;											
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.DisplayedItemID, 8, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.DisplayedItemID;
			c.CharacterMaxLength	= 50;	
			c.IsNullable			= true;											
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.SecondaryItemID, 9, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.SecondaryItemID;
			c.CharacterMaxLength	= 50;	
			c.IsNullable			= true;											
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.ItemType, 10, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.ItemType;
			c.CharacterMaxLength	= 50;	
			c.IsNullable			= true;											
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.SignatureRequired, 11, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.SignatureRequired;
			c.CharacterMaxLength	= 1;	
			c.IsNullable			= true;											
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.PhotoRequired, 12, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.PhotoRequired;
			c.CharacterMaxLength	= 1;	
			c.IsNullable			= true;											
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.ItemAttributes, 13, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.ItemAttributes;
			// This length is used only for ItemAttributes and ItemLevelDataCapture, the two
			// columns that esDefault maps to ntext.
			c.CharacterMaxLength	= 536870911;	
			c.IsNullable			= true;											
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.ExpectedQuantity, 14, typeof(decimal),
										esSystemType.Decimal);
			c.PropertyName			= PropertyNames.ExpectedQuantity;
			// Precision 12 with scale 3 leaves nine digits before the point and three after, so
			// 123456789.125 fits and 1234567890 does not.
			c.NumericPrecision		= 12;
			c.NumericScale			= 3;
			c.IsNullable			= true;											
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.ItemLevelDataCapture, 15, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.ItemLevelDataCapture;
			c.CharacterMaxLength	= 536870911;	
			c.IsNullable			= true;											
			_columns.Add(c);		
			
			c = new esColumnMetadata(ColumnNames.SecondaryIdentifierType, 16, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.SecondaryIdentifierType;
			c.CharacterMaxLength	= 50;	
			c.IsNullable			= true;											
			_columns.Add(c);		
			
			// Deleted leaves IsNullable unset, as do the first four columns; every other column
			// sets it to true.
			c = new esColumnMetadata(ColumnNames.Deleted, 17, typeof(string),
										esSystemType.String);
			c.PropertyName			= PropertyNames.Deleted;
			c.CharacterMaxLength	= 1;												
			_columns.Add(c);		
				
		}		
		#endregion	
		
		/// <summary>
		/// Returns the static instance built during type initialization rather than a new object,
		/// so all callers share one column list.
		/// </summary>
		static public MItemDataMetadata Meta()
		{
			return meta;
		}	
		
		public Guid DataID
		{
			// Comes from the base class; nothing in this class assigns it.
			get { return base._dataID; }
		}
		
		public bool MultiProviderMode
		{
			// Fixed at false, so only the single provider map registered for this type applies.
			get	{ return false; }
		}
		
		public esColumnMetadataCollection Columns 
		{
			// Returns the collection the constructor filled, not a copy.
			get	{ return base._columns; }
		}
		
		/// <summary>
		/// Looks up the delegate stored under mapName; this type registers only "esDefault", and
		/// calling that delegate builds or returns the cached provider metadata.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		
		#region ColumnNames
		/// <summary>
		/// Database column names, used by the metadata constructor and by esMItemDataQuery when it
		/// builds query items.
		/// </summary>
		public class ColumnNames
		{ 
			public const string InternalItemID = "InternalItemID";
			public const string InternalTaskID = "InternalTaskID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string ActualItemID = "ActualItemID";
			public const string ItemID = "ItemID";
			public const string ItemIDMatchMode = "ItemIDMatchMode";
			public const string PrimaryIdentifierType = "PrimaryIdentifierType";
			public const string ItemCreationTime = "ItemCreationTime";
			public const string UserCreated = "UserCreated";
			public const string DisplayedItemID = "DisplayedItemID";
			public const string SecondaryItemID = "SecondaryItemID";
			public const string ItemType = "ItemType";
			public const string SignatureRequired = "SignatureRequired";
			public const string PhotoRequired = "PhotoRequired";
			public const string ItemAttributes = "ItemAttributes";
			public const string ExpectedQuantity = "ExpectedQuantity";
			public const string ItemLevelDataCapture = "ItemLevelDataCapture";
			public const string SecondaryIdentifierType = "SecondaryIdentifierType";
			public const string Deleted = "Deleted";
		}
		#endregion	
		
		#region PropertyNames
		/// <summary>
		/// Names assigned to each column's PropertyName; here every value equals its column name.
		/// </summary>
		public class PropertyNames
		{ 
			public const string InternalItemID = "InternalItemID";
			public const string InternalTaskID = "InternalTaskID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string ItemID = "ItemID";
			public const string ItemIDMatchMode = "ItemIDMatchMode";
			public const string PrimaryIdentifierType = "PrimaryIdentifierType";
			public const string ItemCreationTime = "ItemCreationTime";
			public const string UserCreated = "UserCreated";
			public const string DisplayedItemID = "DisplayedItemID";
			public const string SecondaryItemID = "SecondaryItemID";
			public const string ItemType = "ItemType";
			public const string SignatureRequired = "SignatureRequired";
			public const string PhotoRequired = "PhotoRequired";
			public const string ItemAttributes = "ItemAttributes";
			public const string ExpectedQuantity = "ExpectedQuantity";
			public const string ItemLevelDataCapture = "ItemLevelDataCapture";
			public const string SecondaryIdentifierType = "SecondaryIdentifierType";
			public const string Deleted = "Deleted";
		}
		#endregion	
		
		/// <summary>
		/// Declared before _esDefault in this file, so static initialization constructs it first.
		/// </summary>
		static private MItemDataMetadata meta = new MItemDataMetadata();
		static protected Dictionary<string, esMetadata.MapToMeta> mapDelegates;
		/// <summary>
		/// The int value is never read; the initializer exists to run RegisterDelegateesDefault
		/// once, when the type is first used.
		/// </summary>
		static private int _esDefault =  RegisterDelegateesDefault();
		
	}
}
