using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{	
	public class ZHHTMetricsCollection : esZHHTMetricsCollection, IEnumerable<ZHHTMetrics>
	{
		private ZHHTMetricsQuery query;

	   public ZHHTMetricsCollection()
		{
		}
				
		/// <summary>
		/// Converts ZHHTMetricsCollection to List of ZHHTMetrics
		/// </summary>
		public static implicit operator List<ZHHTMetrics>(ZHHTMetricsCollection coll)
		{
			List<ZHHTMetrics> list = new List<ZHHTMetrics>();
			 
			foreach (ZHHTMetrics emp in (IEnumerable<ZHHTMetrics>)coll)
			{
				list.Add(emp);
			}
			
			return list;			
		}
				
		#region Protected Abstract Properties
		protected override IMetadata Meta
		{
			get { return ZHHTMetricsMetadata.Meta(); }
		}
		#endregion
		
		#region Protected Methods

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new ZHHTMetricsQuery();
				this.InitQuery(this.query);
			}
			
			return this.query;
		}

		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new ZHHTMetrics(row);
		}

		protected override esEntity CreateEntity()
		{
			return new ZHHTMetrics();
		}
		#endregion
		

		#region IEnumerable<ZHHTMetrics> Members
		IEnumerator<ZHHTMetrics> IEnumerable<ZHHTMetrics>.GetEnumerator()
		{			
			IEnumerable items = this;
			foreach (object obj in items)
			{
				yield return obj as ZHHTMetrics;
			}		
		}
		#endregion
		
		#region Dynamic Query Methods
		/// <summary>
		/// This will contain an intact instance of the dynamic query if you
		/// need to do joins, aggregates, etc.  You can use all the features
		/// of the dynamic query within a collections query if you want to do
		/// complex queries with more parameters that can be passed to Query().
		/// </summary>
		public ZHHTMetricsQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new ZHHTMetricsQuery();
					this.InitQuery(this.query);
				}
			
				return this.query;
			}
		}
		
		public void QueryReset()
		{
			this.query = null;
		}

		public bool Load(ZHHTMetricsQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
				
		
		new public ZHHTMetrics AddNew()
		{
			ZHHTMetrics entity = base.AddNewEntity() as ZHHTMetrics;
			
			return entity;
		}
		
		
		new public ZHHTMetrics FindByPrimaryKey(System.Guid id)
		{
			return base.FindByPrimaryKey(id) as ZHHTMetrics;
		}
	}
}
