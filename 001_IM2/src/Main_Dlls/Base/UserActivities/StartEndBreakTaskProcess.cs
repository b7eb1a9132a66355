/*
 * Configures the shared start/end break flow for the Break span. It supplies the Break span event,
 * the start and end form names, and the break menu item; all flow logic lives in the base class.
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

    public class StartEndBreakTaskProcess : StartEndBreakTaskProcessBase
    {
        #region override methods

        public override SpanEvent BreakType
        {
            get
            {
                // The base constructor looks up span status by this value, so break and lunch
                // spans are tracked separately.
                return IM2.MAIN.Events.Span.Break;
            }
        }

        public override string StartFormName
        {
            get
            { 
                return @"StartBreakTaskForm";
            }
        }

        public override string EndFormName
        {
            get
            {
                return @"EndBreakTaskForm";
            }
        }

        public override MenuItem MenuItem
        {
            get
            {
                // A new menu item instance is created on every read.
                return new StartEndBreakMenuItem();
            }
        }
        #endregion

    }
}
