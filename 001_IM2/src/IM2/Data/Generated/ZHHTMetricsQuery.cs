/*
 * Supplies EntitySpaces query columns for the Z_HHTMetrics table, with each property naming a
 * column and its system type. Metadata comes from the ZHHTMetricsMetadata singleton, and the
 * concrete class adds an optional join alias and a query name.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using System.Xml.Serialization;

namespace BraneRio
{
	public abstract class esZHHTMetricsQuery : QueryBase
	{
		override protected IMetadata Meta
		{
			// Every query instance shares the one metadata object.
			get { return ZHHTMetricsMetadata.Meta(); }
		}
		

		public esQueryItem Id
		{
			// Each access builds a new esQueryItem bound to this query, using the column name ID
			// rather than the property name.
			get { return new esQueryItem(this, ZHHTMetricsMetadata.ColumnNames.Id, esSystemType.Guid); }
		} 

		public esQueryItem SerialNo
		{
			get { return new esQueryItem(this, ZHHTMetricsMetadata.ColumnNames.SerialNo, esSystemType.String); }
		} 

		public esQueryItem OperatingSiteID
		{
			get { return new esQueryItem(this, ZHHTMetricsMetadata.ColumnNames.OperatingSiteID, esSystemType.String); }
		} 

		public esQueryItem UserID
		{
			get { return new esQueryItem(this, ZHHTMetricsMetadata.ColumnNames.UserID, esSystemType.String); }
		} 

		public esQueryItem MetricDate
		{
			get { return new esQueryItem(this, ZHHTMetricsMetadata.ColumnNames.MetricDate, esSystemType.DateTime); }
		} 

		public esQueryItem MetricGroup
		{
			get { return new esQueryItem(this, ZHHTMetricsMetadata.ColumnNames.MetricGroup, esSystemType.String); }
		} 

		public esQueryItem MetricSubGroup
		{
			get { return new esQueryItem(this, ZHHTMetricsMetadata.ColumnNames.MetricSubGroup, esSystemType.String); }
		} 

		public esQueryItem MetricKey
		{
			get { return new esQueryItem(this, ZHHTMetricsMetadata.ColumnNames.MetricKey, esSystemType.String); }
		} 

		public esQueryItem MetricValue
		{
			get { return new esQueryItem(this, ZHHTMetricsMetadata.ColumnNames.MetricValue, esSystemType.Int32); }
		} 

		public esQueryItem Context
		{
			get { return new esQueryItem(this, ZHHTMetricsMetadata.ColumnNames.Context, esSystemType.String); }
		} 

	
	}

	public class ZHHTMetricsQuery : esZHHTMetricsQuery
	{
		public ZHHTMetricsQuery()
		{
		}

		public ZHHTMetricsQuery(string joinAlias)
		{
			// Stores the given alias for use when this query takes part in a join.
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			// Returns the fixed name for this query class.
			return "ZHHTMetricsQuery";
		}
	}
}
