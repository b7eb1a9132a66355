/*
 * Typed EntitySpaces collection of VSites entities. It owns one VSitesQuery that is created lazily
 * on first use, and InitQuery wires that query so loading it fills this collection. It also offers
 * a conversion to List, typed add and lookup helpers, and generic enumeration.
 */
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using EntitySpaces.LoaderMT;
using BraneRio;

		

namespace BraneRio
{
	public class VSitesCollection : esVSitesCollection, IEnumerable<VSites>
	{
		#region Conversion Operator
		/// <summary>
		/// Copies the entities into a new list in enumeration order; an empty collection gives an
		/// empty list.
		/// </summary>
		public static implicit operator List<VSites>(VSitesCollection coll)
		{
			List<VSites> list = new List<VSites>();
			
			foreach (VSites emp in coll)
			{
				list.Add(emp);
			}

			return list;
		}
		#endregion
		
		/// <summary>
		/// Shared by GetDynamicQuery, Query and Load. It stays null until first use, and QueryReset
		/// sets it back to null.
		/// </summary>
		private VSitesQuery query;

		#region Meta Data Overrides

		override protected IMetadata Meta
		{
			get { return VSitesMetadata.Meta(); }
		}
		#endregion

		#region Query Logic
		
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new VSitesQuery();
				this.InitQuery(query);
			}
			return this.query;
		}

		#endregion

		#region Dynamic Query Accessor
		
		public VSitesQuery Query
        {
            get
            {
                if (this.query == null)
                {
                    this.query = new VSitesQuery();
                    this.InitQuery(this.query);
                }
                return this.query;
            }
        }

        public void QueryReset()
        {
            this.query = null;            
        }

        
		/// <summary>
		/// Replaces any stored query with the caller's and hooks it to this collection. The result
		/// is false when no rows load, as decided by OnQueryLoaded.
		/// </summary>
		public bool Load(VSitesQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion

		#region Entity & Row Creation overrides

		override protected esEntity CreateEntityForCollection(DataRow row)
        {
            return new VSites(row);
        }
		
		override protected esEntity CreateEntity()
		{
			return new VSites();
		}

		#endregion

		public VSites AddNew()
		{
			VSites entity = base.AddNewEntity() as VSites;
			
			return entity;
		}

		/// <summary>
		/// Returns null if the base result is not a VSites.
		/// </summary>
		public VSites FindByPrimaryKey(string siteID)
		{
			return base.FindByPrimaryKey(siteID) as VSites;
		}

		#region IEnumerable<VSites> Members

		IEnumerator<VSites> IEnumerable<VSites>.GetEnumerator()
		{
			// The cast to the non-generic IEnumerable reaches the base enumerator, so this method
			// does not call itself.
			foreach (VSites obj in (System.Collections.IEnumerable)this)
			{
				yield return obj;
			}
		}
		
		#endregion
    }
}
