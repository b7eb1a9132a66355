/*
 * Tells whether the current run has notes and whether they are new. Activate starts a 15-second
 * timer and updates at once, each tick re-reads the notes state, and DeActivate stops, unhooks and
 * disposes the timer.
 */
using System;
using System.Windows.Forms;
using Evvinia.CEApp.Menu;
using IM2.EPOD.Resources;
using static Evvinia.CEApp.Processes.RunActivity;
using MenuItem = Evvinia.CEApp.Menu.MenuItem;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class RunNotesMenuItem : MenuItem
    {
        public RunNotesMenuItem()
        {
            Title = Translator.Translate ("Title", "Run Notes");
            Icon = MenuIcons.RunActivities;
        }

        /// <summary>
        /// The timer exists only between Activate and DeActivate.
        /// </summary>
        private Timer timer;

        #region Private Methods

        /// <summary>
        /// Empty notes give the no-notes text. Otherwise the read flag chooses between the
        /// new-notes text and the notes-available text. The texts are translated on every call
        /// rather than cached.
        /// </summary>
        public void UpdateStatus()
        {
            var currentAdditional = JobSetStrategy.CurrentJobSetNotes;
            if (currentAdditional.IsEmpty)
            {
                SubTitle = Translator.Translate("SubTitle_NoRunNotes", "No run notes");
            }
            else
            {
                if(JobSetStrategy.CurrentJobSetNotesRead == false)
                    SubTitle = Translator.Translate("SubTitle_NewRunNotes", "New run notes available");
                else
                    SubTitle = Translator.Translate("SubTitle_RunNotesAvailable", "Run notes available");
            }
        }

        #endregion

        #region Overrides of MenuItem

        public override void Activate()
        {
            timer = new Timer
            {
                Interval = 15000,
                Enabled = true
            };
            timer.Tick += OnTick;
            UpdateStatus();
        }

        public override void DeActivate()
        {
            timer.Enabled = false;
            timer.Tick -= OnTick;
            timer.Dispose();
        }

        private void OnTick(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        #endregion
    }
}
