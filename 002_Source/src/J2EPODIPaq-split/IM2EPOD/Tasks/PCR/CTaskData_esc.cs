using System.Data;
using System.Collections.Generic;
using System.Data.Common;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public partial class CTaskData : esCTaskData
	{

		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
			
			return props;
		}

		/// <summary>
        /// Called during a Save() just before Inserting, this is the
        /// last step before the SQL is executed.
        /// </summary>
        protected override void ApplyPreSaveKeys()
        {
        }

		/// <summary>
		/// Called during a Save(), this is just after (and inside) the Transaction.
		/// Place code here if you want it done in the Transaction
		/// </summary>
		protected override void ApplyPostSaveKeys()
		{
		}

        /// <summary>
        /// Called during a Save(), this is just after (and inside) the Transaction
        /// when the save was on a record just being inserted. Place code here if you
        /// want it done in the Transaction
        /// </summary>
        protected override void ApplyPostOneSaveKeys()
        {
        }

		#region Convenience Constructors

		public CTaskData()
		{
		}

		public CTaskData(DataRow row) : base(row)
		{
		}
		#endregion

		// This object's meta data
		override protected IMetadata Meta
		{
			get
			{
				return CTaskDataMetadata.Meta();
			}
		}


		#region Query Logic
		protected override esCTaskDataQuery GetDynamicQuery()
		{
            if (this.query == null)
            {
                this.query = new CTaskDataQuery();
                this.InitQuery(query);
            }
            return query;
		}

        private CTaskDataQuery query;

        public CTaskDataQuery Query
        {
            get
            {
                if (query == null)
                {
                    query = new CTaskDataQuery();
                    InitQuery(query);
                }

                return query;
            }
        }

        /// <summary>
        /// Use this before calling a Load() method if you are using the same instance
        /// of the business object as you did in a prior load and you are using a
        /// different query (Extra WHERE clauses count too) and you are in Save New Mode.
        /// If you are Editing a record then DON'T USE if for obvious reasons.
        /// </summary>    
        public void QueryReset()
        {
            this.query = null;
        }

        public bool Load(CTaskDataQuery query)
        {
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }

        #endregion
    }
}
