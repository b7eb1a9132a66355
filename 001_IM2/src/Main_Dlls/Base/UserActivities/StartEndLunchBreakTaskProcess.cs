/*
 * Configures the shared start/end break flow for the Lunch span. It supplies the Lunch span event,
 * its start and end form names, and a fresh lunch break menu item on each read of MenuItem; the
 * flow itself comes from the base class.
 */
using System;
using IM2.MAIN;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ConcreteMenuItems;

namespace Evvinia.CEApp.Processes.UserActivities
{
    using System;
    using Evvinia.CEApp.ConcreteMenuItems;
    using Evvinia.CEApp.Menu;

    public class StartEndLunchBreakTaskProcess : StartEndBreakTaskProcessBase
    {
        #region override methods

        public override SpanEvent BreakType
        {
            get
            {
                // Status is looked up by this value in the base constructor, so lunch is tracked
                // apart from ordinary breaks.
                return IM2.MAIN.Events.Span.Lunch;
            }
        }

        public override string StartFormName
        {
            get 
            { 
                return @"StartLunchBreakTaskForm";
            }
        }

        public override string EndFormName
        {
            get 
            { 
                return @"EndLUnchBreakTaskForm";
            }
        }

        public override MenuItem MenuItem
        {
            get
            {
                return new StartEndLunchBreakMenuItem();
            }
        }
        #endregion
    }
}
