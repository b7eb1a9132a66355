/*
 * Describes the C_Events table to EntitySpaces through one static instance: twenty columns with
 * ordinal, CLR and system type, and length, nullability or key flags, plus a provider map named
 * esDefault that pairs each property with a SQL type and names the source and destination table.
 * The static field initializer builds that instance, registers the esDefault map builder and runs
 * it once, so the provider map is cached before any caller arrives. Callers reach the instance
 * through Meta(), read Columns, and ask GetProviderMetadata for a map by name. ColumnNames and
 * PropertyNames supply the string keys for columns and for entity properties.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
    public class CEventsMetadata : esMetadata, IMetadata
    {

	#region Protected Constructor
	
	/// <summary>
	/// Only RegisterDelegateesDefault constructs this type in the code shown. The second argument
	/// to each esColumnMetadata is the ordinal, running 0 to 19 in the order columns are added to
	/// _columns.
	/// </summary>
	protected CEventsMetadata()
	{	

		_columns = new esColumnMetadataCollection();
		esColumnMetadata c;
			
		// ID is the only column flagged as primary key; its column name is "ID" while its property
		// name is "Id", the one place the two differ.
		c = new esColumnMetadata("ID", 0, typeof(System.Guid), esSystemType.Guid);
		c.PropertyName = "Id";
		c.IsInPrimaryKey = true;		
		_columns.Add(c);
				
		// SerialNo, like ID, EventType, EventTime and EventPointType, never sets IsNullable; the
		// other fifteen columns set it true.
		c = new esColumnMetadata("SerialNo", 1, typeof(System.String), esSystemType.String);
		c.PropertyName = "SerialNo";
		c.CharacterMaxLength = 50;		
		_columns.Add(c);
				
		c = new esColumnMetadata("EventType", 2, typeof(System.String), esSystemType.String);
		c.PropertyName = "EventType";
		c.CharacterMaxLength = 50;		
		_columns.Add(c);
				
		// Datetime columns carry NumericPrecision 23 and NumericScale 3 instead of a character
		// length; RecordedAt uses the same pair.
		c = new esColumnMetadata("EventTime", 3, typeof(System.DateTime), esSystemType.DateTime);
		c.PropertyName = "EventTime";
		c.NumericPrecision = 23;	
		c.NumericScale = 3;			
		_columns.Add(c);
				
		c = new esColumnMetadata("EventGPS", 4, typeof(System.Guid), esSystemType.Guid);
		c.PropertyName = "EventGPS";
		c.IsNullable = true;		
		_columns.Add(c);
				
		// A maximum length of 1 together with the nchar type map in esDefault limits this column
		// to a single character.
		c = new esColumnMetadata("EventPointType", 5, typeof(System.String), esSystemType.String);
		c.PropertyName = "EventPointType";
		c.CharacterMaxLength = 1;		
		_columns.Add(c);
				
		c = new esColumnMetadata("RelatedStartEvent", 6, typeof(System.Guid), esSystemType.Guid);
		c.PropertyName = "RelatedStartEvent";
		c.IsNullable = true;		
		_columns.Add(c);
				
		c = new esColumnMetadata("PrimaryUserID", 7, typeof(System.String), esSystemType.String);
		c.PropertyName = "PrimaryUserID";
		c.CharacterMaxLength = 101;	
		c.IsNullable = true;		
		_columns.Add(c);
				
		c = new esColumnMetadata("InternalJobSetID", 8, typeof(System.String), esSystemType.String);
		c.PropertyName = "InternalJobSetID";
		c.CharacterMaxLength = 50;	
		c.IsNullable = true;		
		_columns.Add(c);
				
		c = new esColumnMetadata("InternalJobID", 9, typeof(System.String), esSystemType.String);
		c.PropertyName = "InternalJobID";
		c.CharacterMaxLength = 50;	
		c.IsNullable = true;		
		_columns.Add(c);
				
		c = new esColumnMetadata("InternalTaskID", 10, typeof(System.String), esSystemType.String);
		c.PropertyName = "InternalTaskID";
		c.CharacterMaxLength = 50;	
		c.IsNullable = true;		
		_columns.Add(c);
				
		c = new esColumnMetadata("InternalItemID", 11, typeof(System.String), esSystemType.String);
		c.PropertyName = "InternalItemID";
		c.CharacterMaxLength = 50;	
		c.IsNullable = true;		
		_columns.Add(c);
				
		c = new esColumnMetadata("EventText", 12, typeof(System.String), esSystemType.String);
		c.PropertyName = "EventText";
		c.CharacterMaxLength = 200;	
		c.IsNullable = true;		
		_columns.Add(c);
				
		c = new esColumnMetadata("Additional1", 13, typeof(System.String), esSystemType.String);
		c.PropertyName = "Additional1";
		c.CharacterMaxLength = 50;	
		c.IsNullable = true;		
		_columns.Add(c);
				
		c = new esColumnMetadata("Additional2", 14, typeof(System.String), esSystemType.String);
		c.PropertyName = "Additional2";
		c.CharacterMaxLength = 50;	
		c.IsNullable = true;		
		_columns.Add(c);
				
		c = new esColumnMetadata("RecordedAt", 15, typeof(System.DateTime), esSystemType.DateTime);
		c.PropertyName = "RecordedAt";
		c.NumericPrecision = 23;	
		c.NumericScale = 3;	
		c.IsNullable = true;		
		_columns.Add(c);
				
		c = new esColumnMetadata("QuestionnaireID", 16, typeof(System.Guid), esSystemType.Guid);
		c.PropertyName = "QuestionnaireID";
		c.IsNullable = true;		
		_columns.Add(c);
				
		c = new esColumnMetadata("OperatingSiteID", 17, typeof(System.String), esSystemType.String);
		c.PropertyName = "OperatingSiteID";
		c.CharacterMaxLength = 50;	
		c.IsNullable = true;		
		_columns.Add(c);
				
		// Context and Attributes get the largest CharacterMaxLength in the table and map to ntext
		// in esDefault.
		c = new esColumnMetadata("Context", 18, typeof(System.String), esSystemType.String);
		c.PropertyName = "Context";
		c.CharacterMaxLength = 536870911;	
		c.IsNullable = true;		
		_columns.Add(c);
				
		c = new esColumnMetadata("Attributes", 19, typeof(System.String), esSystemType.String);
		c.PropertyName = "Attributes";
		c.CharacterMaxLength = 536870911;	
		c.IsNullable = true;		
		_columns.Add(c);				
	
	}	
	
	#endregion
	
	/// <summary>
	/// Returns the instance created during static initialization, so every caller shares one
	/// metadata object.
	/// </summary>
	static public CEventsMetadata Meta()
	{
		return meta;
	}	
	
	
	public Guid DataID
	{
		get { return base._dataID; }
	}
	
	/// <summary>
	/// Fixed at false: this metadata does not switch by provider.
	/// </summary>
	public bool MultiProviderMode
	{
		get { return false; }
	}

    public esColumnMetadataCollection Columns
	{
		get	{  return base._columns; }
	}
	
	#region WorkingWithEntityMetadataAnywhere

	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException for a name that was never registered; the
	/// null branch is reached only when a registered key holds a null delegate. The one name
	/// registered here is "esDefault".
	/// </summary>
	public esProviderSpecificMetadata GetProviderMetadata(string mapName)
	{
		MapToMeta mapMethod = mapDelegates[mapName];

		if (mapMethod != null)
			return mapMethod(mapName);
		else
			return null;
	}

    /// <summary>
    /// Runs once, from the static field initializer _esDefault; its int result exists only so it
    /// can serve as that initializer.
    /// </summary>
    private static int RegisterDelegateesDefault()
    {
        // Locks on the type object while creating the dictionary and the singleton, so both are
        // set before the delegate is added.
        lock (typeof(CEventsMetadata))
        {
            if (CEventsMetadata.mapDelegates == null)
            {
                CEventsMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
            }

            if (CEventsMetadata.meta == null)
            {
                CEventsMetadata.meta = new CEventsMetadata();
            }
	
            // The delegate is bound to the singleton meta, not to any later instance, so map
            // lookups always fill that object's _providerMetadataMaps.
            MapToMeta mapMethod = new MapToMeta(meta.esDefault);
            // Dictionary.Add throws on a duplicate key, so a second call to this method would fail
            // here.
            mapDelegates.Add("esDefault", mapMethod);
            // Calling the delegate immediately builds and caches the esDefault provider map during
            // type initialization.
            mapMethod("esDefault");
        }
        return 0;
    }	

	/// <summary>
	/// Builds the provider map on first call and returns the cached one afterwards. The check uses
	/// mapName, but the map is always stored and read under the fixed key "esDefault"; with that
	/// name, as registered, the two agree.
	/// </summary>
	private esProviderSpecificMetadata esDefault(string mapName)
	{
        if (!_providerMetadataMaps.ContainsKey(mapName))
        {
            esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


		// Each entry maps a property name to a SQL type and a CLR type name; the CLR types match
		// the ones given to the columns in the constructor.
		meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));
		meta.AddTypeMap("SerialNo", new esTypeMap("nvarchar", "System.String"));
		meta.AddTypeMap("EventType", new esTypeMap("nvarchar", "System.String"));
		meta.AddTypeMap("EventTime", new esTypeMap("datetime", "System.DateTime"));
		meta.AddTypeMap("EventGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
		meta.AddTypeMap("EventPointType", new esTypeMap("nchar", "System.String"));
		meta.AddTypeMap("RelatedStartEvent", new esTypeMap("uniqueidentifier", "System.Guid"));
		meta.AddTypeMap("PrimaryUserID", new esTypeMap("nvarchar", "System.String"));
		meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
		meta.AddTypeMap("InternalJobID", new esTypeMap("nvarchar", "System.String"));
		meta.AddTypeMap("InternalTaskID", new esTypeMap("nvarchar", "System.String"));
		meta.AddTypeMap("InternalItemID", new esTypeMap("nvarchar", "System.String"));
		meta.AddTypeMap("EventText", new esTypeMap("nvarchar", "System.String"));
		meta.AddTypeMap("Additional1", new esTypeMap("nvarchar", "System.String"));
		meta.AddTypeMap("Additional2", new esTypeMap("nvarchar", "System.String"));
		meta.AddTypeMap("RecordedAt", new esTypeMap("datetime", "System.DateTime"));
		meta.AddTypeMap("QuestionnaireID", new esTypeMap("uniqueidentifier", "System.Guid"));
		meta.AddTypeMap("OperatingSiteID", new esTypeMap("nvarchar", "System.String"));
		meta.AddTypeMap("Context", new esTypeMap("ntext", "System.String"));
		meta.AddTypeMap("Attributes", new esTypeMap("ntext", "System.String"));			


            // Reads and writes both target the C_Events table.
            meta.Source = "C_Events";
            meta.Destination = "C_Events";
            
            this._providerMetadataMaps["esDefault"] = meta;
        }

        return this._providerMetadataMaps["esDefault"];
    }

	#endregion
	
	/// <summary>
	/// Static initializers run in textual order, so this call runs before the declarations of meta
	/// and mapDelegates below. Those two have no initializers, which keeps the values this call
	/// assigns; giving either an "= null" initializer would wipe them right after.
	/// </summary>
	static private int _esDefault = CEventsMetadata.RegisterDelegateesDefault();
	static private CEventsMetadata meta;

	protected static Dictionary<string, MapToMeta> mapDelegates;
	
    /// <summary>
    /// Database column names, used as keys when building query items; they match PropertyNames
    /// except that Id is "ID" here.
    /// </summary>
    public class ColumnNames
	{ 
		 public const string Id = "ID";
		 public const string SerialNo = "SerialNo";
		 public const string EventType = "EventType";
		 public const string EventTime = "EventTime";
		 public const string EventGPS = "EventGPS";
		 public const string EventPointType = "EventPointType";
		 public const string RelatedStartEvent = "RelatedStartEvent";
		 public const string PrimaryUserID = "PrimaryUserID";
		 public const string InternalJobSetID = "InternalJobSetID";
		 public const string InternalJobID = "InternalJobID";
		 public const string InternalTaskID = "InternalTaskID";
		 public const string InternalItemID = "InternalItemID";
		 public const string EventText = "EventText";
		 public const string Additional1 = "Additional1";
		 public const string Additional2 = "Additional2";
		 public const string RecordedAt = "RecordedAt";
		 public const string QuestionnaireID = "QuestionnaireID";
		 public const string OperatingSiteID = "OperatingSiteID";
		 public const string Context = "Context";
		 public const string Attributes = "Attributes";
	}
	
	/// <summary>
	/// Entity property names, matching the PropertyName set on each column in the constructor.
	/// </summary>
	public class PropertyNames
	{ 
		 public const string Id = "Id";
		 public const string SerialNo = "SerialNo";
		 public const string EventType = "EventType";
		 public const string EventTime = "EventTime";
		 public const string EventGPS = "EventGPS";
		 public const string EventPointType = "EventPointType";
		 public const string RelatedStartEvent = "RelatedStartEvent";
		 public const string PrimaryUserID = "PrimaryUserID";
		 public const string InternalJobSetID = "InternalJobSetID";
		 public const string InternalJobID = "InternalJobID";
		 public const string InternalTaskID = "InternalTaskID";
		 public const string InternalItemID = "InternalItemID";
		 public const string EventText = "EventText";
		 public const string Additional1 = "Additional1";
		 public const string Additional2 = "Additional2";
		 public const string RecordedAt = "RecordedAt";
		 public const string QuestionnaireID = "QuestionnaireID";
		 public const string OperatingSiteID = "OperatingSiteID";
		 public const string Context = "Context";
		 public const string Attributes = "Attributes";
	}
	
    }



}
