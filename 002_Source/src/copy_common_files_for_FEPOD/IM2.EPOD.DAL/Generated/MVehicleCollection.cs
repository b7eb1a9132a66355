/*
 * Base collection for vehicle entities. Queries attached through HookupQuery or InitQuery deliver
 * their result table to OnQueryLoaded, which fills the collection and reports whether any rows
 * came back. The typed wrappers cast base results to MVehicle, and GetEntityType tells the base
 * class which entity type to create.
 */
using System;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	#region Entity Event Args
	#endregion

	/// <summary>
	/// Encapsulates a collection of MVehicle entities
	/// </summary>
	public abstract class esMVehicleCollection : CollectionBase
    {
        public esMVehicleCollection()
        {
        }

        protected override string GetCollectionName()
        {
            return "MVehicleCollection";
        }

        protected void InitQuery(esMVehicleQuery query)
        {
            query.OnLoadDelegate = OnQueryLoaded;
            query.es2.Connection = ((IEntityCollection)this).Connection;
        }

		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			// Returns true when at least one row was loaded; an empty result gives false.
			return (this.RowCount > 0) ? true : false;
		}

        protected override void HookupQuery(esDynamicQuery query)
        {
            // With the as cast, a query of another type becomes null, and InitQuery then throws
            // NullReferenceException.
            this.InitQuery(query as esMVehicleQuery);
        }

        #region Static Quick Access Methods

		#endregion
		
		#region Casting Helpers

		public virtual MVehicle DetachEntity(MVehicle entity)
        {
            return base.DetachEntity(entity) as MVehicle;
        }

        public virtual MVehicle AttachEntity(MVehicle entity)
        {
            return base.AttachEntity(entity) as MVehicle;
        }

        public virtual void Combine(MVehicleCollection collection)
        {
            base.Combine(collection);
        }

            /// <summary>
            /// Hides the base indexer and returns null when the element is not an MVehicle.
            /// </summary>
            new public MVehicle this[int index]
        {
            get
            {
                return base[index] as MVehicle;
            }
        }
		
		#endregion
		
		public override Type GetEntityType()
		{
			return typeof(MVehicle);
		}
    }
}
