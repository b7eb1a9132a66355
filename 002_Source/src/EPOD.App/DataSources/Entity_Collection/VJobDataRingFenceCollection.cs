/*
 * Typed EntitySpaces collection of VJobDataRingFence rows. It links the base collection to the
 * view's metadata singleton and creates typed entities both for loaded rows and for new items. It
 * keeps one lazily created VJobDataRingFenceQuery, shared by Query, GetDynamicQuery and Load.
 * QueryReset drops that query so the next access starts a fresh one. The rows can be enumerated as
 * typed entities or copied into a List.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class VJobDataRingFenceCollection : esVJobDataRingFenceCollection, IEnumerable<VJobDataRingFence>
	{
		/// <summary>
		/// Hides the base field of the same name with the typed query. Every query member below
		/// reads or writes this field.
		/// </summary>
		private new VJobDataRingFenceQuery query;
		
		public VJobDataRingFenceCollection()
		{
		}

		/// <summary>
		/// Builds a new List on each conversion by enumerating the collection. Adding items to or
		/// removing them from that list does not change the collection.
		/// </summary>
		public static implicit operator List<VJobDataRingFence>(VJobDataRingFenceCollection coll)
		{
			List<VJobDataRingFence> list = new List<VJobDataRingFence>();
			
			foreach (VJobDataRingFence entity in coll)
			{
				list.Add(entity);
			}

			return list;
		}

		#region IEnumerable<VJobDataRingFence> Members

		/// <summary>
		/// Casts each item with as, so an item that is not a VJobDataRingFence is yielded as null
		/// instead of throwing.
		/// </summary>
		IEnumerator<VJobDataRingFence> IEnumerable<VJobDataRingFence>.GetEnumerator()
		{
			foreach (Object obj in (IEnumerable)this)
			{
				yield return obj as VJobDataRingFence;
			}
		}

		#endregion

		#region Abstract methods Impl.

		override protected IMetadata Meta
		{
			get { return VJobDataRingFenceMetadata.Meta(); }
		}

		/// <summary>
		/// Creates and initialises the query only on the first call. Later calls return the same
		/// object, so conditions already set are kept.
		/// </summary>
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new VJobDataRingFenceQuery();
				base.InitQuery(query);
			}
			return query;
		}

		override protected esEntity CreateEntityForCollection(DataRow row)
		{
			return new VJobDataRingFence(row);
		}

		override protected esEntity CreateEntity()
		{
			return new VJobDataRingFence();
		}

		#endregion
		
		#region Query Logic
		
		public VJobDataRingFenceQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VJobDataRingFenceQuery();
					base.InitQuery(this.query);
				}
                
				return this.query;
			}
		}
		
		/// <summary>
		/// Clears the stored query, so the next Query or GetDynamicQuery call builds and
		/// initialises a new one.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}		
	
		/// <summary>
		/// Adopts the caller's query, initialises it for this collection and loads through it. The
		/// query stays stored for later Query calls.
		/// </summary>
		public bool Load(VJobDataRingFenceQuery query)
		{
			this.query = query;
			base.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion

		#region Map To IList Recursive
		
		public VJobDataRingFence AddNew()
		{
			VJobDataRingFence entity = base.AddNewEntity() as VJobDataRingFence;
			
			return entity;
		}

		/// <summary>
		/// Searches on the single key column, InternalJobID. The result is cast with as, so an item
		/// of another type comes back as null.
		/// </summary>
		public VJobDataRingFence FindByPrimaryKey(string internalJobID)
		{
			return base.FindByPrimaryKey(internalJobID) as VJobDataRingFence;
		}

		#endregion
		
	}
}
