/*
 * Entity class for one row of the L_ApplicationContext table, built on esLApplicationContext.
 * GetDynamicQuery and Query both create the same query field on first use and hook it to this
 * entity through InitQuery. Primary-key loads and queries built by the caller therefore share one
 * query until QueryReset clears it.
 */
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using BraneRio;

namespace BraneRio
{
	public class LApplicationContext : esLApplicationContext
	{

        #region GetHierarchicalProperties
     
        /// <summary>
        /// Returns a new, empty list, so the entity exposes no hierarchical child properties.
        /// </summary>
        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
        	List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
        	
            return props;
        }

        #endregion


        protected override void ApplyPreSaveKeys()
        {
        }
        
        protected override void ApplyPostSaveKeys()
        {
        }

        protected override void ApplyPostOneSaveKeys()
        {
        }

        

		#region Constructors
		public LApplicationContext()
		{
			
		}
		
		/// <summary>
		/// Wraps an existing DataRow, as the collection does for each row it loads.
		/// </summary>
		public LApplicationContext(DataRow row)
			: base(row)
		{
			
		}
		#endregion

		#region Query Logic		
		protected override IMetadata Meta
		{
			get
			{
				return LApplicationContextMetadata.Meta();
			}
		}
		
		protected override esLApplicationContextQuery GetDynamicQuery()
		{
			if (null == this.query)
			{
				this.query = new LApplicationContextQuery();
				this.InitQuery(query);
			}

			return this.query;
		}
		
		public LApplicationContextQuery Query
		{
			get
			{
				if (null == this.query)
				{
					this.query = new LApplicationContextQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}
		
		public void QueryReset()
		{
			// Dropping the cached query makes the next Query or GetDynamicQuery access build and
			// hook up a fresh one.
			this.query = null;
		}
		
		public bool Load(LApplicationContextQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		private LApplicationContextQuery query;
		#endregion		
	}	
}
