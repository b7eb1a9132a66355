using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esMJobDataCollection : CollectionBase
	{	
		
		public esMJobDataCollection()
		{
			
		}
		
		#region Strongly Typed Methods
	    protected override string GetCollectionName()
        {
            return "MJobDataCollection";
        }
		
		protected void InitQuery(esMJobDataQuery query)
        {
            query.OnLoadDelegate = this.OnQueryLoaded;
            query.es2.Connection = this.Connection;
        }
		
		protected bool OnQueryLoaded(DataTable table)
        {
            this.PopulateCollection(table);
            return (this.RowCount > 0) ? true : false;
        }
	
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esMJobDataQuery);
		}
	
		/// <summary>
		/// Detaches the given entity from the collection, if present attached.
		/// </summary>
		/// <param name="entity"></param>
		/// <returns>The detached entity, otherwise null.</returns>
		public virtual MJobData DetachEntity(MJobData entity)
		{
			return base.DetachEntity(entity) as MJobData;
		}
		
		/// <summary>
		/// Adds the given entity to the collection.
		/// </summary>
		/// <param name="entity"></param>
		/// <returns>Returns the added entity.</returns>
		public virtual MJobData AttachEntity(MJobData entity)
		{
			return base.AttachEntity(entity) as MJobData;
		}
		/// <summary>
		/// Copies the other collection to this one.
		/// </summary>
		/// <param name="collection"></param>
		public virtual void Combine(MJobDataCollection collection)
		{
			base.Combine(collection);
		}
		
		public new MJobData this[int index]
		{
			get
			{
				return base[index] as MJobData;
			}
		}
		#endregion		
		
		override public System.Type GetEntityType()
		{
			return typeof(MJobData);
		}
		
	}
}
