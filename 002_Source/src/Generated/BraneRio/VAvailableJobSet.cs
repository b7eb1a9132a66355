/*
 * Abstract typed collection of VAvailableJobSet entities that fills itself from an
 * esVAvailableJobSetQuery. It wraps the base attach, detach, combine and indexing members with
 * casts to VAvailableJobSet.
 */
namespace BraneRio
{
	using System;
	using System.Data;
	
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
	
	public abstract class esVAvailableJobSetCollection : CollectionBase
	{
		public esVAvailableJobSetCollection()
		{
			
		}
	
		#region Abstract methods
		
		override protected string GetCollectionName()
		{
			return "VAvailableJobSetCollection";
		}
		
		/// <summary>
		/// Hooks the query to this collection: results come back through OnQueryLoaded, and the
		/// query uses the collection's connection.
		/// </summary>
		protected void InitQuery(esVAvailableJobSetQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = this.Connection;
		}
		
		/// <summary>
		/// Fills the collection from the loaded table and reports whether any row arrived; an empty
		/// table yields false.
		/// </summary>
		protected bool OnQueryLoaded(System.Data.DataTable table)
		{
			this.PopulateCollection(table);

			if (this.RowCount == 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		} 
		
		override protected void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			this.InitQuery(query as esVAvailableJobSetQuery);
		}
		
		#endregion
				
		
		virtual public VAvailableJobSet DetachEntity(VAvailableJobSet entity)
		{
			return base.DetachEntity(entity) as VAvailableJobSet;
		}
		
		virtual public VAvailableJobSet AttachEntity(VAvailableJobSet entity)
		{
			return base.AttachEntity(entity) as VAvailableJobSet;
		}
		
		virtual public void Combine(VAvailableJobSetCollection collection)
		{
			base.Combine(collection);	
		}
		
		new public VAvailableJobSet this[int index]
		{
			get
			{
				// The as cast returns null rather than throwing if the stored entity is not a
				// VAvailableJobSet.
				return base[index] as VAvailableJobSet;
			}
		}
		
		public override Type GetEntityType()
		{
			return typeof(VAvailableJobSet);
		}
	}
}
