/*
 * Defines the dynamic query types for M_VehicleType, built on the shared MVehicleTypeMetadata
 * instance. Each column property creates an esQueryItem tied to this query, and comparing it to a
 * value produces a condition for Where. That is how esMVehicleType loads by key. The concrete
 * class can take a join alias and names itself "MVehicleTypeQuery".
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esMVehicleTypeQuery : QueryBase
	{
		override protected IMetadata Meta
		{
			// Gives the query the same metadata instance the entity uses, so column names and
			// types agree.
			get { return MVehicleTypeMetadata.Meta(); }
		}

		public esQueryItem VehicleTypeID
		{
			// A new item is created on every access, each one bound to this query; the names match
			// MVehicleTypeMetadata.ColumnNames.
			get { return new esQueryItem(this, "VehicleTypeID", esSystemType.String); }
		} 

		public esQueryItem VehicleClassID
		{
			get { return new esQueryItem(this, "VehicleClassID", esSystemType.String); }
		} 

		public esQueryItem FuelTypes
		{
			get { return new esQueryItem(this, "FuelTypes", esSystemType.String); }
		} 

		public esQueryItem RequiresVehicleChecks
		{
			get { return new esQueryItem(this, "RequiresVehicleChecks", esSystemType.String); }
		} 

		public esQueryItem HasFridge
		{
			get { return new esQueryItem(this, "HasFridge", esSystemType.String); }
		} 

		public esQueryItem OdometerUnit
		{
			get { return new esQueryItem(this, "OdometerUnit", esSystemType.String); }
		} 

		public esQueryItem Behaviour
		{
			get { return new esQueryItem(this, "Behaviour", esSystemType.String); }
		} 

	}

	public class MVehicleTypeQuery : esMVehicleTypeQuery
	{
		public MVehicleTypeQuery()
		{

		}

		public MVehicleTypeQuery(string joinAlias)
		{
			// Sets the alias that this query's columns use when it takes part in a join.
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "MVehicleTypeQuery";
		}
		
	}
}
