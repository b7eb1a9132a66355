/*
 * Formats event records for display by turning internal job set, job, task and item IDs into their
 * displayed IDs, loading each record by primary key. Any field it does not recognise is passed to
 * the base EventFormatProvider.
 */
using Evvinia.CEApp.FormatProviders;
using BraneRio;

namespace Evvinia.EPOD.FormatProviders
{
    public class EpodEventFormatProvider : EventFormatProvider
    {
        public override string Format(string format, object arg, System.IFormatProvider formatProvider)
        {
            // The argument must be a CEvents; any other type throws InvalidCastException.
            var e = (CEvents)arg;

            var crackedFormat = CrackFormat(format);
            switch (crackedFormat.Field)
            {
                case "djs":
                    // The && short-circuit skips the load when the ID is empty. The job set and
                    // job cases pass the internal ID as their third argument, while the task and
                    // item cases pass an empty string.
                    return GetDALValue<MJobSetData, string>(
                        js => !string.IsNullOrEmpty(e.InternalJobSetID) && js.LoadByPrimaryKey(e.InternalJobSetID),
                        js => js.DisplayedJobSetID, e.InternalJobSetID);
                case "dj":
                    return GetDALValue<MJobData, string>(
                        j => !string.IsNullOrEmpty(e.InternalJobID) && j.LoadByPrimaryKey(e.InternalJobID),
                        j => j.DisplayedJobID, e.InternalJobID);
                case "dt":
                    return GetDALValue<MTaskData, string>(
                        t => !string.IsNullOrEmpty(e.InternalTaskID) && t.LoadByPrimaryKey(e.InternalTaskID),
                        t => t.DisplayedTaskID, "");
                case "di":
                    return GetDALValue<MItemData, string>(
                        i => !string.IsNullOrEmpty(e.InternalItemID) && i.LoadByPrimaryKey(e.InternalItemID),
                        i => i.DisplayedItemID, "");
                // "dis" loads the same item record as "di" but reads SecondaryItemID instead.
                case "dis":
                    return GetDALValue<MItemData, string>(
                        i => !string.IsNullOrEmpty(e.InternalItemID) && i.LoadByPrimaryKey(e.InternalItemID),
                        i => i.SecondaryItemID, "");
                default:
                    break;
            }

            // Unrecognised fields fall through to the base formatter.
            return base.Format(format, arg, formatProvider);
        }        
    }
}
