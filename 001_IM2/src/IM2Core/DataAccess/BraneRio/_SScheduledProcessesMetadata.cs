/*
 * Describes the S_ScheduledProcesses table to EntitySpaces: its seven columns with their order,
 * types, lengths, key and nullability, plus a provider map giving the SQL types and the table
 * name. A single instance is created by the static initializer of _esDefault. That initializer
 * also registers the esDefault map delegate and runs it once, so the map exists before first use.
 * Meta() hands out that instance, and GetProviderMetadata looks up a delegate by map name and
 * returns the map it builds.
 */
namespace BraneRio
{
	using System;
	using System.Collections.Generic;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;

	public class SScheduledProcessesMetadata: esMetadata, IMetadata
	{
		private static SScheduledProcessesMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;

		#region Constructor
		protected SScheduledProcessesMetadata()
		{
			// Column ordinals run 0 to 6 in insertion order; ScheduleName is the only primary key
			// column, and only ProcessAttributes and LastRun allow null.
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			c = new esColumnMetadata("ScheduleName", 0, typeof(System.String), esSystemType.String);
			c.PropertyName = "ScheduleName";
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("ScheduleProcess", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "ScheduleProcess";
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("ScheduleType", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "ScheduleType";
			c.CharacterMaxLength = 10;
			_columns.Add(c);

			c = new esColumnMetadata("ScheduleOrdinal", 3, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ScheduleOrdinal";
			c.NumericPrecision = 10;
			_columns.Add(c);

			c = new esColumnMetadata("ScheduleHour", 4, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ScheduleHour";
			c.NumericPrecision = 10;
			_columns.Add(c);

			c = new esColumnMetadata("ProcessAttributes", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "ProcessAttributes";
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("LastRun", 6, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "LastRun";
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);
		}
		#endregion
		
		static public SScheduledProcessesMetadata Meta()
		{
			// Returns the instance built when the static initializers ran; reading a static field
			// makes them run first.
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
			public const string ScheduleName = "ScheduleName";
			public const string ScheduleProcess = "ScheduleProcess";
			public const string ScheduleType = "ScheduleType";
			public const string ScheduleOrdinal = "ScheduleOrdinal";
			public const string ScheduleHour = "ScheduleHour";
			public const string ProcessAttributes = "ProcessAttributes";
			public const string LastRun = "LastRun";
		}
		#endregion	
		
		#region PropertyNames
		public class PropertyNames
		{ 
			public const string ScheduleName = "ScheduleName";
			public const string ScheduleProcess = "ScheduleProcess";
			public const string ScheduleType = "ScheduleType";
			public const string ScheduleOrdinal = "ScheduleOrdinal";
			public const string ScheduleHour = "ScheduleHour";
			public const string ProcessAttributes = "ProcessAttributes";
			public const string LastRun = "LastRun";
		}
		#endregion		

		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException for a name that was never registered,
		/// so only registered names such as esDefault reach the delegate.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region MAP esDefault

		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(SScheduledProcessesMetadata))
			{
                if(SScheduledProcessesMetadata.mapDelegates == null)
                {
                    SScheduledProcessesMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
				if (SScheduledProcessesMetadata.meta == null)
				{
					SScheduledProcessesMetadata.meta = new SScheduledProcessesMetadata();
				}

				// Invoking the delegate right away builds and stores the esDefault map while the
				// lock is still held.
				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapDelegate);
				mapDelegate("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the map on the first call and keeps it in _providerMetadataMaps, so later calls
		/// return the same object. Source and Destination both point reads and writes at the
		/// S_ScheduledProcesses table.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				meta.AddTypeMap("ScheduleName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ScheduleProcess", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ScheduleType", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ScheduleOrdinal", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ScheduleHour", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ProcessAttributes", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("LastRun", new esTypeMap("datetime", "System.DateTime"));			
				
				
				
				meta.Source = "S_ScheduledProcesses";
				meta.Destination = "S_ScheduledProcesses";
				
				this._providerMetadataMaps["esDefault"] = meta;
			}

			return this._providerMetadataMaps["esDefault"];
		}

		#endregion
		
		/// <summary>
		/// Runs the registration as part of static initialization; the returned 0 only gives the
		/// initializer a value.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
	}
}
