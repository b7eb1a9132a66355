/*
 * Loads and holds rows of the S_ScheduledProcesses table as SScheduledProcesses entities on top of
 * the EntitySpaces collection base. The base class calls the Meta, GetDynamicQuery and entity
 * factory overrides while loading. Both GetDynamicQuery and the public Query property lazily
 * create one shared SScheduledProcessesQuery in the query field. Load(query) replaces that field
 * before loading, and QueryReset clears it so the next access builds a fresh query.
 */
namespace BraneRio
{
	using System;
	using System.Collections.Generic;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;

	public class SScheduledProcessesCollection : esSScheduledProcessesCollection, IEnumerable<SScheduledProcesses>
	{
		#region Private
		
		private SScheduledProcessesQuery query;
		
		#endregion
		
		#region Cast
		
		/// <summary>
		/// Builds a new list holding the same entities, so adding or removing items in the
		/// collection later does not change the returned list.
		/// </summary>
		public static implicit operator List<SScheduledProcesses>(SScheduledProcessesCollection coll)
		{
			List<SScheduledProcesses> list = new List<SScheduledProcesses>(); 

			foreach (SScheduledProcesses item in coll)
				list.Add(item);
			
			return list;
		}
		
		#endregion

		override protected IMetadata Meta
		{
			get { return SScheduledProcessesMetadata.Meta(); }
		}

		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new SScheduledProcessesQuery();
				this.InitQuery(query);
			}
			return this.query;
		}

		override protected esEntity CreateEntityForCollection(System.Data.DataRow row)
		{
			return new SScheduledProcesses(row);
		}

		override protected esEntity CreateEntity()
		{
			return new SScheduledProcesses();
		}
		

		#region Query
		
		public SScheduledProcessesQuery Query
		{
			get 
			{ 
				if (this.query == null)
				{
					this.query = new SScheduledProcessesQuery();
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
		/// Replaces any earlier query; the Query getter then returns this one, because the field is
		/// no longer null.
		/// </summary>
		public bool Load(SScheduledProcessesQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		#endregion
					
		#region IEnumerable<SScheduledProcesses> Members
        IEnumerator<SScheduledProcesses> IEnumerable<SScheduledProcesses>.GetEnumerator()
        {
            // The cast sends the loop to the inherited non-generic enumerator, so this method does
            // not call itself.
            foreach (SScheduledProcesses item in (System.Collections.IEnumerable)this)
                yield return item;
        }
		#endregion
		
		#region FindByPrimaryKey
		
		/// <summary>
		/// 'overides' inherited FindByPrimaryKey()
		/// </summary>
		/// <returns>SScheduledProcesses</returns>
		public SScheduledProcesses FindByPrimaryKey(System.String scheduleName)
		{
			// The as cast returns null for any result that is not an SScheduledProcesses.
			return base.FindByPrimaryKey(scheduleName) as SScheduledProcesses;
		}
		
		#endregion


        #region AddNew
        /// <summary>
        /// 'overides' inherited AddNew()
        /// Adds a new entity to the collection.
        /// </summary>
        /// <returns></returns>
        public new SScheduledProcesses AddNew()
        {
            return this.AddNewEntity() as SScheduledProcesses;
        }
        #endregion

	
	}
}
