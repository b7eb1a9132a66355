namespace Evvinia.CEApp.Processes
{
	using System;

	using Evvinia.CEApp.Processes.VehicleActivities;

	/// <summary>
	/// Maintain data about the vehicle, trailer, if it's been checked...
	/// </summary>
	/// <remarks>
	/// No State because this has no existence until DL 
	/// but we can use State when we acquire a VehicleID
	/// </remarks>
	public class VehicleActivity
	{
		static private string GetVehicleStrategy(ConfigurationLoader config)
		{
			var useVehicles = config.IntConfigValue("UseVehicles", 0);

			return (useVehicles == 0) ? "NoVehicleStrategy" : "StandardVehicleStrategy";
		}

		static public void Initialise(bool ReferenceDataAvailable)
		{
			Reload(ReferenceDataAvailable);
			// Leave current as null - need a recover from current user on initial login
			VehicleStrategy.RecoverContext();
		}

		static public void Reload(bool ReferenceDataAvailable)
		{
			var config = new ConfigurationLoader("Config");
			var vehicleStrategyTypeName = GetVehicleStrategy(config);

			if (VehicleStrategy == null)
			{
				VehicleStrategy = FactoryX.Create<Evvinia.CEApp.Processes.VehicleActivities.IVehicleStrategy>(vehicleStrategyTypeName);
				VehicleAPI = VehicleStrategy as IVehicleAPI;
			}
			else
			{
				var requestedStrategy = FactoryX.Create<Evvinia.CEApp.Processes.VehicleActivities.IVehicleStrategy>(vehicleStrategyTypeName);
				if (requestedStrategy.GetType() != VehicleStrategy.GetType())
				{
					//Initialisation takes account of pending work
					if (requestedStrategy is NoVehicleStrategy || VehicleStrategy is NoVehicleStrategy)
					{
						VehicleStrategy = requestedStrategy;
						VehicleAPI = VehicleStrategy as IVehicleAPI;
					}
					else
					{
						throw new ArgumentException(String.Format("Vehicle Strategy changed from '{0}' to '{1}'",
							VehicleStrategy.GetType().Name, requestedStrategy.GetType().Name));
					}
				}
			}
		}

		static public Evvinia.CEApp.Processes.VehicleActivities.IVehicleStrategy VehicleStrategy
		{
			get;
			private set;
		}

		static public Evvinia.CEApp.Processes.VehicleActivities.IVehicleAPI VehicleAPI
		{
			get;
			private set;
		}
	}
}
