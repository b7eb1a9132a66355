/*
 * Single wrapper around the ScanHAL device calls. Setting changes from this class's properties and
 * from Decoders become ScannerCommand objects in a pending list. SyncScanner applies them on the
 * calling thread or on a new thread, but does nothing while bulk mode is on, so changes pile up
 * until EndBulkConfiguration. A mutex makes a flush wait for any flush already running. Scans
 * arrive as a window message to a hidden ScanWindow, which reads the last scan and raises OnScan.
 * Errors are wrapped in ScannerException and handled by HandleUnexpectedException.
 */
using System;
using System.Collections;
using System.Threading;
using Microsoft.WindowsCE.Forms;

namespace Evvinia.WindowsCE.ScanningCF2
{
    public class Scanner
    {
        const string SCANNER_EXCEPTION = "Unhandled Scanner Exception";

        /// <summary>
        /// Created on the first call to getScanner; the constructor is private, so getScanner is
        /// the only way to get an instance.
        /// </summary>
        private static Scanner theSingleton;
        private ScanWindow theScanWindow;
        /// <summary>
        /// While true, SyncScanner leaves commands in thePendingSettings instead of applying them.
        /// </summary>
        private bool inBulkMode;
        private Thread theBackgroundThread;
        /// <summary>
        /// Makes a flush wait while another flush holds the mutex; SyncScanner waits on it too
        /// before deciding whether to flush.
        /// </summary>
        private Mutex theMutex;
        private OnScannerSettingsUpdated theSettingsUpdatedDelegate;
        private static OnScannerExeption theUserScannerExceptionDelegate;
        private ScanVolume theVolume;
        private ScannerUpdateType m_updateType;
        public ScanDecoders Decoders;

        /// <summary>
        /// When no user delegate is set, the wrapped exception is thrown to the caller; otherwise
        /// it goes to the delegate with a null sender, and execution continues after the catch.
        /// </summary>
        private static void HandleUnexpectedException(Exception e)
        {
            ScannerException scannerException = new ScannerException(SCANNER_EXCEPTION, e);

            if (theUserScannerExceptionDelegate == null)
            {
                throw scannerException;
            }
            else
            {
                theUserScannerExceptionDelegate(null, scannerException);
            }
        }

        /// <summary>
        /// Locked both when adding and when flushing, so a command added during a flush waits until
        /// the list is cleared.
        /// </summary>
        private ArrayList thePendingSettings = new ArrayList();
        /// <summary>
        /// Null until PickListMode is set; the device is never read to fill it.
        /// </summary>
        private bool? thePickListMode = null;

        /// <summary>
        /// The mutex is created owned by this thread and released at once, so it starts free for
        /// the first SyncScanner.
        /// </summary>
        private Scanner()
        {
            if (!initialised)
            {
                Initialise();
            }

            // initialise mutex
            theMutex = new Mutex(true);
            theMutex.ReleaseMutex();

            // initialise the decoders
            Decoders = new ScanDecoders(new OnScannerSettingChanged(OnValueChanged));
        }

        /// <summary>
        /// Field initialisers run before the constructor body, so this is already false when the
        /// constructor tests it.
        /// </summary>
        private bool initialised = false;
        /// <summary>
        /// Disabling all decoders right after device initialisation leaves every symbology off.
        /// That matches the false default of Symbology.Enabled. The window is created only once:
        /// its constructor registers it, and after a Shutdown it is registered again here.
        /// initialised becomes true only when every step succeeds.
        /// </summary>
        public void Initialise()
        {            
            if(!initialised)
            {
                try
                {
                    ScanHAL.SCN_InitialiseDevice();
                    ScanHAL.SCN_DisableAllDecoders();
                    if (theScanWindow == null)
                    {
                        theScanWindow = new ScanWindow();
                    }
                    else
                    {
                        ScanHAL.SCN_SetTargetWnd(theScanWindow.Hwnd);
                    }
                    initialised=true;
                }
                catch(Exception e)
                {
                    HandleUnexpectedException(e);
                }
            }
        }

        /// <summary>
        /// Uninitialises the device but keeps the window, so a later Initialise can register the
        /// same window again.
        /// </summary>
        public void Shutdown()
        {
            if(initialised)
            {
                try
                {
                    ScanHAL.SCN_UnInitialiseDevice();
                    initialised=false;
                }
                catch(Exception e)
                {
                    HandleUnexpectedException(e);
                }
            }
        }

