/*
 * Abstract EntitySpaces collection base for ZHHTMetrics entities that hooks queries up to fill it
 * and narrows the base collection's members to the ZHHTMetrics type.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	public abstract class esZHHTMetricsCollection : CollectionBase
	{
		public esZHHTMetricsCollection()
		{
		}
		
		protected override string GetCollectionName()
		{
			return "ZHHTMetricsCollection";
		}

		#region Query Logic
		protected void InitQuery(esZHHTMetricsQuery query)
		{
			// The query's load callback fills this collection, and the query reuses the
			// collection's connection.
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			// True when the loaded table produced at least one row.
			return (this.RowCount > 0) ? true : false;
		}
		protected override void HookupQuery(esDynamicQuery query) 
		{
			// The as cast yields null for any other query type, and InitQuery then throws on that
			// null.
			this.InitQuery(query as esZHHTMetricsQuery);
		}
		#endregion
			
		
		public virtual ZHHTMetrics DetachEntity(ZHHTMetrics entity)
		{
			return base.DetachEntity(entity) as ZHHTMetrics;
		}
		
		public virtual ZHHTMetrics AttachEntity(ZHHTMetrics entity)
		{
			return base.AttachEntity(entity) as ZHHTMetrics;
		}
		
		public virtual void Combine(ZHHTMetricsCollection collection)
		{
			base.Combine(collection);
		}
		
		new public ZHHTMetrics this[int index]
		{
			get
			{
				// Returns null rather than throwing when the stored item is not a ZHHTMetrics.
				return base[index] as ZHHTMetrics;
			}
		}
		
		public override Type GetEntityType()
		{
			return typeof(ZHHTMetrics);
		}
	}
}
