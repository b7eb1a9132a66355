/*
 * Turns short format keys into display text about the device's radio connections and communication
 * profiles, acting as a composite-format provider. Format dispatches on the key. It reads profile
 * names from the translated labels set up in the constructor, and it reads radio state from an XML
 * snapshot that GetXMLData fetches afresh for each key that needs it. The argument only has to be
 * a non-null string, and its content is otherwise ignored. An unknown key, a non-string argument
 * or an unavailable snapshot all yield an empty string.
 */
using System;
using System.Text;

using System; 
using System.Text; 
using Evvinia.CEApp;
using System.Xml;
using log4net;

namespace Evvinia.CEApp.FormatProviders
{
    internal class ConnectivityFmtProv : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Translated labels filled once in the constructor; the three profile names feed
        /// ProfileDisplayName and the rest are the words substituted into Format's output.
        /// </summary>
        public readonly string InternalProfileName;
        public readonly string ExternalProfileName;
        public readonly string FlightProfileName;
        public readonly string WLANName;
        public readonly string GPRSName;
        public readonly string NoConnection;
        public readonly string OnText;
        public readonly string OffText;
        public readonly string NAText;

        public ConnectivityFmtProv()
        {
            InternalProfileName = string.Empty;
            ExternalProfileName = string.Empty;
            FlightProfileName = string.Empty;

            // All labels are looked up through the translator obtained for this class's own type
            // name, so they share that name as their group.
            ITranslator ts = TranslatorFactory.ForName(this.GetType().Name);
            InternalProfileName = ts.Translate("InternalProfile", "Internal");
            ExternalProfileName = ts.Translate("ExternalProfile", "External");
            FlightProfileName = ts.Translate("FlightProfile", "Flight");

            WLANName = ts.Translate("WLANName", "wlan");
            GPRSName = ts.Translate("GPRSName", "mobile");
            NoConnection = ts.Translate("NoConnection", "no connection");
            OnText = ts.Translate("OnText", "On");
            OffText = ts.Translate("OffText", "Off");
            NAText = ts.Translate("NAText", "N/A");
        }

