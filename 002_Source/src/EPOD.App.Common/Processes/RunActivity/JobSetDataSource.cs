/*
 * Loads one job set by ID on construction and answers key lookups against it under type name
 * epod.jobset.
 */
using System.Collections.Generic;

using ValueBag = System.Collections.Generic.SortedDictionary<string, string>;

using EntitySpaces; 
using BraneRio; 

namespace Evvinia.CEApp.DataSources
{
    public class JobSet : BaseValues
    {
        private readonly MJobSetData jobSet;
        public JobSet(string jobSetID)
        {
            jobSet = new MJobSetData();
            // Loaded only once, here. Later GetValue calls read this loaded object and do not
            // reload it.
            jobSet.LoadByPrimaryKey(jobSetID);
        }

        public override string TypeName
        {
            get { return "epod.jobset"; }
        }

        public override string GetValue(string key, string path)
        {
            return ReflectSimpleValue(jobSet, key, path);
        }
    }
}
