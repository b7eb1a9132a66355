/*
 * Keeps the radio profile the device is set to and uses it to work out and cache the network route
 * to the server. GetNetworkRoute probes the internal, then the external base URL of
 * Program.BaseConfig with a timed TCP connect, each only when its radio bit is set in the profile.
 * It keeps the answer for five seconds, and SetCurrentProfile and ResetNetworkRadios expire that
 * answer early. GetRadioData reports the profile, a local IPv4 address and the last traffic
 * indication as XML. The sync lock guards the cached route and its time.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using Evvinia.CEApp;

namespace Evvinia.WindowsCE.RadioManager
{
    /// <summary>
    /// The device's radios (Wi-Fi, mobile data, phone, Bluetooth) and the network route to the IM2 server. The
    /// radios are switched by profile; the route is the connection of this machine: Internal when the configured
    /// internal server answers over the Wi-Fi radio, External when the external server answers over the mobile radio.
    /// </summary>
    public static class RadioManager
    {
        /// <summary>
        /// Bit flags, combined with |; AllOff, AirplaneMode and FlightMode all equal 0, every radio
        /// off.
        /// </summary>
        [Flags]
        public enum RadioProfile
        {
            AllOff = 0,
            AirplaneMode = AllOff,
            FlightMode = AllOff,
            WLAN = 0x01,
            WWAN = 0x02,
            Phone = 0x04,
            Bluetooth = 0x08
        }

        // Releases of the client name the routes either by server (Internal/External) or by radio (GPRS/WIFI).
        public enum NetworkRoute
        {
            None,
            Internal,
            GPRS = Internal,
            External,
            WIFI = External,
            ExternalConnection = External
        }

        public enum NetworkTraffic
        {
            None,
            Off,
            Receiving,
            MulitpleSent
        }

        private const int ConnectTimeoutMs = 2000;
        private static readonly TimeSpan RouteLifetime = TimeSpan.FromSeconds(5);
        private static readonly object sync = new object();

        /// <summary>
        /// Every radio starts on, so both routes may be probed before any profile is set.
        /// </summary>
        private static RadioProfile currentProfile = RadioProfile.WLAN | RadioProfile.WWAN | RadioProfile.Phone | RadioProfile.Bluetooth;
        private static NetworkRoute lastRoute = NetworkRoute.None;
        /// <summary>
        /// MinValue marks the cached route as expired, so setting it makes the next GetNetworkRoute
        /// probe again.
        /// </summary>
        private static DateTime lastRouteTime = DateTime.MinValue;
        private static NetworkTraffic traffic = NetworkTraffic.None;

        public static RadioProfile GetCurrentProfile()
        {
            return currentProfile;
        }

        public static void SetCurrentProfile(RadioProfile profile)
        {
            lock (sync)
            {
                currentProfile = profile;
                lastRouteTime = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Switches the network radios off and on again: the route is looked up afresh.
        /// </summary>
        public static void ResetNetworkRadios()
        {
            lock (sync)
            {
                lastRouteTime = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Only stored here; GetRadioData writes it out as its traffic element.
        /// </summary>
        public static void IndicateNetworkTraffic(NetworkTraffic networkTraffic)
        {
            traffic = networkTraffic;
        }

        public static bool IsServiceStarted()
        {
            return true;
        }

        public static Version GetServiceVersion()
        {
            return typeof(RadioManager).Assembly.GetName().Version;
        }

        public static NetworkRoute GetNetworkRoute()
        {
            lock (sync)
            {
                // Example: a route found at time t is returned unchanged until t + 5 s, and a None
                // result is cached the same way.
                if (DateTime.UtcNow - lastRouteTime < RouteLifetime)
                {
                    return lastRoute;
                }
            }

            // The probes run outside the lock, so two callers may probe at once; whichever
            // finishes later has its result cached.
            NetworkRoute route = NetworkRoute.None;
            RadioProfile profile = currentProfile;
            if (Program.BaseConfig != null)
            {
                // Internal is tried first and wins if it answers. Each probe can wait up to 2000
                // ms, so with both radios on and no server answering, a call blocks for about 4 s.
                // Without BaseConfig the route stays None.
                if ((profile & RadioProfile.WLAN) != 0 && Answers(Program.BaseConfig.ActiveSettings.InternalBaseURL))
                {
                    route = NetworkRoute.Internal;
                }
                else if ((profile & RadioProfile.WWAN) != 0 && Answers(Program.BaseConfig.ActiveSettings.ExternalBaseURL))
                {
                    route = NetworkRoute.External;
                }
            }

            lock (sync)
            {
                lastRoute = route;
                lastRouteTime = DateTime.UtcNow;
            }
            return route;
        }

        /// <summary>
        /// True when the server of <paramref name="url"/> accepts a connection.
        /// </summary>
        private static bool Answers(string url)
        {
            Uri uri;
            // Empty or relative URLs count as not answering. The port comes from the URI, so a URL
            // without one uses its scheme's default, such as 80 for http.
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                return false;
            }

            try
            {
                using (TcpClient client = new TcpClient())
                {
                    IAsyncResult connecting = client.BeginConnect(uri.Host, uri.Port, null, null);
                    // A timeout gives false; a refused connection makes EndConnect throw, and the
                    // catch turns that into false.
                    if (!connecting.AsyncWaitHandle.WaitOne(ConnectTimeoutMs, false))
                    {
                        return false;
                    }
                    client.EndConnect(connecting);
                    return client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// State of the radios as XML: radiodata/{wlan,mobile,cradle}/{enabled,sig,ip}, mobile/operator, bluetooth/enabled.
        /// The Wi-Fi radio carries this machine's network address.
        /// </summary>
        public static string GetRadioData()
        {
            RadioProfile profile = currentProfile;
            bool wlan = (profile & RadioProfile.WLAN) != 0;
            // An address is looked up only when the Wi-Fi bit is set; if one is found the wlan
            // signal is 100, otherwise 0.
            string address = wlan ? LocalAddress() : string.Empty;

            StringBuilder xml = new StringBuilder();
            // Example output with all radios on:
            // <radiodata><wlan><enabled>true</enabled><sig>100</sig><ip>…</ip></wlan>…<traffic>None</traffic></radiodata>.
            // The mobile signal, address and operator are always 0 or empty, and the cradle always
            // reports disabled.
            using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("radiodata");
                WriteRadio(writer, "wlan", wlan, address.Length > 0 ? "100" : "0", address);
                writer.WriteStartElement("mobile");
                writer.WriteElementString("enabled", XmlConvert.ToString((profile & RadioProfile.WWAN) != 0));
                writer.WriteElementString("sig", "0");
                writer.WriteElementString("ip", string.Empty);
                writer.WriteElementString("operator", string.Empty);
                writer.WriteEndElement();
                WriteRadio(writer, "cradle", false, "0", string.Empty);
                writer.WriteStartElement("bluetooth");
                writer.WriteElementString("enabled", XmlConvert.ToString((profile & RadioProfile.Bluetooth) != 0));
                writer.WriteEndElement();
                writer.WriteElementString("traffic", traffic.ToString());
                writer.WriteEndElement();
            }
            return xml.ToString();
        }

        private static void WriteRadio(XmlWriter writer, string name, bool enabled, string signal, string address)
        {
            writer.WriteStartElement(name);
            writer.WriteElementString("enabled", XmlConvert.ToString(enabled));
            writer.WriteElementString("sig", signal);
            writer.WriteElementString("ip", address);
            writer.WriteEndElement();
        }

        private static string LocalAddress()
        {
            // Returns the first IPv4 address of the first adapter that is up and not loopback,
            // whichever adapter that is; if there is none, the result is an empty string.
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.OperationalStatus != OperationalStatus.Up || adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                foreach (UnicastIPAddressInformation unicast in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (unicast.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return unicast.Address.ToString();
                    }
                }
            }
            return string.Empty;
        }
    }
}
