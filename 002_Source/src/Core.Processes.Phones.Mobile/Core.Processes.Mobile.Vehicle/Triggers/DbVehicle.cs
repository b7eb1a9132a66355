/*
 * Wraps a vehicle record with its type and class records and exposes their fields as properties.
 * Get loads the vehicle, and the private constructor then loads its type and class. Setters change
 * only the vehicle record, which Save writes.
 */
using System;
using BraneRio;

namespace Evvinia.CEApp.Processes.VehicleActivities {
	/// <summary>
	/// Object model for vehicles for handling of vehicles in defect capturing.
	/// </summary>
	public class Vehicle {
		/// <summary>
		/// This record backs every settable property and is the only one Save writes.
		/// </summary>
		private MVehicle dbVehicle;
		private MVehicleClass dbVehicleClass;
		private MVehicleType dbVehicleType;

		/// <summary>
		/// Initializes a new instance of the <see cref="Vehicle"/> class.
		/// </summary>
		/// <param name="vehicle">The vehicle.</param>
		private Vehicle(MVehicle vehicle) {
			dbVehicle = vehicle;
			// The type must load first, because the class key comes from the type's
			// VehicleClassID.
			dbVehicleType = new MVehicleType();
			dbVehicleType.LoadByPrimaryKey(vehicle.VehicleTypeID);
			dbVehicleClass = new MVehicleClass();
			dbVehicleClass.LoadByPrimaryKey(dbVehicleType.VehicleClassID);
		}

		/// <summary>
		/// Gets the specified vehicle by an ID/registration number.  
		/// </summary>
		/// <param name="vehicleID">Vehicle ID to get</param>
		/// <returns>Vehicle found</returns>
		public static Vehicle Get(string vehicleID) {
			var vehicle = new MVehicle();
			// A null ID or a key that loads no row both return null, so callers must check the
			// result.
			if (vehicleID == null || !vehicle.LoadByPrimaryKey(vehicleID)) {
				return null;
			}

			return new Vehicle(vehicle);
		}

		public string VehicleID {
			get { return dbVehicle.VehicleID; }
		}

		public string VehicleName {
			get { return dbVehicle.VehicleName; }
		}

		public string VehicleActive {
			get { return dbVehicle.Active; }
		}

		/// <summary>
		/// Like the other setters, this changes only the in-memory record until Save is called.
		/// </summary>
		public int? LastOdometer {
			get { return dbVehicle.LastOdometer; }
			set { dbVehicle.LastOdometer = value; }
		}

		public string VehicleClass {
			get { return dbVehicleClass.VehicleClassID; }
		}

		public string VehicleType {
			get { return dbVehicleType.VehicleTypeID; }
		}


		public string LastVehicleCheckStatus {
			get { return dbVehicle.LastVehicleCheckStatus; }
			set { dbVehicle.LastVehicleCheckStatus = value; }
		}

		public DateTime? LastVehicleCheck {
			get { return dbVehicle.LastVehicleCheck; }
			set { dbVehicle.LastVehicleCheck = value; }
		}

		public DateTime? LastFueledDate {
			get { return dbVehicle.LastFueledDate; }
			set { dbVehicle.LastFueledDate = value; }
		}

		public string LastDefectSheetNumber {
			get { return dbVehicle.LastDefectSheetNumber; }
			set { dbVehicle.LastDefectSheetNumber = value; }
		}

		public Guid? CapturedQuestionaireID {
			get { return dbVehicle.CurrentCapturedQuestionnaireID; }
			set { dbVehicle.CurrentCapturedQuestionnaireID = value; }
		}

		public Guid? CapturedFuelQuestionnaireID {
			get { return dbVehicle.CapturedFuelQuestionnaireID; }
			set { dbVehicle.CapturedFuelQuestionnaireID = value; }
		}

		/// <summary>
		/// This value comes from the vehicle type, so vehicles of the same type share it, and it
		/// has no setter.
		/// </summary>
		public string VehicleChecksRequired {
			get { return dbVehicleType.RequiresVehicleChecks; }
		}

		/// <summary>
		/// Saves this instance.
		/// </summary>
		public void Save() {
			// Only the vehicle record is written here; the type and class records are never saved.
			dbVehicle.Save();
		}
	}
}
