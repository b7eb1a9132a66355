/*
 * Drives the CoPilot navigation program through its SDK's ALK and Msg calls to implement ISatNav.
 * Start first refreshes the installed user.cfg from the configuration folder, then launches
 * CoPilot and connects messaging, with retries. Without a post code it just shows the map. With a
 * post code it sends a one-stop GB trip and blocks until the SDK callback OnTripAdd reports
 * whether the address was found. StartAndNavigate and OnTripAdd share tripID, AddressFound and
 * callBackFinishedEvent, so the callback must set its results before it signals the event.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;
using SDK;
using System.ComponentModel;
using System.Threading;


namespace Evvinia.CEApp.SatNavHAL
{
    public class CoPilotHAL : ISatNav
    {
        /// <summary>
        /// IsInstalled looks for this executable name in the installation folder.
        /// </summary>
        private const string ProcessName = "Copilot.exe";

        #region Properties

        private string InstallationPath { get; set; }
        /// <summary>
        /// Folder holding the configuration copy of user.cfg that CopyConfigIfOutdated pushes into
        /// the installation folder.
        /// </summary>
        private string CannedConfigPath { get; set; }

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(CoPilotHAL));
        #endregion

        #region ISatNav Members
        public delegate void DelegateAddItem(ListViewItem item);

        /// <summary>
        /// Holds -1 when no trip is pending. StartAndNavigate sets it after sending a trip, and
        /// OnTripAdd resets it after deleting that trip's parser.
        /// </summary>
        private long tripID = -1;
        /// <summary>
        /// Starts unsignalled. StartAndNavigate resets it before each trip and then waits on it
        /// with no timeout, so it stays blocked until OnTripAdd sets it.
        /// </summary>
        private ManualResetEvent callBackFinishedEvent = new ManualResetEvent(false);
        private bool AddressFound = false;
        /// <summary>
        /// Held in a field so the callback delegate stays referenced after StartAndNavigate
        /// returns.
        /// </summary>
        private Msg.delCallback delOnTripAdd;

        public CoPilotHAL(string installationPath)
        { InstallationPath = installationPath;
          CannedConfigPath = Path.Combine(AppFolders.ConfigurationFileFolder, "Copilot");
        }

        /// <summary>
        /// Returns true only when CoPilot starts and connects and, when a post code is given, that
        /// address is found. A null or empty post code just opens the look-ahead map.
        /// </summary>
        public bool Start(string postCode)
        {
            CopyConfigIfOutdated();
            if (string.IsNullOrEmpty(postCode))
            {
                if (startCoPilot())
                {
                    Msg.Msg_SendGenericData(14, 4, -1, -1); //SW_SHOWMAPAHEAD   Shows the map looking ahead from gps position with gps profiles on
                    Msg.Msg_SendWindowMode((int)Msg.AppMessage.APP_SETWNDMODE, -1); //open 2d map mode     APP_SETWNDMODE_3DMAP
                    return true;
                }
            }
            else
            {
                return StartAndNavigate(postCode);  
            }

            return false;
        }

        public void FactoryReset()
        {
        }

        #endregion

        /// <summary>
        /// Copies the configuration user.cfg over the installed one when the installed copy is
        /// missing or has an older write time, and does nothing when the configuration copy is
        /// missing. The installed copy's read-only flag is cleared first so the overwriting
        /// File.Copy can replace it. The flag stays cleared even when no copy follows.
        /// </summary>
        private void CopyConfigIfOutdated()
        {
            var LiveCfg = Path.Combine(CannedConfigPath, "user.cfg");
            var LiveExists = File.Exists(LiveCfg);

            var InstallationCfg = Path.Combine(InstallationPath, "user.cfg");
            bool InsExists = File.Exists(InstallationCfg);

            if (LiveExists)
            {
                var UpdateConfig = false;

                if (!InsExists) UpdateConfig = true; // update the configuration in this folder if the installation one doesn't exist

                else
                {
                    //remove the readonly flag from installation config file
                    System.IO.FileInfo fi = new FileInfo(InstallationCfg);
                    fi.Attributes &= ~FileAttributes.ReadOnly;

                    // For example, a configuration copy written at 10:05 replaces an installed one
                    // written at 10:00, while equal times leave the installed copy alone.
                    UpdateConfig = (File.GetLastWriteTime(LiveCfg) > File.GetLastWriteTime(InstallationCfg)); //update the installation config file  
                }
                if (UpdateConfig)
                {
                    File.Copy(LiveCfg, InstallationCfg, true);
                }
            }
        }

        private bool StartAndNavigate(string postCode)
        {
            if (startCoPilot())
            {  
                long lTripID = 0; 
                // Only the country and the post code carry values; the company, profile, city and
                // house number are passed as null.
                byte[] pCompanyName = null, pProfile = null, pCity = null, pNumber = null, pPostcode = null, pCountry = Util.ConvertString("GB");

                pPostcode = Util.ConvertString(postCode.Trim());
                // Cleared before the trip is sent so a signal left over from an earlier trip
                // cannot release the wait early.
                callBackFinishedEvent.Reset(); 
                lTripID = Msg.Msg_TripLoad((int)Msg.GO_TripTypes.GO_TRIPTYPE_MULTISTOP, 0, (uint)Msg.GO_QueryArrayFlags.GO_QUERYARRAYFLAG_GEOCODE);
                delOnTripAdd = new Msg.delCallback(OnTripAdd);
                // The load-finished callback is registered before the stop is added and the trip
                // is sent, so the resulting event reaches OnTripAdd.
                Msg.Msg_SetCallback((uint)Msg.GoParserEvents.GO_QUADRANTEVENT_LOAD_FINISHED, delOnTripAdd, Util.ConvertString("MultiTrip AddStop"), Msg.callingConvention.convention_stdcall);
                Msg.Msg_TripAddStopWithHouseNum((int)lTripID, null, pCompanyName, pProfile, pCity, pCountry, pPostcode, pNumber, 0, 0, (uint)Msg.GO_QueryArrayFlags.GO_QUERYARRAYFLAG_GEOCODE, null, null, null, 1); //TripID
                Msg.Msg_SendTrip((int)lTripID, -1, -1, (uint)Msg.GO_QueryArrayFlags.GO_QUERYARRAYFLAG_GEOCODE);
                // Recorded so OnTripAdd can delete this trip's parser.
                tripID = lTripID;
                // Execution resumes only after OnTripAdd has set AddressFound.
                callBackFinishedEvent.WaitOne();

                if (!AddressFound)
                {
                    return false;
                }

                Msg.Msg_SendGenericData(14, 4, -1, -1); //SW_SHOWMAPAHEAD   Shows the map looking ahead from gps position with gps profiles on
                Msg.Msg_SendWindowMode((int)Msg.AppMessage.APP_SETWNDMODE, -1); //open 2d map mode     APP_SETWNDMODE_3DMAP
                return true;
            }

            return false;
        }

        /// <summary>
        /// Makes up to three attempts to start CoPilot and get its SDK connected, and returns
        /// whether a connection was made. Any ALK_StartCoPilot error other than -2009 ends the
        /// method at once with false. A failed Msg_StartUp or a failed connection each count as one
        /// attempt.
        /// </summary>
        private bool startCoPilot()
        {
            log.Info("Starting CoPilot");

            bool success = false;
            bool Connected = false;
            int Attempts = 0;  //Attempts are what we should places the retry count in (and 0 index as relevant for this section).
            do
            {
              statusUpdate("Starting CoPilot...");
              long result = Msg.ALK_StartCoPilot(Util.ConvertString(InstallationPath), false, null, 0);
              if (result < 0 && result != -2009) //-2009 SDK not connected.. - ie MSG system failed to start not CoPilot
              {
                log.Warn("Error during CoPilot Startup");
                statusUpdate("Error in ALK_StartCoPilot - Code: " + result);
                return false; //sdk initiation fail is catastrophic - copilot is running but wont run sdk
              }
              else { log.Info("CoPilot successfully started"); }
              // Marks CoPilot as started, so a later connection failure shuts it down before the
              // next attempt.
              success = true; //if we got here then CoPilot is started

              statusUpdate("Starting Messaging...");
              // Preset to a positive value so messaging that is already running passes the failure
              // check below.
              result = 1;  // Might not need to start messaging if alreads running
              if (Msg.Msg_HasStarted() > 0)
              {
                log.Info("CoPilot Messaging already started");
                statusUpdate("Messaging Already Started");
              }
              else
              {
                log.Info("CoPilot Messaging starting up");
                result = Msg.Msg_StartUp(null, null, true, true, true, Msg.callingConvention.convention_default);
              }
              if (result <= 0)
              {
                log.Warn("CoPilot Messaging startup failed");
                statusUpdate("Msg_StartUp function failed - Code: " + result);
                Attempts++;
              }
              else
              {
                statusUpdate("Checking SDK Connected...");
                int Retries = 0;
                result = Msg.Msg_IsConnected();
                // Polls up to ten more times, 3 seconds apart, so an attempt waits about 30
                // seconds before giving up on the connection.
                while (result <= 0 && Retries < 10)
                {
                  log.Warn("CoPilot SDK not connected retrying");
                  result = Msg.Msg_IsConnected(); Retries++; Thread.Sleep(3000);
                }
                if (result <= 0)                                                                  
                {
                  log.Warn("CoPilot SDK unable to connect");
                  statusUpdate("Msg_IsConnected Failed - Check config files");

                  if (Attempts < 3)
                  {
                    Attempts++;
                    log.Warn("CoPilot failed to startup retrying...");

                    // Both CoPilot and messaging are shut down so the next pass starts each of
                    // them from scratch.
                    if (success)
                    {
                      log.Info("Shutting down CoPilot");
                      success = false;
                      Msg.ALK_ExitCoPilot(0);
                      Msg.Msg_ShutDown();
                      Thread.Sleep(3000);
                    }
                  }
                }
                else
                {
                  log.Info("CoPilot SDK successfully connected");
                  statusUpdate("SDK is connected with CoPilot");
                  Connected = true;
                }
              }
            }
            while (!Connected && Attempts < 3);
            return Connected;
        }

        /// <summary>
        /// SDK callback for the trip's load-finished event. It parses the multistop data and treats
        /// a non-zero pointer to the stop just added as a found address, then deletes the trip
        /// parser and resets tripID. The event is set last, so the waiting StartAndNavigate reads
        /// an AddressFound value that is already final.
        /// </summary>
        private void OnTripAdd(uint pData, uint bytes)
        {
            uint pMutiStop;
            uint pData1;
            int type;

            pMutiStop = (uint)Msg.Msg_MultiStopParse(pData, bytes);  // uint pointer to parsed data
            Msg.Msg_MultiStopGetHeader(pMutiStop, out type, out pData1); //get pointer for data just added (otherwise pData contains the last element)

            //get details item that was added
            if (pData1 > 0)
            {
                // outcodes
                int pPostcodeLen, pPostcodeCheckDigit;

                // get details
                byte[] pAddress = new byte[128], pHouseNumber = new byte[128], pCity = new byte[128], pCountry = new byte[128], pPostcode = new byte[128];
                // Reads the first stop's details into 128-byte buffers, each with its size passed
                // alongside.
                Msg.Msg_MultiStopGetDetails(pMutiStop, 0, pAddress, 128, pHouseNumber, 128, pCity, 128, pCountry, 128,
                 pPostcode, 128, out pPostcodeLen, out pPostcodeCheckDigit);

                AddressFound = true;
            }
            else
            {
                AddressFound = false;
            }

            if (tripID != -1)
            {
                Msg.Msg_ParserDelete((int)tripID);
            }

            tripID = -1;
            callBackFinishedEvent.Set();
        }
        private void statusUpdate(string s)
        {
        }

        #region ISatNav Members


        public bool IsInstalled
        {
            // Only the presence of Copilot.exe in the installation folder is checked.
            get { return File.Exists(Path.Combine(InstallationPath, ProcessName)); }
        }

        #endregion
    }
}
