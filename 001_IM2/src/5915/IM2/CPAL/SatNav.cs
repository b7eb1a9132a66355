/*
 * Picks the one ISatNav implementation the application uses and exposes it as Instance. The choice
 * is made once, in the static constructor, from the Type and Path values under the SatNav registry
 * key. A missing key or any type other than "COPILOT" leaves the NoSatNavHAL fallback in place.
 * When the chosen implementation reports itself installed, the constructor writes a Base64 stamp
 * of date, device serial and project code into the install folder. It also subscribes
 * SatNavSecurityEvent to logon start and end, and that handler writes a second stamp holding the
 * primary user's details.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

using Evvinia.CEApp.HHT;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.SatNavHAL
{
    public static class SatNav
    {
        public static string Type { get; private set; }
        public static string Path { get; private set; }

        public static ISatNav Instance { get; private set; }

        /// <summary>
        /// On each logon start or end, overwrites _mapInfo2.dat with the current date and time and
        /// the primary user's ID, name and operating site. It does nothing when no primary user is
        /// set, and every exception is swallowed so none reaches the event's caller.
        /// </summary>
        public static void SatNavSecurityEvent(BraneRio.CEvents @event)
        {
            try
            {
                if (Evvinia.CEApp.Processes.UserActivity.UserAPI.PrimaryUser != null)
                {
                    var userid = Evvinia.CEApp.Processes.UserActivity.UserAPI.PrimaryUser.UserID;
                    var username = Evvinia.CEApp.Processes.UserActivity.UserAPI.PrimaryUser.UserName;
                    var opsite = Evvinia.CEApp.Processes.UserActivity.UserAPI.PrimaryUser.OperatingSiteID;

                    var key = string.Format("DT={0} {1} UID={2} UN={3} OS={4}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(), userid, username, opsite);

                    WriteSecurityKey(System.IO.Path.Combine(SatNav.Path, "_mapInfo2.dat"), key);
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs once, before the first use of any SatNav member, so Type, Path and Instance are
        /// settled before anyone reads them.
        /// </summary>
        static SatNav()
        {
            ISatNav instance = new NoSatNavHAL();

            using (var regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\EVVINIA\IM2\SatNav"))
            {
                // With no registry key, both values take their defaults: Type becomes "NONE" and
                // Path becomes empty.
                Type = regKey != null ? (string)regKey.GetValue("Type", "NONE") : "NONE";
                Path = regKey != null ? (string)regKey.GetValue("Path", string.Empty) : string.Empty;

                // Upper-casing lets "CoPilot" or "copilot" in the registry match as well.
                var Mode = Type.ToUpper();
                switch (Mode)
                {
                    case "COPILOT":
                        instance = new CoPilotHAL(Path);
                        break;
                }
            }

            // NoSatNavHAL always reports not installed, so stamping and hooking happen only for a
            // CoPilotHAL whose executable exists.
            if (instance.IsInstalled)
            {
                var key = string.Format("DT={0} {1} SN={2} PR={3}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(), Hardware.Instance.Device.ESN, Program.BaseConfig.ProjectCode);

                WriteSecurityKey(System.IO.Path.Combine(Path, "_mapInfo1.dat"), key);

                global::IM2.MAIN.Events.Span.Logon.Start.AddHandler(SatNavSecurityEvent, "SatNavLogon");
                global::IM2.MAIN.Events.Span.Logon.End.AddHandler(SatNavSecurityEvent, "SatNavLogoff");
            }

            Instance = instance;
        }

        /// <summary>
        /// Writes the Base64 form of data's ASCII bytes, replacing any existing file. It returns
        /// false without writing when the target file's folder does not exist.
        /// </summary>
        static bool WriteSecurityKey(string file, string data)
        {
            bool Written = false;
            
            if (Directory.Exists(System.IO.Path.GetDirectoryName(file)))
            {
                var ConvertedData = Convert.ToBase64String(Encoding.ASCII.GetBytes(data));

                using (StreamWriter sw = new StreamWriter(file, false, Encoding.ASCII))
                {
                    sw.Write(ConvertedData);
                }
                Written = true;
            }

            return Written;
        }

        /// <summary>
        /// Reverses WriteSecurityKey by decoding the Base64 text back to ASCII. A missing file
        /// returns false with data empty, and text that is not valid Base64 throws FormatException.
        /// </summary>
        private static bool ReadSecurityKey(string file, out string data)
        {
            bool read = false;
            data = "";

            if (File.Exists(file))
            {
                using (StreamReader sr = new StreamReader(file))
                {
                    var sdata = sr.ReadToEnd();
                    var decode = Convert.FromBase64String(sdata);
                    data = Encoding.ASCII.GetString(decode, 0, decode.Length);
                }
                read = true;
            }

            return read;
        }

    }
}
