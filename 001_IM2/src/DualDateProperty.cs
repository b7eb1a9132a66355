using System;

namespace Evvinia.CEApp.AppWide
{
    /// <summary>
    /// Utility class which converts an optional UTC start date and UTC end date to local dates,
    /// and tells whether yesterday, today or tomorrow (local time) falls within that range.
    /// A missing start date means no lower bound, a missing end date means no upper bound.
    /// </summary>
    public class DualDateProperty
    {
        private DateTime nowLocal;
        private DateTime startLocal;
        private DateTime endLocal;
        
        public DualDateProperty(DateTime? startUTC, DateTime? endUTC)
        {
            nowLocal = Clock.Now.Date;
            startLocal = startUTC.HasValue ? startUTC.Value.ToLocalTime().Date : DateTime.MinValue.Date;
            endLocal = endUTC.HasValue ? endUTC.Value.ToLocalTime().Date : DateTime.MaxValue.Date;
        }

        public bool Yesterday
        {
            get
            {
                DateTime yesterday = nowLocal.AddDays(-1);
                return (startLocal <= yesterday) && (yesterday <= endLocal);
            }
        }

        public bool Today
        {
            get
            {
                return (startLocal <= nowLocal) && (nowLocal <= endLocal);
            }
        }

        public bool Tomorrow
        {
            get
            {
                DateTime tomorrow = nowLocal.AddDays(1);
                return (startLocal <= tomorrow) && (tomorrow <= endLocal);
            }
        }
    }
}