        public static Scanner getScanner()
        {
            if (theSingleton == null)
            {
                theSingleton = new Scanner();
            }

            return theSingleton;
        }

        /// <summary>
        /// Every change is queued and then synced synchronously. Outside bulk mode it is applied
        /// before this returns; in bulk mode it only waits in the list.
        /// </summary>
        public void OnValueChanged(Object source, ScannerCommand e)
        {
            try
            {
                // keep a list of the pending settings
                lock (thePendingSettings)
                {
                    thePendingSettings.Add(e);
                }

                // synchronise the scanner
                SyncScanner(ScannerUpdateType.UpdateSynchronously);
            }
            catch(Exception ex)            
            {
                HandleUnexpectedException(ex);
            }
        }

        public void BeginBulkConfiguration()
        {
            try
            {
                inBulkMode = true;
            }
            catch(Exception ex)
            {
                HandleUnexpectedException(ex);
            }
            
        }

        /// <summary>
        /// Flushes on a background thread and then calls the settings-updated delegate at once, so
        /// listeners may run before the queued commands have reached the device.
        /// </summary>
        public void EndBulkConfiguration()
        {
            try
            {
                inBulkMode = false;
                SyncScanner(ScannerUpdateType.UpdateAsynchronously);
                if (theSettingsUpdatedDelegate != null)
                {
                    theSettingsUpdatedDelegate(null, null);
                }
            }
            catch(Exception ex)
            {
                HandleUnexpectedException(ex);
            }
        }

        public bool InBulkConfigurationMode()
        {
            return inBulkMode;
        }

        private enum ScannerUpdateType
        {
            UpdateSynchronously,
            UpdateAsynchronously
        }

        /// <summary>
        /// Waiting on the mutex and releasing it straight away lets any flush in progress finish
        /// first, without holding the mutex here. The asynchronous branch starts a new thread for
        /// each call, and Sleep(0) yields so that thread can start.
        /// </summary>
        private void SyncScanner(ScannerUpdateType updateType)
        {
            try
            {
                // wait until all updates are completed
                theMutex.WaitOne();
                theMutex.ReleaseMutex();

                m_updateType = updateType;


                if (!InBulkConfigurationMode())
                {
                    if (updateType == ScannerUpdateType.UpdateAsynchronously)
                    {
                        theBackgroundThread = new Thread(new ThreadStart(FlushSettings));
                        theBackgroundThread.Start();
                        Thread.Sleep(0);
                    }
                    else
                    {
                        FlushSettings();
                    }
                }

            }
            catch(Exception ex)
            {
                HandleUnexpectedException(ex);
            }
        }

        /// <summary>
        /// Commands are applied in the order they were queued. If one throws, the list is not
        /// cleared, so it and the ones after it stay queued and are sent again on the next flush.
        /// </summary>
        private void FlushSettings()
        {
            try
            {
                theMutex.WaitOne();
                try
                {
                    lock (thePendingSettings)
                    {
                        foreach (ScannerCommand updateCommand in thePendingSettings)
                        {
                            updateCommand.UpdateScanner();
                        }
                        thePendingSettings.Clear();
                    }
                }
                finally
                {
                    theMutex.ReleaseMutex();
                }
            }
            catch(Exception ex)
            {
                HandleUnexpectedException(ex);
            }
        }

        #region Methods - setting up the event inside the MessageWindow

        /// <summary>
        /// Handlers are attached to the delegate on the window's handler, so they run when the scan
        /// message arrives at that window.
        /// </summary>
        public void AddOnScanEventListener(OnScanEventHandler eventHandler)
        {
            try
            {
                theScanWindow.scnHandler.OnScan += eventHandler;
            }
            catch(Exception ex)
            {
                HandleUnexpectedException(ex);
            }
        }

        public void RemoveOnScanEventListener(OnScanEventHandler eventHandler)
        {
            try
            {
                theScanWindow.scnHandler.OnScan -= eventHandler;
            }
            catch(Exception ex)
            {
                HandleUnexpectedException(ex);
            }
        }               

        public void AddOnSettingsUpdatedEventListener(OnScannerSettingsUpdated aDelegate)
        {
            try
            {
                theSettingsUpdatedDelegate += aDelegate;
            }
            catch(Exception ex)
            {
                HandleUnexpectedException(ex);
            }
        }

