/*
 * Defines an abstract EntitySpaces collection of MMessages entities. HookupQuery passes a query to
 * InitQuery, which connects it to this collection's connection and to OnQueryLoaded; that callback
 * fills the collection from the result table. The other members narrow base-class calls to the
 * MMessages type.
 */
using System;
using System.Collections;
using System.Data;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	abstract public class esMMessagesCollection : CollectionBase
	{
		public esMMessagesCollection()
		{
	
		}

		protected override string GetCollectionName()
		{
			return "MMessagesCollection";
		}

        #region Query Logic
        protected void InitQuery(esMMessagesQuery query)
        {
            query.OnLoadDelegate = this.OnQueryLoaded;
            query.es2.Connection = ((IEntityCollection)this).Connection;
        }

        /// <summary>
        /// Returns true only when the loaded table produced at least one row. An empty result
        /// returns false rather than raising an error.
        /// </summary>
        protected bool OnQueryLoaded(DataTable table)
        {
            this.PopulateCollection(table);

            if (this.RowCount > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The as cast gives null for any other query type, and InitQuery then throws on it, so
        /// only esMMessagesQuery instances can be hooked up.
        /// </summary>
        protected override void HookupQuery(esDynamicQuery query)
        {
            this.InitQuery(query as esMMessagesQuery);
        }
        #endregion
		
		#region Convenience Methods
		public virtual MMessages DetachEntity(MMessages entity)
		{
			return base.DetachEntity(entity) as MMessages;
		}
		
		public virtual MMessages AttachEntity(MMessages entity)
		{
			return base.AttachEntity(entity) as MMessages;
		}
	
		public virtual void Combine(MMessagesCollection collection)
		{
			base.Combine(collection);
		}
		
		/// <summary>
		/// Read-only. An item that is not an MMessages comes back as null.
		/// </summary>
		new public MMessages this[int index]
		{
			get
			{
				return base[index] as MMessages;
			}
		}

		public override Type GetEntityType()
		{
			return typeof(MMessages);
		}
		#endregion
	}
}
