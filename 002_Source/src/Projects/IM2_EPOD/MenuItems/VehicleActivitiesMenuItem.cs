/*
 * Defines the vehicle, trailer and fuel menu items, each of which builds its subtitle from
 * VehicleAPI and VehicleStrategy state when activated. None of them subscribes to events or runs a
 * timer, so a subtitle only changes on the next Activate, and the defects item only when it is
 * constructed. Several items share one rule for check times: a check made today passes the
 * translated today text as the first format argument, an older check passes the time itself, and
 * the time is the second argument in both cases.
 */
using Evvinia.CEApp;
using Evvinia.CEApp.Menu;
using IM2.EPOD.Resources;
using static Evvinia.CEApp.Processes.VehicleActivity;
using Evvinia.CEApp.Processes.VehicleActivities;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    /// <summary>
    /// Shared base for items that show the current or scheduled vehicle; the subclasses only set
    /// Title and Icon.
    /// </summary>
    abstract public class VehicleMenuItemBase : MenuItem
    {
        readonly string CurrentVehicle;
        readonly string ScheduledVehicle;
        readonly string OwnVehicle;

        protected VehicleMenuItemBase()
        {
            SubTitle = "";
            CurrentVehicle = Translator.Translate("SubTitle_CurrentVehicle", "Current vehicle {0}");
            ScheduledVehicle = Translator.Translate("SubTitle_ScheduledVehicle", "Scheduled vehicle {0}");
            OwnVehicle = Translator.Translate("SubTitle_OwnVehicle", "Own Vehicle");
        }

        /// <summary>
        /// Tries sources in order, each only while the subtitle is still empty: first the
        /// own-vehicle text, then the current vehicle, then the scheduled vehicle. A vehicle
        /// qualifies by a non-empty VehicleID but is shown by its VehicleName. For example, no
        /// current vehicle and a scheduled vehicle with ID "7" and name "Van 7" give "Scheduled
        /// vehicle Van 7" with the default texts.
        /// </summary>
        private void UpdateStatus()
        {
            var vehicle = VehicleAPI.CurrentVehicle;

            // The subtitle is cleared first because the later fallback tests for an empty
            // subtitle.
            SubTitle = "";
            if(vehicle != null)
            {
                if(VehicleAPI.UsingOwnVehicle )
                    SubTitle = OwnVehicle;
                else if (!string.IsNullOrEmpty(vehicle.VehicleID))
                    SubTitle = string.Format(CurrentVehicle, vehicle.VehicleName);
            }

            if (SubTitle.Length == 0)
            {
                var schedVehicle = VehicleAPI.ScheduledVehicle;
                if (schedVehicle != null && !string.IsNullOrEmpty(schedVehicle.VehicleID))
                    SubTitle = string.Format(ScheduledVehicle, schedVehicle.VehicleName);
            }
        }

        public override void Activate()
        {
            UpdateStatus();
        }
    }

    internal class VehicleActivitiesMenuItem : VehicleMenuItemBase
    {
        public VehicleActivitiesMenuItem()
        {
            Title = Translator.Translate("Title", "Vehicle Activities");
            Icon =  MenuIcons.VehicleFunctions;
        }
    }

    public class NewVehicleMenuItem : VehicleMenuItemBase
    {
        public NewVehicleMenuItem()
        {
            Title = Translator.Text("Title");
            Icon = MenuIcons.VehicleChange;
        }
    }

    public class VehicleChecksMenuItem : MenuItem
    {
        public VehicleChecksMenuItem()
        {
            Title = Translator.Text("Title");
            Icon = MenuIcons.VehicleChecks;
            vehicleChecked = Translator.Text("SubTitle_VehicleChecked");
            notChecked = Translator.Text("SubTitle_NotChecked");
            notRequired = Translator.Text("SubTitle_NotRequired");
        }

        #region Private Members

        private readonly string vehicleChecked;
        private readonly string notChecked;
        private readonly string notRequired;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Protected and virtual, so a subclass can replace how the check status is shown. A
        /// VehicleChecksRequired value of "N", or use of an own vehicle, shows the not-required
        /// text before any check is looked at.
        /// </summary>
        protected virtual void UpdateStatus()
        {
            var vehicle = VehicleAPI.CurrentVehicle;
            if (vehicle == null) // should never happen since we should only see this item if someones in charge of a vehicle
            {
                SubTitle = string.Empty;
                return; 
            }

            if (vehicle.VehicleChecksRequired == "N"  || VehicleAPI.UsingOwnVehicle)
            {
                SubTitle = notRequired;
                return;
            }

            // An already-checked vehicle with no LatestVehicleCheck time falls through to the
            // not-checked text.
            if (VehicleStrategy.VehicleAlreadyChecked(vehicle))
            {
                if (VehicleAPI.LatestVehicleCheck != null)
                {
                    var latestCheck = VehicleAPI.LatestVehicleCheck.Value.ToLocalTime();
                    // Compares calendar dates after converting to local time, so a check made at
                    // 23:30 local time yesterday counts as an older check, not as today.
                    if (latestCheck.Date != Clock.Now.Date)
                    {
                        SubTitle = string.Format(vehicleChecked, latestCheck, latestCheck);
                        return;
                    }
                    else
                    {
                        SubTitle = string.Format(vehicleChecked, Translator.Text("SubTitle_Today"), latestCheck);
                        return;
                    }
                }
            }

            SubTitle = notChecked;
        }

        #endregion

        public override void Activate()
        {
            UpdateStatus();
        }
    }

    public class ReviewVehicleChecksMenuItem : MenuItem
    {
        public ReviewVehicleChecksMenuItem()
        {
            Title = Translator.Text("Title");
            Icon = MenuIcons.VehicleChecks;
            vehicleChecked = Translator.Text("SubTitle_VehicleChecked");
            notChecked = Translator.Text("SubTitle_NotChecked");
        }

        #region Private Members

        private readonly string vehicleChecked;
        private readonly string notChecked;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Reads the latest vehicle-check event time directly instead of asking VehicleStrategy
        /// whether the vehicle is checked, so any recorded check is shown. The event time is read
        /// before the vehicle test, but a missing vehicle still gives an empty subtitle.
        /// </summary>
        protected virtual void UpdateStatus()
        {
            var latestCheck = VehicleAPI.LatestEventTime(EPOD.Events.Instant.VehicleCheck.Name);
            var vehicle = VehicleAPI.CurrentVehicle;
            if (vehicle == null) // should never happen since we should only see this item if someones in charge of a vehicle
            {
                SubTitle = string.Empty;
                return;
            }

            if (latestCheck == null)
            {
                SubTitle = notChecked;
                return; 
            }

            latestCheck = latestCheck.Value.ToLocalTime();
            if (latestCheck.Value.Date != Clock.Now.Date)
            {
                SubTitle = string.Format(vehicleChecked, latestCheck, latestCheck);
                return;
            }
            else
            {
                SubTitle = string.Format(vehicleChecked, Translator.Text("SubTitle_Today"), latestCheck);
                return;
            }
        }

        #endregion

        public override void Activate()
        {
            UpdateStatus();
        }
    }

    public class VehicleDefectsMenuItem : MenuItem
    {
        public VehicleDefectsMenuItem()
        {
            Title = Translator.Text("Title");
            Icon = MenuIcons.VehicleChecks;
            // Built once here. With no current vehicle the null-conditional yields null, which
            // string.Format renders as an empty string.
            SubTitle = string.Format(Translator.Text("SubTitle"), VehicleAPI.CurrentVehicle?.VehicleName);
        }
    }
    
    public class HookUpTrailerMenuItem : MenuItem
    {
        public HookUpTrailerMenuItem()
        {
            Icon = MenuIcons.TrailerChange;
            HookUpTrailer = Translator.Text("Title_HookUpTrailer");
            DropTrailer = Translator.Text("Title_DropTrailer");
            CurrentTrailer = Translator.Text("SubTitle_CurrentTrailer");
            ScheduledTrailer = Translator.Text("SubTitle_ScheduledTrailer");
        }

        #region Private Members

        readonly string HookUpTrailer;
        readonly string DropTrailer;
        readonly string CurrentTrailer;
        readonly string ScheduledTrailer;

        #endregion

        /// <summary>
        /// A trailer on the current vehicle context selects drop mode, and the shown ID then comes
        /// from VehicleAPI.CurrentTrailer, so both must refer to a trailer at the same time.
        /// Without one, the item offers hook-up and names the scheduled trailer when that trailer
        /// has a non-empty TrailerID; otherwise the subtitle stays empty.
        /// </summary>
        public void UpdateStatus()
        {
            SubTitle = "";

            if (VehicleStrategy.CurrentVehicleContext != null && VehicleStrategy.CurrentVehicleContext.CurrentTrailer != null)
            {
                Icon = MenuIcons.TrailerDrop;
                Title = DropTrailer;
                var trailer = VehicleAPI.CurrentTrailer;
                SubTitle = string.Format(CurrentTrailer, trailer.TrailerID);
            }
            else
            {
                Icon = MenuIcons.TrailerChange;
                Title = HookUpTrailer;
                var schedTrailer = VehicleAPI.ScheduledTrailer;
                if (schedTrailer != null && !string.IsNullOrEmpty(schedTrailer.TrailerID))
                    SubTitle = string.Format(ScheduledTrailer, schedTrailer.TrailerID);
            }
        }

        public override void Activate()
        {
            UpdateStatus();
        }
    }

    public class TrailerChecksMenuItem : MenuItem
    {
        public TrailerChecksMenuItem()
        {
            Title = Translator.Text("Title");
            Icon = MenuIcons.TrailerChecks;
            TrailerChecked = Translator.Text("SubTitle_TrailerChecked");
            NotChecked = Translator.Text("SubTitle_NotChecked");
        }

        #region Private Members

        readonly string TrailerChecked;
        readonly string NotChecked;

        #endregion

        /// <summary>
        /// No trailer gives an empty subtitle. A trailer that VehicleStrategy reports as unchecked,
        /// or a checked one with no LatestTrailerCheck time, gives the not-checked text. Otherwise
        /// the local check time is shown using the today rule.
        /// </summary>
        public void UpdateStatus()
        {
            var trailer = VehicleAPI.CurrentTrailer;
            SubTitle = "";
            if(trailer == null)
            {
                SubTitle = string.Empty;
                return; 
            }

            if (!VehicleStrategy.TrailerAlreadyChecked(trailer))
            {
                SubTitle = NotChecked;
            }
            else if (VehicleAPI.LatestTrailerCheck == null)
            {
                SubTitle = NotChecked;
            }
            else
            {
                var latestCheck = VehicleAPI.LatestTrailerCheck.Value.ToLocalTime();
                if (latestCheck.Date != Clock.Now.Date)
                {
                    SubTitle = string.Format(TrailerChecked, latestCheck, latestCheck);
                    return;
                }
                else
                {
                    SubTitle = string.Format(TrailerChecked, Translator.Text("SubTitle_Today"), latestCheck);
                    return;
                }
            }
        }

        public override void Activate()
        {
            UpdateStatus();
        }
    }

    public class FuelTakenMenuItem : MenuItem
    {
        public FuelTakenMenuItem()
        {
            Title = Translator.Text("Title");
            Icon = MenuIcons.FuelTaken;
            LastRefuelled = Translator.Text("SubTitle_LastRefuelled");
        }

        #region Private Members

        readonly string LastRefuelled;
        /// <summary>
        /// Read once when the item is constructed, so UpdateStatus keeps using that vehicle even if
        /// VehicleAPI.CurrentVehicle changes later.
        /// </summary>
        Vehicle vehicle = VehicleAPI.CurrentVehicle;

        #endregion

        public void UpdateStatus()
        {
            // With no vehicle, the subtitle is left as it was; with a vehicle but no
            // LastFueledDate, it is cleared.
            if (vehicle != null)
            {
                if (vehicle.LastFueledDate != null)
                {
                    var lastRefuelledDate = vehicle.LastFueledDate.Value.ToLocalTime();
                    if (lastRefuelledDate.Date != Clock.Now.Date)
                    {
                        SubTitle = string.Format(LastRefuelled, lastRefuelledDate, lastRefuelledDate);
                        return;
                    }

                    else
                    {
                        SubTitle = string.Format(LastRefuelled, Translator.Text("SubTitle_Today"), lastRefuelledDate);
                        return;
                    }
                }
                SubTitle = "";
            }
        }

        public override void Activate()
        {
            UpdateStatus();
        }
    }
}
