/*
 * Supplies the mobile-network row of the status list. Each getter formats fresh text through
 * ConnectivityFmtProv custom formats, so every read reflects what the provider returns at that
 * moment. The status line combines the adapter label, the operator and the state. The label and
 * the IP format come from the translator named "MobileStatus", with English defaults, and the
 * setters discard their value.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;

using Evvinia.CEApp.FormatProviders;
using Evvinia.WindowsCE.RadioManager;

namespace Evvinia.CEApp.Forms
{
	public class MobileStatus : ICommsStatusListItem
	{
        #region Members
        private const string Name = "MobileStatus";
        private readonly String AdapterName;
        private ConnectivityFmtProv fmtProv;
        private ITranslator translator;
        #endregion

        #region Constructors
        public MobileStatus()
		{
            // The translator must exist before AdapterName is translated through it.
            translator = TranslatorFactory.ForName(Name);
            this.AdapterName = this.translator.Translate("MOBILEAdapterName", "Mobile");
            this.fmtProv = new ConnectivityFmtProv();
        }
        #endregion

        public String StatusLine
        {
            get {
                String state = String.Format(fmtProv, "{0:mobilestatus}", "");
                String oper = String.Format(fmtProv, "{0:mobileoperator}", "");

                // Only the state is uppercased. For example, operator text "Net1" and state
                // "registered" give "Mobile (Net1): REGISTERED".
                String retVal = String.Format("{0} ({1}): {2}", this.AdapterName, oper, state.ToUpper());
                return retVal; 
            }

            // Assignments are ignored; the text always comes from the getter.
            set { ; }
        }

        public String IPLine
        {
            get
            {
                // A translated IPFormat must keep a {0:mobileip} placeholder, or the IP is dropped
                // from the line.
                String bla = String.Format(fmtProv, this.translator.TextWithDefault("IPFormat","IP Address: {0:mobileip}"), string.Empty);
               return bla;
            }

            set { ; }
        }

        public String SigLine
        {
            get {
                String signalStr = String.Format(fmtProv, "{0:mobilesig}", "");
                return signalStr;
            }

            set { ; }
        }
    }
}
