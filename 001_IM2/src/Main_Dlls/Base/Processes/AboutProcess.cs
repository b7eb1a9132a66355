/*
 * Builds the About screen when the about form loads. It collects the product name, device ESN,
 * software and release versions, system image and firmware versions, any extra device versions,
 * phone number, .NET version, project code and radio service version into a list of text lines. It
 * then shows the customer logo and replaces the form's list rows with one row per line. Labels
 * come from the form's translator with English defaults, and several version lines are produced
 * through a custom format provider. Update does nothing, so this single-form flow only displays
 * information.
 */
using System;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.Phone;
using Evvinia.WindowsCE.RadioManager;
using Evvinia.CEApp.HHT;
using System.Collections.Generic;
using Renvaren.Controls.AdvancedList;
using Evvinia.CEApp.FormatProviders;
using Evvinia.CEApp.Process;

namespace Evvinia.CEApp.Processes
{
    public class AboutProcess : StandardProcessControllerBaseX
	{
        /// <summary>
        /// Format provider used for the Ver, IM2Ver and DotNetVer format specifiers. The translated
        /// label is passed as the argument, so the provider decides how the label and the version
        /// are combined.
        /// </summary>
        readonly VersionFormatProv fmtProv = new VersionFormatProv();

        public AboutProcess()
		{
            flowControl = new WorkBranches()
            {
                WorkBranch.Inst<AboutForm>(),
            };
		}

        public override MenuItem PreferredMenuItem()
        {
            return new AboutMenuItem();
        }


		public override void Update (IProcessControlUI f)
        {
        }

        /// <summary>
        /// Chooses the default text for an extra device version. "WlanVersion" gets "Wi-Fi {0}",
        /// and any other key uses the key itself as its default. The key is also the translation
        /// key, and the value is handed to the translator alongside the default.
        /// </summary>
        private string TextForOtherVersion(ITranslator translator,string otherVersionKey, string value)
        {
            string defaultKey = otherVersionKey;
            switch (otherVersionKey)
            {
                case "WlanVersion":
                    defaultKey = "Wi-Fi {0}";
                    break;
            };

            return translator.TextWithDefault(otherVersionKey, defaultKey, value);
        }

		public override void Loading (IProcessControlUI f)
		{
            if (f is AboutForm)
            {
                AboutForm af = f as AboutForm;

                List<string> lines = new List<string>();
                lines.Add("M-NETICS IM2");

                // get ESN, and display it                
                string esnString = af.Translator.TextWithDefault("ESN", "ESN");                    
                // The ESN is read from the hardware singleton's device each time the form loads.
                lines.Add(string.Format("{0} {1}", esnString, Evvinia.CEApp.HHT.Hardware.Instance.Device.ESN));

                // add software version
                string projectionVersionString = af.Translator.TextWithDefault("ProjVer", "Software Version {0}");
                // The label is the format argument, not the format string; the "Ver" specifier
                // tells fmtProv what to render.
                lines.Add(string.Format(fmtProv, "{0:Ver}", projectionVersionString));
                
                // add app version
                string imVersionString = af.Translator.TextWithDefault("Ver", "Release {0}");
                lines.Add(string.Format(fmtProv, "{0:IM2Ver}", imVersionString));

                // add system image version
                lines.Add(AppGlobals.SystemImageVersion);
    
                // add firmware version
                string fwver = af.Translator.TextWithDefault("FirmwareVer", "Firmware {0}", Evvinia.CEApp.HHT.Hardware.Instance.Device.FirmwareVersion);
                lines.Add(fwver);
                // Adds one line per entry the device reports, in the order the collection yields
                // them; an empty collection adds nothing.
                foreach (KeyValuePair<string, string> kvp in Hardware.Instance.Device.OtherVersions)
                {
                  string tmpStr = TextForOtherVersion(af.Translator, kvp.Key, kvp.Value);
                  lines.Add(tmpStr);
                }

                // add phone number
                string pnString = af.Translator.TextWithDefault("PhoneNumber", "Phone Number");
                lines.Add(string.Format("{0} {1}", pnString, new Phone.Phone().GetPhoneNumber()));

                // add .net version
                string dotNetVerString = af.Translator.TextWithDefault("DotNetVer", ".Net Version {0}");
                lines.Add(string.Format(fmtProv, "{0:DotNetVer}", dotNetVerString));

                // add project information
                string projectCodeString = af.Translator.TextWithDefault("ProjectCode", "Project Code {0}");
                // Unlike the other labels, the translated text itself is the format string here,
                // so a translation must keep its {0} placeholder for the project code to appear.
                lines.Add(string.Format(projectCodeString, Program.BaseConfig.ProjectCode));

                // radio service
                string radioSvcString = af.Translator.TextWithDefault("RIMVer", "Radio Service Version");
                // ToString(4) renders all four Version components, for example 2.1.0.7.
                lines.Add(string.Format("{0} {1}", radioSvcString, RadioManager.GetServiceVersion().ToString(4)));
            
                // logo
                af.ShowImage(Program.BaseConfig.CustomerLogo);

                // Clearing first means a repeated load replaces the rows instead of appending to
                // them.
                af.advlistAbout.DataRows.Clear();
                foreach (string line in lines)
                {
                    Row r = new Row(0, 0, -1, -1, new string[] { line });
                    af.advlistAbout.DataRows.Add(r);
                }
            }
		}


	}
}
