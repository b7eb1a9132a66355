/*
 * Supplies the fixed names of the four job list display variants (normal, selected, condensed and
 * selected-condensed) as virtual properties that a subclass can override.
 */
namespace Evvinia.CEApp
{
    public class JobViewControllerBase
    {
        public virtual string Normal
        {
            get { return "JobList.Normal"; }
        }

        public virtual string Selected
        {
            get { return "JobList.Selected"; }
        }

        public virtual string Condensed
        {
            get { return "JobList.Condensed"; }
        }

        public virtual string SelectedCondensed
        {
            get { return "JobList.SelectedCondensed"; }
        }
    }
}
