/*
 * Typed collection of LApplicationContext entities. CreateEntityForCollection turns loaded
 * DataRows into entities, and CreateEntity supplies the new entity that AddNew returns. Both
 * GetDynamicQuery and Query return one query that is created on first use and handed to InitQuery.
 * The typed wrappers cast base results with as, which gives null wherever the base returns an
 * object of another type.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using BraneRio;

namespace BraneRio
{
	public class LApplicationContextCollection : esLApplicationContextCollection, IEnumerable<LApplicationContext>
	{
		public LApplicationContextCollection()
		{
		}
		
		/// <summary>
		/// Copies the entity references into a new list in enumeration order; an empty collection
		/// gives an empty list.
		/// </summary>
		static public implicit operator List<LApplicationContext>(LApplicationContextCollection coll)
		{
			List<LApplicationContext> list = new List<LApplicationContext>();
			
			foreach (LApplicationContext emp in coll)
				list.Add(emp);
			
			return list;
		}
		
		protected override IMetadata Meta
		{
			get { return LApplicationContextMetadata.Meta(); }
		}
		
		#region ForwardEnumerator Support
		
		IEnumerator<LApplicationContext> IEnumerable<LApplicationContext>.GetEnumerator()
		{
			IEnumerable items = this;
			// Enumerates through the non-generic interface and casts each item, so an item of
			// another type comes out as null.
			foreach (object obj in items)
				yield return obj as LApplicationContext;
		}
		
		#endregion

        #region Dynamic Query Support

        private LApplicationContextQuery query;

        protected override esDynamicQuery GetDynamicQuery()
        {
            if (null == this.query)
            {
                this.query = new LApplicationContextQuery();
                this.InitQuery(query);
            }
            return this.query;
        }
        #endregion

        #region Query Logic
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new LApplicationContext(row);
		}				
		
		protected override esEntity CreateEntity()
		{
			return new LApplicationContext();
		}				
		
		public LApplicationContextQuery Query
		{
			get
			{
				if (null == this.query)
				{
					this.query = new LApplicationContextQuery();
					this.InitQuery(this.query);
				}
				return this.query;
			}
		}
		
		public void QueryReset()
		{
			this.query = null;
		}
		
		public bool Load(LApplicationContextQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		public LApplicationContext AddNew()
		{
			LApplicationContext entity = base.AddNewEntity() as LApplicationContext;
			return entity;
		}

        /// <summary>
        /// Passes the key values as System then Context, matching the order of the two key columns
        /// in the metadata.
        /// </summary>
        public LApplicationContext FindByPrimaryKey(System.String system, System.String context)
        {
            return base.FindByPrimaryKey(system, context) as LApplicationContext;
        }
		
		#endregion
	}	
}
