/*
 * Exposes the current internal job set ID under type name epod.jobset, reading it from
 * JobSetStrategy on every call.
 */
using System.Collections.Generic;

using ValueBag = System.Collections.Generic.SortedDictionary<string, string>;

using BraneRio; 

using static Evvinia.CEApp.Processes.RunActivity;

namespace Evvinia.CEApp.DataSources
{
    public class CurrentJobSetDataSource : BaseValues
    {
        public override string TypeName
        {
            get { return "epod.jobsetid"; }
        }

        public override string GetValue( string key, string path )
        {
            switch ( key )
            {
                // Any key other than InternalJobSetID gives null.
                default: return null;
                case "InternalJobSetID": return JobSetStrategy.CurrentInternalJobSetID;
            }
        }
    }
}
