/*
 * Typed collection of CHht entities built on esCHhtCollection. It creates CHht objects for the
 * framework and lazily builds a CHhtQuery that InitQuery wires to this collection. Loading that
 * query fills the collection.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CHhtCollection : esCHhtCollection, IEnumerable<CHht>
	{
		/// <summary>
		/// Copies the current entities into a new list, so entities added to the collection later
		/// do not appear in it.
		/// </summary>
		public static implicit operator List<CHht>(CHhtCollection coll)
		{
			List<CHht> list = new List<CHht>();
			
			foreach (CHht emp in (IEnumerable<CHht>)coll)
				list.Add(emp);
				
			return list;
		}
		
		#region IEnumerable<CHht> Members
		/// <summary>
		/// Wraps the untyped enumerator, and the as cast yields null for any element that is not a
		/// CHht.
		/// </summary>
		IEnumerator<CHht> IEnumerable<CHht>.GetEnumerator()
		{
			IEnumerable enumerable = this as IEnumerable;
			
			foreach (object obj in enumerable)
			{
				yield return obj as CHht;
			}
		}
		#endregion
		
		#region Housekeeping methods

		override protected IMetadata Meta
		{
			get
			{
				return CHhtMetadata.Meta();
			}
		}		
		
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CHhtQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		
		#endregion
		
		#region Array Like Housekeeping methods

		override protected esEntity CreateEntityForCollection(DataRow row)
		{
			return new CHht(row);
		}

		override protected esEntity CreateEntity()
		{
			return new CHht();
		}

		#endregion
		
		private CHhtQuery query;
		
		#region Convenience Properties
		public CHhtQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CHhtQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		/// <summary>
		/// Dropping the query makes the next access to Query build and initialize a fresh one.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}

		/// <summary>
		/// Replaces any existing query with the given one and hooks it to this collection before
		/// loading, then returns the load result.
		/// </summary>
		public bool Load(CHhtQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return Query.Load();
		}	
		#endregion

		/// <summary>
		/// Adds a blank new CHht.
		/// </summary>
		/// <returns>A blank new instance of a CHht</returns>
		public CHht AddNew()
		{
			CHht entity = base.AddNewEntity() as CHht;
			
			return entity;
		}

		/// <summary>
		/// Searches by serialNo, and the as cast gives null when no CHht is returned.
		/// </summary>
		public CHht FindByPrimaryKey(string serialNo)
		{
			return base.FindByPrimaryKey(serialNo) as CHht;
		}
	}
}