        /// <summary>
        /// Returns itself for every requested type, so string.Format, which asks for an
        /// ICustomFormatter, routes each placeholder to Format below.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            return this; // Usually the provider and formatter are both 'this'
        }

        /// <summary>
        /// format is the key after the colon in a placeholder such as {0:wifistatus}, and arg is
        /// that placeholder's value.
        /// </summary>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            
            string stringFormat = string.Empty;
            // Only a string argument passes this check; a null or non-string value skips every key
            // and gives an empty result.
            string fmt = arg as string;

            if (fmt != null)
            {
                XmlDocument peerData;

                if (fmt != null)
                {
                    // Each radio-backed branch fetches a fresh snapshot and leaves the result
                    // empty when GetXMLData returns null.
                    switch (format)
                    {
                        case "internal":
                            stringFormat = ProfileDisplayName("Internal");
                            break;

                        case "external":
                            stringFormat = ProfileDisplayName("External");
                            break;

                        case "flight":
                            stringFormat = ProfileDisplayName("Flight");
                            break;

                        case "profile":
                            // Shows whatever profile CommsProfile reports as current, mapped to
                            // its translated label when it is one of the three known names.
                            stringFormat = ProfileDisplayName(CommsProfile.CurrentProfile);
                            break;

                        case "wifisig":
                        case "mobilesig":
                        case "cradlesig":
                            peerData = GetXMLData();
                            if (peerData != null)
                            {
                                // The snapshot must contain every node read here, whichever of the
                                // three keys was asked for, and each enabled node must hold text
                                // Boolean.Parse accepts, True or False in any letter case.
                                bool wlanEnabled = Boolean.Parse(peerData.SelectSingleNode("radiodata/wlan/enabled").InnerText);
                                bool mobileEnabled = Boolean.Parse(peerData.SelectSingleNode("radiodata/mobile/enabled").InnerText);
                                string wlanSig = peerData.SelectSingleNode("radiodata/wlan/sig").InnerText;
                                string mobileSig = peerData.SelectSingleNode("radiodata/mobile/sig").InnerText;

                                switch (format)
                                {
                                    // An enabled radio shows its raw signal text with a percent
                                    // sign, so a sig of 72 becomes 72%; a disabled one shows the
                                    // N/A label.
                                    case "wifisig":
                                        if (!wlanEnabled)
                                            stringFormat = NAText;
                                        else
                                            stringFormat = wlanSig + "%";
                                        break;

                                    case "mobilesig":
                                        if (!mobileEnabled)
                                            stringFormat = NAText;
                                        else
                                            stringFormat = mobileSig + "%";
                                        break;
                                    case "cradlesig":
                                        
                                            // Once a snapshot is available, the cradle signal
                                            // shows the N/A label without reading any cradle node.
                                            stringFormat = NAText;
                                        break;
                                }
                            }
                            break;

                        case "wifiip": 
                        case "mobileip":
                        case "cradleip": 
                            peerData = GetXMLData();
                            if (peerData != null)
                            {
                                // All three enabled flags and all three ip nodes are read before
                                // the key is chosen, so the snapshot needs the cradle section even
                                // for wifiip.
                                bool wlanEnabled = Boolean.Parse(peerData.SelectSingleNode("radiodata/wlan/enabled").InnerText);
                                bool mobileEnabled = Boolean.Parse(peerData.SelectSingleNode("radiodata/mobile/enabled").InnerText);
                                bool cradleEnabled = Boolean.Parse(peerData.SelectSingleNode("radiodata/cradle/enabled").InnerText);
                                string wlanIP = peerData.SelectSingleNode("radiodata/wlan/ip").InnerText;
                                string mobileIP = peerData.SelectSingleNode("radiodata/mobile/ip").InnerText;
                                string cradleIP = peerData.SelectSingleNode("radiodata/cradle/ip").InnerText;


                                // Each address is shown as stored when its radio is enabled and is
                                // replaced by the N/A label when disabled.
                                switch (format)
                                {
                                    case "wifiip":
                                        if (!wlanEnabled)
                                            stringFormat = NAText;
                                        else
                                            stringFormat = wlanIP;
                                        break;

                                    case "mobileip":
                                        if (!mobileEnabled)
                                            stringFormat = NAText;
                                        else
                                            stringFormat = mobileIP;
                                        break;

                                    case "cradleip":
                                        if (!cradleEnabled)
                                            stringFormat = NAText;
                                        else
                                            stringFormat = cradleIP;
                                        break;
                                }
                            }
                            break;

                        case "wifistatus": // Display On / Off
                        case "mobilestatus":
                        case "mobileoperator":
                        case "bluetoothstatus":
                        case "cradlestatus":
                            peerData = GetXMLData();
                            if (peerData != null)
                            {
                                // The bluetooth and cradle flags are parsed for every status key,
                                // so those nodes must be present even for wifistatus.
                                bool wlanEnabled = Boolean.Parse(peerData.SelectSingleNode("radiodata/wlan/enabled").InnerText);
                                bool mobileEnabled = Boolean.Parse(peerData.SelectSingleNode("radiodata/mobile/enabled").InnerText);
                                bool bluetoothEnabled = Boolean.Parse(peerData.SelectSingleNode("radiodata/bluetooth/enabled").InnerText);
                                bool cradleEnabled = Boolean.Parse(peerData.SelectSingleNode("radiodata/cradle/enabled").InnerText);

                                switch (format)
                                {
                                    case "wifistatus":
                                        stringFormat = wlanEnabled ? OnText : OffText;
                                        break;

                                    case "mobilestatus":
                                        stringFormat = mobileEnabled ? OnText : OffText;
                                        break;

                                    case "bluetoothstatus":
                                        stringFormat =  bluetoothEnabled ? OnText : OffText;
                                        break;

                                    // The operator node is read only when mobile is enabled;
                                    // otherwise the result is an empty string rather than the N/A
                                    // label.
                                    case "mobileoperator":
                                        stringFormat = "";
                                        if (mobileEnabled)
                                            stringFormat = peerData.SelectSingleNode("radiodata/mobile/operator").InnerText;
                                        break;

                                    case "cradlestatus":
                                        stringFormat = cradleEnabled ? OnText : OffText;
                                        break;

                                }
                            }
                            break;

                        // Unlike the other branches, this one ignores the enabled flags and judges
                        // availability only by whether each ip node has text.
                        case "connection": // Display a list of available connection options
                            XmlDocument doc = GetXMLData();
                            if (doc != null)
                            {
                                StringBuilder stringBuilder = new StringBuilder();
                                string wlanIP = doc.SelectSingleNode("radiodata/wlan/ip").InnerText;
                                string mobileIP = doc.SelectSingleNode("radiodata/mobile/ip").InnerText;

                                if (wlanIP.Length > 0)
                                    stringBuilder.Append(WLANName);

                                // With both addresses present, the default labels give
                                // wlan,mobile; with only one address, just that label appears;
                                // with neither, the no-connection label appears.
                                if (mobileIP.Length > 0)
                                {
                                    if (stringBuilder.Length > 0) stringBuilder.Append(",");
                                    stringBuilder.Append(GPRSName);
                                }

                                if (stringBuilder.Length == 0)
                                    stringBuilder.Append(NoConnection);

                                stringFormat = stringBuilder.ToString();
                            }

                            break;
                    }
                }
            }
            return stringFormat;
        }


       /// <summary>
       /// Returns the radio snapshot as a parsed document, or null when the radio service is not
       /// started, its reply is null or empty, or the reply is not well-formed XML.
       /// </summary>
       public XmlDocument GetXMLData()
        {
            if (Evvinia.WindowsCE.RadioManager.RadioManager.IsServiceStarted() == false)
        	{
        		return null;
        	}
        	else
        	{
                string responseString = Evvinia.WindowsCE.RadioManager.RadioManager.GetRadioData();

                if (!String.IsNullOrEmpty(responseString))
                {
                    XmlDocument doc = new XmlDocument();

                    // Malformed XML is logged with the raw reply and turned into null, so callers
                    // fall back to an empty result instead of throwing.
                    try
                    {
                        doc.LoadXml(responseString);
                    }
                    catch (XmlException)
                    {
                        Log.ErrorFormat("Invalid xml from RadioHelper: [{0}]", responseString);
                        return null;
                    }

                    return doc;
                }
                else
                {
                    return null;
                }
            }
        }

        private static readonly ILog Log = LogManager.GetLogger(typeof(ConnectivityFmtProv));
        /// <summary>
        /// Maps Internal, External and Flight to their translated labels, so Flight becomes
        /// FlightProfileName; any other name, or a known name whose label is empty, is returned
        /// unchanged.
        /// </summary>
        public string ProfileDisplayName(string internalName)
        {
            string result = internalName;
            if (result == "Internal" && InternalProfileName.Length > 0)
                result = InternalProfileName;
            if (result == "External" && ExternalProfileName.Length > 0)
                result = ExternalProfileName;
            if (result == "Flight" && FlightProfileName.Length > 0)
                result = FlightProfileName;

            return result;
        }
    }
}
