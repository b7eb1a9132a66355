using System.Data;
using System.Collections.Generic;
using System.Data.Common;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public partial class LMessages : esLMessages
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

		public LMessages()
		{
		}
		
		public LMessages(DataRow row) : base(row)
		{
		}
		#endregion
	
		/// <summary>
		/// This object's meta data
		/// </summary>
		override protected IMetadata Meta
		{
			get
			{
				return LMessagesMetadata.Meta();
			}
		}


		#region DynamicQuery
	
        protected override esLMessagesQuery GetDynamicQuery()
		{
            if (this.query == null)
            {
                this.query = new LMessagesQuery();
                this.InitQuery(query);
            }
            return query;
		}

        private LMessagesQuery query;

        /// <summary>
        /// Returns the LMessagesQuery which was last used to load
        /// this collection or, if none specified, a default is created.
        /// If you modify the Query DO SO BEFORE calling any IO
        /// methods. You cannot change the Query after an IO method
        /// is called. Note that this property is read-only.
        /// </summary>
        public LMessagesQuery Query
        {
            // This is a read only property and is never NULL
            get
            {
                if (query == null)
                {
                    query = new LMessagesQuery();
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

        public bool Load(LMessagesQuery query)
        {
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }

        #endregion
    }
}
