/*
 * Handles queued "L" messages that change the root log4net level at run time. The payload holds an
 * acknowledgement id and, after the first comma, an optional level name. The id is acknowledged
 * only after the new level is in place.
 */
using System;
using log4net.Repository.Hierarchy;
using log4net;
using log4net.Core;

namespace Evvinia.CEApp.Communications.DataQueueHandlers
{
    class LogLevelHandler : IDataQueueHandler
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(LogLevelHandler));

        #region IDataQueueHandler Members

        public string Header
        {
            get { return "L"; }
        }

        public void Begin()
        {
            
        }

        public void Handle(string payload)
        {
            var repository = (Hierarchy)LogManager.GetRepository();

            string ack = payload;
            string strLevel = string.Empty;
            // For "42,WARN" the ack is "42" and the level is "WARN". A payload with no comma is
            // taken whole as the ack, and the level name stays empty.
            int pos = payload.IndexOf(',');
            if (pos > -1)
            {
                ack = payload.Substring(0, pos);
                strLevel = payload.Substring(pos + 1, payload.Length - pos - 1);
            }
            // The level name is upper-cased for the LevelMap lookup. If the lookup gives null, as
            // for an empty name, the root falls back to Debug.
            Level level = repository.LevelMap[strLevel.ToUpper()] ?? Level.Debug;
            repository.Root.Level = level;
            // Raising this event tells repository listeners that the root level was changed
            // directly.
            repository.RaiseConfigurationChanged(EventArgs.Empty);
            Log.InfoFormat("Changed log level to {0}", level);
            DataQueue.AddAcknowledgement(ack);
        }

        public void Commit()
        {
            
        }

        #endregion
    }
}
