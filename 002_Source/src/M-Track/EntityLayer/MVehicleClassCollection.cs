/*
 * Typed collection of MVehicleClass entities for the M_VehicleClass metadata. It keeps one
 * MVehicleClassQuery, created on first use, and wires it to the collection through InitQuery so
 * that loading the query fills this collection. Entities are built from rows through the
 * CreateEntity overrides. Iteration, list conversion, AddNew and lookup by key cast the base
 * class's untyped entities back to MVehicleClass.
 */
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.Collections.Generic;

namespace BraneRio
{
	public class MVehicleClassCollection : esMVehicleClassCollection, IEnumerable<MVehicleClass>
	{
		/// <summary>
		/// Shared by GetDynamicQuery, Query and Load. It stays null until first use, and again
		/// after QueryReset.
		/// </summary>
		MVehicleClassQuery query;
		
        public MVehicleClassCollection() {}

        /// <summary>
        /// Returns the List&lt;T&gt; object used by the Business Entity Collection.
        /// It can then be easily used for Data Binding.
        /// </summary>
		public static implicit operator List<MVehicleClass>(MVehicleClassCollection coll)
		{
			List<MVehicleClass> list = new List<MVehicleClass>();

            foreach (MVehicleClass emp in (IEnumerable<MVehicleClass>)coll)
            {
                list.Add(emp);
            }

			return list;
		}
		
		#region Overrides
		protected override IMetadata Meta
		{
			get { return MVehicleClassMetadata.Meta(); }
		}
		
		protected override esDynamicQuery GetDynamicQuery()
		{
			// Creates and wires the query only once. Later calls return the same instance, along
			// with any conditions already set on it.
			if (query == null)
			{
				query = new MVehicleClassQuery();
                this.InitQuery(query);
			}
			return query;
		}
		

        protected override EntitySpaces.Core.esEntity CreateEntityForCollection(DataRow row)
        {
            return new MVehicleClass(row);
        }
        protected override EntitySpaces.Core.esEntity CreateEntity()
        {
            return new MVehicleClass();
        }
		#endregion
    
        #region Query Logic
        
		public MVehicleClassQuery Query 
		{
			get
			{
				if (this.query == null) 
				{
					this.query = new MVehicleClassQuery();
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
        /// Replaces the cached query with the caller's and points its load callback at this
        /// collection, then loads it. The Query getter returns that same instance because the field
        /// is already set. The result is true only when the load leaves at least one row, as
        /// OnQueryLoaded decides.
        /// </summary>
        public bool Load(MVehicleClassQuery query)
        {
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }
    
    	#endregion
    	
        #region Fluent/Chained API

        public MVehicleClass AddNew()
        {
            MVehicleClass entity = base.AddNewEntity() as MVehicleClass;
        
            return entity;
        }

		public MVehicleClass FindByPrimaryKey(string vehicleClassID) 
		{
			return base.FindByPrimaryKey(vehicleClassID) as MVehicleClass;
		}
		#endregion

		#region IEnumerable<MVehicleClass> Members

		/// <summary>
		/// Walks the base class's untyped enumeration and casts each item with as, so an item that
		/// isn't an MVehicleClass comes out as null rather than throwing.
		/// </summary>
		IEnumerator<MVehicleClass> IEnumerable<MVehicleClass>.GetEnumerator()
		{
			System.Collections.IEnumerable entities = this;
			foreach (object entity in entities)
				yield return entity as MVehicleClass;
		}

		#endregion
    }
}
