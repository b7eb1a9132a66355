/*
 * Adds a check for whether a job row holds driver-entered data, and keeps one lazily built query
 * object. That object backs both the public Query property and the base class's primary-key load.
 * Query, GetDynamicQuery and Load(query) all read or replace the same field. A query passed to
 * Load is therefore the one later calls see, until QueryReset clears it.
 */
using System.Data;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

    
namespace BraneRio
{
	public class CJobData : esCJobData
	{
        #region Properties
		/// <summary>
		/// True when any of status, driver ETA, photo group or questionnaire is set. A row with
		/// only a signature group or arrival time returns false.
		/// </summary>
		public bool WorthRemembering { get
			{
				return JobStatus != null ||
					JobDriverETA != null ||
					PhotoImageGroupID != null ||
					QuestionnaireID != null;
			}
		}
        #endregion

        #region Class Property Declarations
		
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
			
			return props;
		}
		
		protected override void ApplyPreSaveKeys()
		{
		}
		
		protected override void ApplyPostSaveKeys()
		{
		}
		
		protected override void ApplyPostOneSaveKeys()
		{
		}
		#endregion
		
		#region Constructor logic
		public CJobData()
		: base()		
		{
		}

		public CJobData(DataRow row)
			: base(row)		
		{
			
		}
		#endregion
		
		#region Crystal Helper Functions
		protected override IMetadata Meta
		{
			get
			{
				return CJobDataMetadata.Meta();
			}
		}
		#endregion

		#region Dynamic Query Logic
		private CJobDataQuery query;

		protected override esCJobDataQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CJobDataQuery();
				this.InitQuery(this.query);
			}
			
			return this.query;
		}
		
		public CJobDataQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CJobDataQuery();
					this.InitQuery(this.query);
				}
				
				return this.query;
			}
		}
		
		public void QueryReset()
		{
			this.query = null;
		}		
		
		public bool Load(CJobDataQuery query)
		{
			// The caller's query replaces the cached one and is wired to this entity before it
			// runs, so Query below returns it instead of building a new one.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
	}
}
