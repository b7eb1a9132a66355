/*
 * Abstract base for the scheduled-processes collection. It connects queries to the collection so
 * loaded rows fill it, and it adds typed wrappers over the base entity operations.
 */
using System;
using System.Collections;
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates a collection of SScheduledProcesses objects.
	/// </summary>
	abstract public class esSScheduledProcessesCollection : CollectionBase
	{
		public esSScheduledProcessesCollection()
		{
		}

		protected override string GetCollectionName()
		{
			return "SScheduledProcessesCollection";
		}
		
		#region Query Logic
		protected void InitQuery(esSScheduledProcessesQuery query)
		{
			// The query reports loaded rows back through OnQueryLoaded and runs on the
			// collection's own connection.
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
        protected bool OnQueryLoaded(DataTable table)
        {
			this.PopulateCollection(table);
			
			// An empty result table populates nothing and returns false; one or more rows return
			// true.
			return this.RowCount > 0 ? true : false;
        }
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			// A query of any other type becomes null after the as cast, and InitQuery then throws
			// on its first member access.
			this.InitQuery(query as esSScheduledProcessesQuery);
		}
		#endregion
		
		public virtual SScheduledProcesses DetachEntity(SScheduledProcesses entity)
		{
			return base.DetachEntity(entity) as SScheduledProcesses;
		}
		
		public virtual SScheduledProcesses AttachEntity(SScheduledProcesses entity)
		{
			return base.AttachEntity(entity) as SScheduledProcesses;
		}
		
		virtual public void Combine(SScheduledProcessesCollection collection)
		{
			base.Combine(collection);
		}
		
		new public SScheduledProcesses this[int index]
		{
			// Hides the base indexer; an element of any other type comes back as null.
			get { return base[index] as SScheduledProcesses; }
		}
		
		public override Type GetEntityType()
		{
			return typeof(SScheduledProcesses);
		}
	}
}
