/*
 * Shows the latest GPS fix as a subtitle, refreshed every 60 seconds while the item is active.
 * Activate creates the timer and updates at once. DeActivate tolerates a missing timer, so it can
 * run before Activate. GPSFormatProvider interprets specifiers such as latdec, lath, ft and pdop
 * in the format strings against the fix object.
 */
using System;
using System.Windows.Forms;
using Evvinia.CEApp.FormatProviders;
using Evvinia.CEApp.Menu;
using static Evvinia.CEApp.Program;
using Evvinia.GlobalPositioning;
using Evvinia.Resources;
using MenuItem = Evvinia.CEApp.Menu.MenuItem;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class SatNavMenuItem : MenuItem
    {
        private Timer timer;
        private GPSFormatProvider gpsProv;

        public SatNavMenuItem()
        {
            gpsProv = new GPSFormatProvider();
            Icon = MenuIcons.SatNav;
            Title = Translator.Translate("Title", "Satellite Navigation");
        }

        /// <summary>
        /// Chooses among six texts. There is a no-device text when there is no latest fix, and a
        /// plain no-position text when FixType is "N". Otherwise, position validity decides between
        /// coordinates and a no-position text, and PDOP validity decides whether the bracket shows
        /// the PDOP value or "?".
        /// </summary>
        private void UpdateStatus()
        {
            var gps = Program.GPSManager.Latest;
            if (gps != null)
            {
                if (gps.FixType != "N")
                {
                    if (gps.Valid(GPSValidity.Position))
                    {
                        if (gps.Valid(GPSValidity.PDOP))
                        {
                            SubTitle = string.Format(gpsProv, "{0:latdec}{0:lath} {0:lngdec}{0:lngh} [{0:ft}/{0:pdop}]", gps);
                        }
                        else
                        {
                            SubTitle = string.Format(gpsProv, "{0:latdec}{0:lath} {0:lngdec}{0:lngh} [{0:ft}/?]", gps);
                        }
                    }
                    else
                    {
                        if (gps.Valid(GPSValidity.PDOP))
                            SubTitle =
                                string.Format(gpsProv, Translator.Translate("SubTitleNoGpsPosition3", "No GPS Position [{0:ft}/{0:pdop}]"), gps);
                        else
                            SubTitle =
                             string.Format(gpsProv, Translator.Translate("SubTitleNoGpsPosition2", "No GPS Position [{0:ft}/?]"), gps);
                    }
                }
                else
                    SubTitle = 
                        string.Format(gpsProv, Translator.Translate("SubTitleNoGpsPosition1", "No GPS Position"), gps);

            }
            else
            {
                SubTitle = Translator.Translate("SubTitleNoGpsDevice", "No GPS Device");
            }
        }

        #region Overrides of MenuItem

        public override void Activate()
        {
            timer = new Timer();
            timer.Interval = 60000;
            timer.Enabled = true;
            timer.Tick += timer_Tick;
            UpdateStatus();
            base.Activate();
        }

        public override void DeActivate()
        {
            if (timer != null)
            {
                timer.Enabled = false;
                timer.Tick -= timer_Tick;
                timer.Dispose();
            }
        }

        void timer_Tick(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        #endregion  
    }
}
