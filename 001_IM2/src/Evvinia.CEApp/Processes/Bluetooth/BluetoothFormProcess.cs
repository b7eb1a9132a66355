/*
 * Drives the Bluetooth settings screens as a workflow: a listing form leads to its detail form or,
 * when a reboot is needed, through a reboot notice and a message box to Reboot, which stops the
 * application. Each concrete subclass passes its own device manager and its listing and detail
 * form types to the shared constructor. The device manager's reboot event keeps the NeedsReboot
 * flag current. The base class's default loading, update and post-processing steps are overridden
 * as no-ops.
 */
using System;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.Process;
using Evvinia.HHT.Bluetooth;

namespace Evvinia.CEApp.Processes.Bluetooth
{
    public abstract class BluetoothFormProcess: StandardProcessControllerBaseX,
        IBluetoothProcessObserver
    {
        private readonly IBluetoothDeviceManager devices;
        private IBluetoothDevice selectedDevice;
        private bool needsReboot;
        
        public Language.UserErrorMessages UserErrorMessage { get; set; }

        public IBluetoothDeviceManager Devices
        {
            get { return devices; }
        }

        public IBluetoothDevice SelectedDevice
        {
            get { return selectedDevice; }
            set { selectedDevice = value; }
        }

        public bool NeedsReboot
        {
            get { return needsReboot; }
            set { needsReboot = value; }
        }

        protected BluetoothFormProcess(IBluetoothDeviceManager devices, Type listingForm, Type detailForm)
        {
            this.devices = devices;
            // The handler copies each event's value, so the flag reflects the most recent report
            // and can go back to false.
            devices.NeedsReboot += (s, e) => NeedsReboot = e.NeedsReboot;
            // Result 1 from the listing form opens the detail form and result 2 starts the reboot
            // path. The detail form always returns to the listing, and Reboot is the last entry,
            // with no branches.
            flowControl = new WorkBranches 
            {
                WorkBranch.Inst(listingForm)
                    .When(1).Go(detailForm)
                    .When(2).Go<RebootRequiredMessage>(),
                WorkBranch.Inst(detailForm).Next(listingForm),
                WorkBranch.Inst<RebootRequiredMessage>().When(1).Go<DisplayMessageBoxEx>(),
                WorkBranch.Inst<DisplayMessageBoxEx>().Next<Reboot>(),
                WorkBranch.Inst<Reboot>()
            };
        }

        public override void Loading(IProcessControlUI f)
        {
            // Override the default "Standard" behavior of adding =>1 listLabel (which we don't have nor want)...
        }

        protected override void PostProcess()
        {
            // Ditto...
        }

        public override string Name
        {
            // Uses the runtime type, so the printer subclass reports
            // "BluetoothPrinterFormProcess"; ToString returns the same text.
            get { return GetType().Name; }
        }

        public override void Update(IProcessControlUI f)
        {
            // Override the default "Standard" behavior of keying off f.ProcessResult-1...
        }

        public override string ToString()
        {
            return Name;
        }
    }

    class BluetoothHandsfreeFormProcess : BluetoothFormProcess
    {
        /// <summary>
        /// Handsfree variant; it names no preferred menu item.
        /// </summary>
        public BluetoothHandsfreeFormProcess(): base(new BluetoothHandsfreeManager(), typeof(Forms.BluetoothHandsfreeListingForm),
                                                    typeof(Forms.BluetoothHandsfreeDetailForm))
        {
        }

        /// <summary>
        /// For 'preselection' of the menu item to which this process (class) is attached...
        /// </summary>
        /// <returns></returns>
        public override Menu.MenuItem PreferredMenuItem()
        {
            return null;
        }
    }

    public class BluetoothPrinterFormProcess : BluetoothFormProcess
    {
        public BluetoothPrinterFormProcess() : base(new BluetoothPrinterManager(), typeof(Forms.BluetoothPrinterListingForm), typeof(Forms.BluetoothPrinterDetailForm))
        {
        }

        /// <summary>
        /// For 'preselection' of the menu item to which this process (class) should be attached...
        /// </summary>
        /// <returns></returns>
        public override Menu.MenuItem PreferredMenuItem()
        {
            return new ConcreteMenuItems.BluetoothPrintersMenuItem();
        }
    }

    /// <summary>
    /// Stops the application so that the device can be rebooted...
    /// </summary>
    public class Reboot : SimpleProcessControlLogic
    {
        public override void Run()
        {
            AppGlobals.SetStopApplication("Reboot", "Bluetooth");
            // Records the stop request first, then ends the workflow with AbortTask instead of
            // moving on to a next step.
            WorkflowResult = (WorkflowResults)ProcessResults.AbortTask;
        }
    }
}
