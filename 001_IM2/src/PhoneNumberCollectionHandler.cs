/*
 * Handles queued "N" messages. It acknowledges the first comma-separated token, then registers
 * this terminal's phone number with the SMS gateway, using the C_HHT record loaded for this
 * terminal.
 */
using System;
using BraneRio;
using Evvinia.CEApp.SMS;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.Communications.DataQueueHandlers
{
    public class PhoneNumberCollectionHandler : IDataQueueHandler
    {
        public string Header
        {
            get { return "N"; }
        }

        public void Begin()
        {
            
        }

        public void Handle(string payload)
        {
            var tokens = payload.Split(',');
            // Split always returns at least one element, so the table check decides the outcome.
            // Without C_HHT the message is neither acknowledged nor acted on.
            if (tokens.Length > 0 && SyncSchema.TableExists("C_HHT"))
            {
                var uid = tokens[0];
                DataQueue.AddAcknowledgement(uid);

                var chht = new CHht();
                chht.LoadForThisTerminal();
                SMSGateway.RegisterPhoneNumber(chht, false);
            }
        }

        public void Commit()
        {
            
        }
    }
}
