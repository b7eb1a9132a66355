/*
 * Data access types for the C_Questionnaire table: a typed collection, its query class and the
 * column metadata. Type initialization of CQuestionnaireMetadata builds the singleton metadata,
 * then registers and runs the esDefault map that the collection reaches through Meta(). The
 * collection caches one query, hands it to InitQuery and turns loaded rows into CQuestionnaire
 * entities. The query class adds only its name and an optional join alias.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CQuestionnaireCollection : esCQuestionnaireCollection, IEnumerable<CQuestionnaire>
	{
		public CQuestionnaireCollection()
		{
		}
		
		/// <summary>
		/// Copies the entity references into a new list; the list is a snapshot and does not follow
		/// later changes to the collection.
		/// </summary>
		static public implicit operator List<CQuestionnaire>(CQuestionnaireCollection coll)
		{
			List<CQuestionnaire> list = new List<CQuestionnaire>();
			
			foreach (CQuestionnaire emp in coll)
				list.Add(emp);
			
			return list;
		}
		
		protected override IMetadata Meta
		{
			get { return CQuestionnaireMetadata.Meta(); }
		}
		
		#region ForwardEnumerator Support
		
		IEnumerator<CQuestionnaire> IEnumerable<CQuestionnaire>.GetEnumerator()
		{
			IEnumerable items = this;
			// Each item is cast with as, so one that is not a CQuestionnaire is yielded as null.
			foreach (object obj in items)
				yield return obj as CQuestionnaire;
		}
		
		#endregion

        #region Dynamic Query Support

        private CQuestionnaireQuery query;

        protected override esDynamicQuery GetDynamicQuery()
        {
            // Returns the same cached query as Query, creating it and hooking it up only on first
            // use.
            if (null == this.query)
            {
                this.query = new CQuestionnaireQuery();
                this.InitQuery(query);
            }
            return this.query;
        }
        #endregion

        #region Query Logic
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new CQuestionnaire(row);
		}				
		
		protected override esEntity CreateEntity()
		{
			return new CQuestionnaire();
		}				
		
		public CQuestionnaireQuery Query
		{
			get
			{
				if (null == this.query)
				{
					this.query = new CQuestionnaireQuery();
					this.InitQuery(this.query);
				}
				return this.query;
			}
		}
		
		public void QueryReset()
		{
			// The next Query or GetDynamicQuery access then builds a fresh query, dropping the
			// conditions set on the old one.
			this.query = null;
		}
		
		public bool Load(CQuestionnaireQuery query)
		{
			// The given query replaces the cached one and is hooked up before Load runs it; Query
			// then returns that same object.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		public CQuestionnaire AddNew()
		{
			CQuestionnaire entity = base.AddNewEntity() as CQuestionnaire;
			return entity;
		}

        /// <summary>
        /// The key is the single Guid ID column, the only column marked IsInPrimaryKey.
        /// </summary>
        public CQuestionnaire FindByPrimaryKey(System.Guid id)
        {
            return base.FindByPrimaryKey(id) as CQuestionnaire;
        }
		
		#endregion
	}	
	
	
	
	public class CQuestionnaireQuery : esCQuestionnaireQuery
	{
		public CQuestionnaireQuery()
		{
			
		}
		
		public CQuestionnaireQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}	
		
		protected override string GetQueryName()
		{
			return "CQuestionnaireQuery";
		}		
	}
	
	
	public class CQuestionnaireMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// The one shared instance, created inside RegisterDelegateesDefault and returned by
		/// Meta().
		/// </summary>
		static CQuestionnaireMetadata meta;

		/// <summary>
		/// Runs once during type initialization through the _esDefault initializer. Under a lock on
		/// the type, it creates the delegate dictionary and the singleton, registers esDefault and
		/// calls it at once. The provider map is therefore built before first use.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			lock (typeof(CQuestionnaireMetadata))
			{
				if (CQuestionnaireMetadata.mapDelegates == null)
				{
					CQuestionnaireMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if (CQuestionnaireMetadata.meta == null)
				{
					CQuestionnaireMetadata.meta = new CQuestionnaireMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				// Add throws on a duplicate key, so this registration must run only once, which
				// the static initializer ensures.
				mapDelegates.Add("esDefault", mapDelegate);
				mapDelegate("esDefault");
			}
			return 0;
		}		

		/// <summary>
		/// Builds the provider map on the first call and caches it in _providerMetadataMaps; later
		/// calls return the cached map. Type maps are keyed by property name, as the Id entry shows
		/// against the ID column.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata _meta = new esProviderSpecificMetadata();
				_meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));
				_meta.AddTypeMap("QuestionnaireID", new esTypeMap("nvarchar", "System.String"));
				_meta.AddTypeMap("QuestionnaireVersion", new esTypeMap("nvarchar", "System.String"));
				_meta.AddTypeMap("CapturedDeviceTime", new esTypeMap("datetime", "System.DateTime"));
				_meta.AddTypeMap("CapturedAnswers", new esTypeMap("ntext", "System.String"));
				_meta.AddTypeMap("PrimaryUser", new esTypeMap("nvarchar", "System.String"));
				_meta.AddTypeMap("OperatingSiteID", new esTypeMap("nvarchar", "System.String"));
				_meta.AddTypeMap("Context", new esTypeMap("ntext", "System.String"));			
				
				
				
				_meta.Source = "C_Questionnaire";
				_meta.Destination = "C_Questionnaire";
				
				_providerMetadataMaps["esDefault"] = _meta;
			}
			return _providerMetadataMaps["esDefault"];
		}

		/// <summary>
		/// Static initializers run in text order, so this runs before any Meta() call. mapDelegates
		/// has no initializer of its own, so the dictionary set here is not overwritten afterwards.
		/// </summary>
		private static int _esDefault = RegisterDelegateesDefault();
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		protected CQuestionnaireMetadata()
		{
			
			// Columns are added with ordinals 0 to 7 in table order. ID alone is in the primary
			// key, and only PrimaryUser, OperatingSiteID and Context set IsNullable.
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// The column is named ID while its property is Id, which is why ColumnNames and
			// PropertyNames differ for this entry.
			c = new esColumnMetadata("ID", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CQuestionnaireMetadata.PropertyNames.Id;
			c.IsInPrimaryKey = true;
			_columns.Add(c);

			c = new esColumnMetadata("QuestionnaireID", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = CQuestionnaireMetadata.PropertyNames.QuestionnaireID;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("QuestionnaireVersion", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = CQuestionnaireMetadata.PropertyNames.QuestionnaireVersion;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("CapturedDeviceTime", 3, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CQuestionnaireMetadata.PropertyNames.CapturedDeviceTime;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			_columns.Add(c);

			c = new esColumnMetadata("CapturedAnswers", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = CQuestionnaireMetadata.PropertyNames.CapturedAnswers;
			c.CharacterMaxLength = 536870911;
			_columns.Add(c);

			c = new esColumnMetadata("PrimaryUser", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = CQuestionnaireMetadata.PropertyNames.PrimaryUser;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("OperatingSiteID", 6, typeof(System.String), esSystemType.String);
			c.PropertyName = CQuestionnaireMetadata.PropertyNames.OperatingSiteID;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("Context", 7, typeof(System.String), esSystemType.String);
			c.PropertyName = CQuestionnaireMetadata.PropertyNames.Context;
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);
			
		}
		
		/// <summary>
		/// Returns the singleton built during type initialization; calling it triggers that
		/// initialization if it has not run yet.
		/// </summary>
		public static CQuestionnaireMetadata Meta()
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
			public const string Id = "ID";
			public const string QuestionnaireID = "QuestionnaireID";
			public const string QuestionnaireVersion = "QuestionnaireVersion";
			public const string CapturedDeviceTime = "CapturedDeviceTime";
			public const string CapturedAnswers = "CapturedAnswers";
			public const string PrimaryUser = "PrimaryUser";
			public const string OperatingSiteID = "OperatingSiteID";
			public const string Context = "Context";
		}
	#endregion		
	
	#region PropertyNames
		public class PropertyNames
		{ 
			public const string Id = "Id";
			public const string QuestionnaireID = "QuestionnaireID";
			public const string QuestionnaireVersion = "QuestionnaireVersion";
			public const string CapturedDeviceTime = "CapturedDeviceTime";
			public const string CapturedAnswers = "CapturedAnswers";
			public const string PrimaryUser = "PrimaryUser";
			public const string OperatingSiteID = "OperatingSiteID";
			public const string Context = "Context";
		}
	#endregion
	
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// Only esDefault is registered, so any other name makes the dictionary indexer throw
			// KeyNotFoundException.
			MapToMeta mapDelegate = mapDelegates[mapName];
			
			if (null != mapDelegate)
				return mapDelegate(mapName);
			else
				return null;
		}	
	}
}
