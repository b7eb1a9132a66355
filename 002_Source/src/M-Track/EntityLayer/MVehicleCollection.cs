/*
 * Typed collection of MVehicle entities for the M_Vehicle metadata. One MVehicleQuery is created
 * on first use and wired through InitQuery, so loading it fills this collection from the result
 * rows. The CreateEntity overrides turn rows into MVehicle objects. Typed iteration, the List
 * conversion, AddNew and FindByPrimaryKey cast the base class's entities back to MVehicle.
 */
using System.Collections.Generic;
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class MVehicleCollection : esMVehicleCollection, IEnumerable<MVehicle>
	{
		/// <summary>
		/// Cached query shared by GetDynamicQuery, Query and Load. QueryReset clears it so the next
		/// access starts a fresh, unfiltered query.
		/// </summary>
		MVehicleQuery query;
        public MVehicleCollection() { }

        /// <summary>
        /// Returns the List&lt;T&gt; object used by the Business Entity Collection.
        /// It can then be easily used for Data Binding.
        /// </summary>
		public static implicit operator List<MVehicle>(MVehicleCollection coll)
		{
			// A new list is built on each conversion, so items added to the collection later don't
			// appear in a list already taken.
			List<MVehicle> list = new List<MVehicle>();
			
			foreach (MVehicle emp in (IEnumerable<MVehicle>)coll)
			{
				list.Add(emp);
			}
			
			return list;
		}
		
		#region Overrides
		protected override IMetadata Meta
		{
			get { return MVehicleMetadata.Meta(); }
		}
		
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (query == null)
			{
				query = new MVehicleQuery();
                this.InitQuery(query);
			}
			
			return query;
		}
		

        protected override EntitySpaces.Core.esEntity CreateEntityForCollection(DataRow row)
        {
            return new MVehicle(row);
        }
        protected override EntitySpaces.Core.esEntity CreateEntity()
        {
            return new MVehicle();
        }
		#endregion
    
        #region Query Logic
        
		public MVehicleQuery Query 
		{
			get
			{
				if (this.query == null) 
				{
					this.query = new MVehicleQuery();
					this.InitQuery(query);
				}
    
				return this.query;
			}	
		}

        public void QueryReset()
        {
            this.query = null;
        }


        /// <summary>
        /// Swaps in the caller's query and wires its callback before loading. It returns true only
        /// if at least one row was loaded: an empty result gives false.
        /// </summary>
        public bool Load(MVehicleQuery query)
        {
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }
    
    	#endregion
    	
        #region Fluent/Chained API

        public MVehicle AddNew()
        {
            MVehicle entity = base.AddNewEntity() as MVehicle;
        
            return entity;
        }

		public MVehicle FindByPrimaryKey(string vehicleID) 
		{
			return base.FindByPrimaryKey(vehicleID) as MVehicle;
		}
		#endregion

		#region IEnumerable<MVehicle> Members

		/// <summary>
		/// Casts with as, so an item of another type yields null instead of an exception.
		/// </summary>
		IEnumerator<MVehicle> IEnumerable<MVehicle>.GetEnumerator()
		{
			System.Collections.IEnumerable entities = this;
			foreach (object entity in entities)
				yield return entity as MVehicle;
		}

		#endregion
    }
}
