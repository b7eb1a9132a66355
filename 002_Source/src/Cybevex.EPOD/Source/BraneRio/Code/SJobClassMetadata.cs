/*
 * Describes the S_JobClass table to EntitySpaces. One shared instance, built by the static
 * initializer of _esDefault, lists five string columns with JobClassID as the primary key. A
 * provider map named "esDefault" records each column's database type and the table used as source
 * and destination. Meta() returns that instance, and GetProviderMetadata reaches the map through a
 * delegate registered under the map's name. Entities, collections and queries for S_JobClass all
 * read their column names and metadata from here.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	public class SJobClassMetadata : esMetadata, IMetadata
	{
		#region ColumnNames
		
		/// <summary>
		/// Column names match the property names one to one, so each string appears in both nested
		/// classes.
		/// </summary>
		public class ColumnNames
		{
			public const string JobClassID = "JobClassID";
			public const string TaskPrerequisiteRules = "TaskPrerequisiteRules";
			public const string TaskFailureRules = "TaskFailureRules";
			public const string ClassAttributes = "ClassAttributes";
			public const string JobArrivedRules = "JobArrivedRules";
		}
		
		#endregion
		
		#region PropertyNames

		public class PropertyNames
		{
			public const string JobClassID = "JobClassID";
			public const string TaskPrerequisiteRules = "TaskPrerequisiteRules";
			public const string TaskFailureRules = "TaskFailureRules";
			public const string ClassAttributes = "ClassAttributes";
			public const string JobArrivedRules = "JobArrivedRules";
		}
		
		#endregion
		
		#region Singleton
		
		public static SJobClassMetadata Meta()
		{
			return meta;
		}
		
		#endregion
		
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
		
		#region ProviderMetadataMaps

		/// <summary>
		/// Only "esDefault" is registered; an unregistered name makes the dictionary indexer throw
		/// before the null check is reached.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}
		
		#endregion
		
		/// <summary>
		/// Serializes setup with a lock on the type, creates the dictionary and the instance when
		/// they are missing, then registers esDefault and calls it once so the map is built before
		/// first use. It is called once; a second call would make Add throw on the duplicate key.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(SJobClassMetadata))
			{
				if(SJobClassMetadata.mapDelegates == null)
				{
					SJobClassMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (SJobClassMetadata.meta == null)
				{
					SJobClassMetadata.meta = new SJobClassMetadata();
				}

				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapDelegate);
				mapDelegate("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the map on the first call and returns the cached copy afterwards; the result is
		/// stored under "esDefault" regardless of the name passed.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				meta.AddTypeMap("JobClassID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("TaskPrerequisiteRules", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("TaskFailureRules", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("ClassAttributes", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("JobArrivedRules", new esTypeMap("ntext", "System.String"));
				
				meta.Source = "S_JobClass";
				meta.Destination = "S_JobClass";
				
				this._providerMetadataMaps["esDefault"] = meta;
			}
			
			return this._providerMetadataMaps["esDefault"];
		}

		/// <summary>
		/// Static fields initialize in textual order; mapDelegates and meta have no initializers,
		/// so the values set by this call remain.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		
		#region MapDelegates

		protected static Dictionary<string, MapToMeta> mapDelegates;		
		
		#endregion
		
		#region Internal MetaData Class

		static private SJobClassMetadata meta;

		#endregion

		/// <summary>
		/// Ordinals 0 to 4 follow the column order. The four ntext columns get the 536870911
		/// length, and of those only ClassAttributes and JobArrivedRules are marked nullable.
		/// </summary>
		protected SJobClassMetadata()
		{

			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// ================================================
			//  JobClassID
			c = new esColumnMetadata("JobClassID", 0, typeof(System.String), esSystemType.String);
			c.PropertyName = "JobClassID";
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
		
			// ================================================
			//  TaskPrerequisiteRules
			c = new esColumnMetadata("TaskPrerequisiteRules", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "TaskPrerequisiteRules";
			c.CharacterMaxLength = 536870911;
			_columns.Add(c);
		
			// ================================================
			//  TaskFailureRules
			c = new esColumnMetadata("TaskFailureRules", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "TaskFailureRules";
			c.CharacterMaxLength = 536870911;
			_columns.Add(c);
		
			// ================================================
			//  ClassAttributes
			c = new esColumnMetadata("ClassAttributes", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "ClassAttributes";
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);
		
			// ================================================
			//  JobArrivedRules
			c = new esColumnMetadata("JobArrivedRules", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "JobArrivedRules";
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);
		
		}
	}
}
