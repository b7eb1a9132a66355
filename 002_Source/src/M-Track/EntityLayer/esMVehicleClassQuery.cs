/*
 * Query base for M_VehicleClass that exposes one typed query item per column. Names come from
 * MVehicleClassMetadata.ColumnNames and the layout from its shared instance. Each getter builds a
 * new esQueryItem bound to this query on every access, so conditions made from it refer to this
 * query.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esMVehicleClassQuery : QueryBase
	{
		protected esMVehicleClassQuery()
		{
		}

		protected override IMetadata Meta
		{
			get { return MVehicleClassMetadata.Meta(); }
		}

		#region QueryItemFromName
		public esQueryItem VehicleClassID
		{
			get { return new esQueryItem(this, MVehicleClassMetadata.ColumnNames.VehicleClassID, esSystemType.String); }
		}

		public esQueryItem HasTrailer
		{
			get { return new esQueryItem(this, MVehicleClassMetadata.ColumnNames.HasTrailer, esSystemType.String); }
		}

		public esQueryItem IsTrailer
		{
			get { return new esQueryItem(this, MVehicleClassMetadata.ColumnNames.IsTrailer, esSystemType.String); }
		}

		public esQueryItem Behaviour
		{
			get { return new esQueryItem(this, MVehicleClassMetadata.ColumnNames.Behaviour, esSystemType.String); }
		}
		#endregion
	}
}
