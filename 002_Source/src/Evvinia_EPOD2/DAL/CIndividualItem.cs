/*
 * Concrete individual-item entity. It adds a parsed XML view of the attributes column and supplies
 * the query that the base class's dynamic loading and InitQuery wiring rely on. One
 * CIndividualItemQuery is cached per instance, and GetDynamicQuery, Query and Load all act on that
 * same object until QueryReset drops it. The save-key hooks do nothing, and no hierarchical
 * properties are exposed.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Collections.Generic;
using System.Xml;

namespace BraneRio
{
    public class CIndividualItem : esCIndividualItem
    {              
        private XmlDocument individualItemAttributesXmlInternal;        
        private CIndividualItemQuery query;

        public XmlDocument IndividualItemAttributesXml
        {
            get
            {
                // Parsed once on first access and cached. Later changes to
                // IndividualItemAttributes are not reflected, and this code does not write edits
                // to the document back. A null or empty column yields an empty document.
                if (individualItemAttributesXmlInternal == null)
                {                
                    individualItemAttributesXmlInternal = new XmlDocument();
                    if (!string.IsNullOrEmpty(this.IndividualItemAttributes))
                    {
                        // Malformed XML makes LoadXml throw. The field is already set by then, so
                        // later accesses return that document without parsing again.
                        individualItemAttributesXmlInternal.LoadXml(this.IndividualItemAttributes);
                    }
                }

                return individualItemAttributesXmlInternal;
            }
        }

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

        public CIndividualItem(){}
        public CIndividualItem(DataRow row) : base(row){}
        
        #region Convenience Query    
        
        protected override esCIndividualItemQuery GetDynamicQuery()
        {
            if (this.query == null)
            {
                this.query = new CIndividualItemQuery();
                this.InitQuery(this.query);

            }
            return this.query;
        }
        
        protected override IMetadata Meta
		{
			get
			{
				return CIndividualItemMetadata.Meta();
			}
		}
        
        public CIndividualItemQuery Query
        {
            get
            {
                if (this.query == null)
                {
                    this.query = new CIndividualItemQuery();
                    this.InitQuery(this.query);

                }
                return this.query;
            }
        }

        /// <summary>
        /// Drops the cached query, so the next access to Query or GetDynamicQuery builds and wires
        /// a fresh one.
        /// </summary>
        public void QueryReset()
        {
            this.query = null;
        }

        /// <summary>
        /// Replaces the cached query with the caller's, wires it to this entity, then loads it;
        /// Query returns that same object.
        /// </summary>
        public bool Load(CIndividualItemQuery query)
        {
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }

        #endregion       
        
    }
}
