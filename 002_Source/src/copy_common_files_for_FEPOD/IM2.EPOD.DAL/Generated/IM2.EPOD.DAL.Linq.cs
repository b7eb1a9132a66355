/*
 * Declares the query schema for the vehicle table. Each property hands back a column reference
 * bound to this query, tagged with the column's name and value type. Callers combine these
 * references into conditions, for example query.Where(query.VehicleID == id), which the loading
 * code relies on. Metadata comes from the shared MVehicleMetadata singleton, so the column names
 * here must match that table's metadata.
 */
using System;

using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
namespace BraneRio
{
	#region MVehicleQuery
	[Serializable]
	abstract public class esMVehicleQuery : QueryBase
	{
		protected override IMetadata Meta
		{
			get
			{
				return MVehicleMetadata.Meta();
			}
		}

		/// <summary>
		/// Every property access builds a new esQueryItem instead of reusing one. Each use in an
		/// expression therefore gets its own item bound to this query instance.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem VehicleID
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, "VehicleID", EntitySpaces.DynamicQuery.esSystemType.String);
			}
		}
			
		public EntitySpaces.DynamicQuery.esQueryItem VehicleTypeID
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, "VehicleTypeID", EntitySpaces.DynamicQuery.esSystemType.String);
			}
		}
			
		public EntitySpaces.DynamicQuery.esQueryItem VehicleName
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, "VehicleName", EntitySpaces.DynamicQuery.esSystemType.String);
			}
		}
			
		public EntitySpaces.DynamicQuery.esQueryItem Active
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, "Active", EntitySpaces.DynamicQuery.esSystemType.String);
			}
		}
			
		/// <summary>
		/// Typed as Int32, so comparisons against this column are built with integer semantics
		/// rather than string semantics.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem LastOdometer
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, "LastOdometer", EntitySpaces.DynamicQuery.esSystemType.Int32);
			}
		}
			
		public EntitySpaces.DynamicQuery.esQueryItem LastVehicleCheck
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, "LastVehicleCheck", EntitySpaces.DynamicQuery.esSystemType.DateTime);
			}
		}
			
		public EntitySpaces.DynamicQuery.esQueryItem LastVehicleCheckStatus
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, "LastVehicleCheckStatus", EntitySpaces.DynamicQuery.esSystemType.String);
			}
		}
			
		public EntitySpaces.DynamicQuery.esQueryItem LastDefectSheetNumber
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, "LastDefectSheetNumber", EntitySpaces.DynamicQuery.esSystemType.String);
			}
		}
			
		public EntitySpaces.DynamicQuery.esQueryItem LastFueledDate
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, "LastFueledDate", EntitySpaces.DynamicQuery.esSystemType.DateTime);
			}
		}
			
		/// <summary>
		/// The two questionnaire columns are typed as Guid; a comparison value must be a Guid for
		/// the condition to match that type.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem CurrentCapturedQuestionnaireID
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, "CurrentCapturedQuestionnaireID", EntitySpaces.DynamicQuery.esSystemType.Guid);
			}
		}
			
		public EntitySpaces.DynamicQuery.esQueryItem CapturedFuelQuestionnaireID
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, "CapturedFuelQuestionnaireID", EntitySpaces.DynamicQuery.esSystemType.Guid);
			}
		}

		/// <summary>
		/// Protected, so only derived query types can be created, and this abstract base is never
		/// instantiated directly.
		/// </summary>
		protected esMVehicleQuery()
		{
		}
		
	}
	#endregion
	
}