        public void RemoveOnSettingsUpdatedEventListener(OnScannerSettingsUpdated aDelegate)
        {
            try
            {
                theSettingsUpdatedDelegate -= aDelegate;
            }
            catch(Exception ex)
            {
                HandleUnexpectedException(ex);
            }
        }

        /// <summary>
        /// Clears both scan listeners and settings-updated listeners in one step.
        /// </summary>
        public void RemoveAllEventHandlers()
        {
            try
            {
                theScanWindow.scnHandler.OnScan = null;
                theSettingsUpdatedDelegate=null;
            }
            catch(Exception ex)
            {
                HandleUnexpectedException(ex);
            }
        }
                
        /// <summary>
        /// Assigning BarcodeScanned does the work: any assigned value fetches the last scan from
        /// ScanHAL and raises OnScan if a handler is attached, and the value itself is ignored.
        /// </summary>
        internal class ScanEventHandler
        {
            public OnScanEventHandler OnScan = null;
            public bool BarcodeScanned
            {
                set
                {
                    string aBarcode;
                    string aSymbology;
        
                    ScanHAL.SCN_GetLastScanDetails(out aBarcode, out aSymbology);
                    ScanEventArgs scanEventArgs = new ScanEventArgs(aBarcode, aSymbology);
                    if (OnScan != null)
                    {
                        OnScan(this, scanEventArgs);
                    }
                }
            }
        }

        internal class ScanWindow : MessageWindow
        {
            public const int WM_USER = 0x0400;
            /// <summary>
            /// 0x0400 plus 567 gives 1591; WndProc checks incoming messages against this id.
            /// </summary>
            public const int WM_SCAN_EVENT = WM_USER + 567;
            	                    		            			            	                        
            public ScanEventHandler scnHandler = new ScanEventHandler();            

            public ScanWindow()
            {    
                try
                {
                    ScanHAL.SCN_SetTargetWnd(this.Hwnd);
                }
                catch(Exception ex)
                {
                    HandleUnexpectedException(ex);
                }
            }

            /// <summary>
            /// The scan message triggers the handler and is then still passed to the base WndProc,
            /// like every other message.
            /// </summary>
            protected override void WndProc (ref Microsoft.WindowsCE.Forms.Message msg)
            {	
                int theMessage = msg.Msg;

                if(theMessage == WM_SCAN_EVENT)
                {                   
                    scnHandler.BarcodeScanned=true;                                 
                }
                base.WndProc (ref msg);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// The getter reads the state from the device each time rather than caching it. The setter
        /// goes through OnValueChanged, so in bulk mode a new state is not applied until
        /// EndBulkConfiguration. Both initialise the device first if needed.
        /// </summary>
        public bool Enabled
        {
            get
            {                
                if(!initialised)
                {
                    Initialise();
                }

                try
                {
                    bool theState = Convert.ToBoolean(ScanHAL.SCN_DeviceEnabled());
                    return theState;
                }
                catch(Exception ex)
                {
                    HandleUnexpectedException(ex);
                    return false;
                }                
            }
            set
            {
                if(!initialised)
                {
                    Initialise();
                }

                try
                {
                    if (value)     
                    {
                        this.OnValueChanged(this, new ScannerEnabledCommand(true));
                    }
                    else
                    {
                        this.OnValueChanged(this, new ScannerEnabledCommand(false));
                    }
                }
                catch(Exception ex)
                {
                    HandleUnexpectedException(ex);
                }
            }
        }
        
        /// <summary>
        /// The stored value is sent as its ToString text under Device/Volume, and the command
        /// upper-cases it.
        /// </summary>
        public ScanVolume Volume
        {
            get
            {
                return theVolume;
            }
            set
            {
                theVolume = value;
                this.OnValueChanged(this, new ScannerGeneralCommand("Device", "Volume", value.ToString()));
            }
        }

        /// <summary>
        /// A true value is sent as "True", which ScannerGeneralCommand upper-cases to "TRUE".
        /// </summary>
        public bool? PickListMode
        {
            get
            {
                return thePickListMode;
            }
            set
            {
                thePickListMode = value;
                this.OnValueChanged(this, new ScannerGeneralCommand("Device", "PickList", value.ToString()));
            }
        }
        #endregion


        /// <summary>
        /// Unlike Enabled, this does not call Initialise first.
        /// </summary>
        public void SoftTrigger()
        {
            ScanHAL.SCN_SoftTrigger(1);
        }

    }
}
