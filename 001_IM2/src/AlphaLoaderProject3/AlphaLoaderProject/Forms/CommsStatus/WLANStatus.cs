/*
 * Supplies the WiFi row of the status list. Each getter formats fresh text through
 * ConnectivityFmtProv custom formats, so every read reflects what the provider returns at that
 * moment. The adapter label and the IP format come from the translator named "WLANStatus", with
 * English defaults, and the setters discard their value.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using Evvinia.CEApp.FormatProviders;
using Evvinia.WindowsCE.RadioManager;

namespace Evvinia.CEApp.Forms
{
	public class WLANStatus : ICommsStatusListItem
	{
        #region Members
        private const string Name = "WLANStatus";

        private readonly String AdapterName;

        private ConnectivityFmtProv fmtProv;
        private ITranslator translator;
        #endregion

        #region Constructors
        public WLANStatus()
		{
            // The translator must exist before AdapterName is translated through it.
            translator = TranslatorFactory.ForName(Name);
            this.AdapterName = this.translator.Translate("WLANAdapterName", "WIFI");
            this.fmtProv = new ConnectivityFmtProv();
        }
        #endregion

        #region ICommsStatusListItem Members
        public String StatusLine
        {
            get {
                String state = String.Format(fmtProv, "{0:wifistatus}", "");
                // For example, the default label with a state text of "connected" gives "WIFI:
                // CONNECTED".
                String retVal = String.Format("{0}: {1}", this.AdapterName, state.ToUpper());
                return retVal; 
            }

            // Assignments are ignored; the text always comes from the getter.
            set { ; }
        }

        public String IPLine
        {
            get
            {
                // A translated IPFormat must keep a {0:wifiip} placeholder, or no IP appears in
                // the line.
                String bla = String.Format(fmtProv, this.translator.TextWithDefault("IPFormat","IP Address: {0:wifiip}"), "");
               return bla;
            }

            set { ; }
        }

        public String SigLine
        {
            get {
                String signalStr = String.Format(fmtProv, "{0:wifisig}", "");
                return signalStr;
            }

            set { ; }
        }
        #endregion
    }
}
