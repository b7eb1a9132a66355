/*
 * Concrete single-row SCategories entity. It supplies the metadata singleton and keeps one lazily
 * built SCategoriesQuery. Both GetDynamicQuery, which the primary-key load in esSCategories uses,
 * and the public Query property return that query. Load installs a caller's query and loads
 * through it, while QueryReset clears the cache so the next access builds a new one. The save-key
 * hooks are empty and no hierarchical properties are exposed.
 */
using System.Data;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;

namespace BraneRio
{
    public class SCategories : esSCategories
    {
        private SCategoriesQuery query;

	    override protected List<esPropertyDescriptor> GetHierarchicalProperties()
	    {
	    	List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
	    	return props;
    	}
    	
		override protected void ApplyPreSaveKeys()
        {
        }

        override protected void ApplyPostSaveKeys()        
		{
		}
        				
		override protected void ApplyPostOneSaveKeys()
	    {
	    }

		public SCategories()
		{
		}

		public SCategories(DataRow row) : base(row)
		{
		}

		#region Protected & Private

        override protected IMetadata Meta
        {
            get { return SCategoriesMetadata.Meta(); }
		}

        override protected esSCategoriesQuery GetDynamicQuery()
		{
			if (null == query)
			{
				query = new SCategoriesQuery();
				this.InitQuery(query);
			}
			return query;
		}
		#endregion
				
		#region  Dynamic Query Methods
		
        public SCategoriesQuery Query
		{
			get
			{
				if (null == query)
				{
					query = new SCategoriesQuery();
					this.InitQuery(query);
				}
		
				return query;
			}
		}
		
		public void QueryReset()
		{
			query = null;
        }

        /// <summary>
        /// The passed query replaces the cached one, so Query returns it afterwards.
        /// </summary>
        public bool Load(SCategoriesQuery query)
        {
		    this.query = query;
		    this.InitQuery(this.query);
            return this.Query.Load();
        }
		#endregion
    }
}
