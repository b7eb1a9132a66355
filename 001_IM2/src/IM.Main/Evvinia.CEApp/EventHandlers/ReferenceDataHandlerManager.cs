/*
 * Holds the reference-data handlers and passes each Initialise or Reload call to all of them in
 * the order they were added.
 */
using System.Collections.Generic;

namespace Evvinia.CEApp.EventHandlers
{
    public class ReferenceDataHandlerManager
    {
        private readonly List<IReferenceDataHandler> eventHandlers = new List<IReferenceDataHandler>();

        /// <summary>
        /// There is no duplicate check, so a handler added twice receives every call twice.
        /// </summary>
        public void Add(IReferenceDataHandler eventHandler)
        {
            eventHandlers.Add(eventHandler);
        }

        public void Initialise(bool referenceDataAvailable)
        {
            foreach (var eventHandler in eventHandlers)
            {
                eventHandler.Initialise(referenceDataAvailable);
            }
        }

        public void Reload(bool referenceDataAvailable)
        {
            foreach (var eventHandler in eventHandlers)
            {
                eventHandler.Reload(referenceDataAvailable);
            }
        }
    }
}
