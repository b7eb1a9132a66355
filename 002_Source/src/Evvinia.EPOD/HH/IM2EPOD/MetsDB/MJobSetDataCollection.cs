using System;
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esMJobSetDataCollection : CollectionBase
	{				
		public esMJobSetDataCollection()
		{
		}

		protected override string GetCollectionName()
		{
			return "MJobSetDataCollection";
		}
		
		protected void InitQuery(esMJobSetDataQuery query)
		{
            query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
        }
        
        protected bool OnQueryLoaded(DataTable table)
        {
            this.PopulateCollection(table);

			if (this.RowCount <= 0)
			{
				return false;
			}
			else
			{
				return true;
			}	            
        }		
        
        protected override void HookupQuery(esDynamicQuery query)
        {
            this.InitQuery(query as esMJobSetDataQuery);
        }        

		#region Find Methods		
        #region 'Detach' and 'Attach' methods
        
        /// <summary>
        /// Detaches an entity from this collection.
        /// </summary>
	    /// <param name="entity">The entity you want to detach.</param>
        public virtual MJobSetData DetachEntity(MJobSetData entity)
        {
            return base.DetachEntity(entity) as MJobSetData;
        }
        
        /// <summary>
        /// Attaches an entity to this collection.
        /// </summary>
    	/// <param name="entity">The entity you want to attach.</param>
        public virtual MJobSetData AttachEntity(MJobSetData entity)
        {
            return base.AttachEntity(entity) as MJobSetData;
        }
        
        /// <summary>
        /// Combines two existing collection objects.
        /// </summary>
        /// <param name="collection">The collection whose values you want to add to this collection with.</param>
	    public virtual void Combine(MJobSetDataCollection collection)
	    {
		    base.Combine(collection);
	    }

        public MJobSetData this[int index]
        {
            get
            {
                return base[index] as MJobSetData;
            }
        }
        #endregion

		#region EntityTypeProperty Methods
        #region Get Entity Type
		public override Type GetEntityType()
		{
			return typeof(MJobSetData);
		}
		#endregion
		#endregion
		
		#endregion
	}
}
