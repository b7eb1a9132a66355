/*
 * Supplies the cradle row of the status list. Each getter formats fresh text through a
 * ConnectivityFmtProv custom format, so every read reflects what the provider returns at that
 * moment. The adapter label and the IP format come from the translator named "CradleStatus", with
 * English defaults. The setters discard their value.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using Evvinia.CEApp.FormatProviders;

namespace Evvinia.CEApp.Forms
{
	public class CradleStatus : ICommsStatusListItem
	{
        #region Members
        private const string Name = "CradleStatus";

        private readonly String AdapterName;

        private ConnectivityFmtProv fmtProv;
        private ITranslator translator;
        #endregion

        #region Constructors
        public CradleStatus()
		{
            // The translator must be assigned first, because AdapterName is translated through it
            // on the next line.
            translator = TranslatorFactory.ForName(Name);
            this.AdapterName = this.translator.Translate("CRADLEAdapterName", "CRADLE");

            this.fmtProv = new ConnectivityFmtProv();
        }
        #endregion

        #region ICommsStatusListItem Members
        public String StatusLine
        {
            get {
                String state = String.Format(fmtProv, "{0:cradlestatus}", "");
                // For example, the default name with a state text of "connected" gives "CRADLE:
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
                // A translated IPFormat must keep a {0:cradleip} placeholder, or no IP appears in
                // the line.
                String bla = String.Format(fmtProv, this.translator.TextWithDefault("IPFormat", "IP Address: {0:cradleip}"), string.Empty);
                return bla;
            }

            set { ; }
        }

        public String SigLine
        {
            get {
                String signalStr = String.Format(fmtProv, "{0:cradlesig}", "");
               return signalStr;
            }

            set { ; }
        }
        #endregion
    }
}
