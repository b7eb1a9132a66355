using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class VJobDataRingFence : esVJobDataRingFence
	{
		private VJobDataRingFenceQuery query;
        #region Hierarchical Methods

        /// <summary>
        /// Returns the property descriptors for the hierarchical properties.
        /// </summary>
        /// <returns>List<esPropertyDescriptor></returns>
        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
            return props;
        }
        /// <summary>
        /// Copies in hierarchical properties an SqlTransaction has been given before saving.
        /// </summary>
        protected override void ApplyPreSaveKeys()
        {
        }

        /// <summary>
        /// Pushes any hierarchical properties with changed keys after the parent has been saved.
        /// </summary>
        protected override void ApplyPostSaveKeys()
        {
        }
        /// <summary>
        /// Pushes any hierarchical properties with changed keys after the parent has been saved.
        /// </summary>
        protected override void ApplyPostOneSaveKeys()
        {
        }

        #endregion 
        /// <summary>
        /// Initializes a new instance of the VJobDataRingFence class.
        /// </summary>
		public VJobDataRingFence()
		{
		}

        /// <summary>
        /// Initializes a new instance of the VJobDataRingFence class.
        /// </summary>
		public VJobDataRingFence(DataRow row) : base(row)
		{	
		}

		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
            get { return VJobDataRingFenceMetadata.Meta(); }
		}

        protected override esVJobDataRingFenceQuery GetDynamicQuery()
        {
            if (this.query == null)
            {
                this.query = new VJobDataRingFenceQuery();
                this.InitQuery(query);
            }

            return this.query;
        }

        /// <summary>
        /// Gets the VJobDataRingFenceQuery object for performing custom queries.
        /// </summary>
        public VJobDataRingFenceQuery Query
        {
            get
            {
                if (this.query == null)
                {
                    this.query = new VJobDataRingFenceQuery();
                    this.InitQuery(query);
                }

                return this.query;
            }
        }
        
        /// <summary>
        /// Releases the query object.
        /// </summary>
        /// <remarks>Call releases the query object, after operating with <see cref="VJobDataRingFenceQuery"/> object. If the query object was not released query object can not be reused for other queries.
        /// This method can be usefull when query eventHandlers is used.</remarks>
        public void QueryReset()
        {
            this.query = null;
        }



        /// <summary>
        /// Loads the entity using a query object.
        /// </summary>
        /// <param name="query">The query object to load with.</param>
        /// <returns>True if success otherwise False.</returns>
        public bool Load(VJobDataRingFenceQuery query)
        {
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }	
	}
}
