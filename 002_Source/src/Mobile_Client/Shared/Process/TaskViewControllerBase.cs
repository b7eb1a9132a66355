/*
 * Supplies the names of the normal and selected task list display variants as overridable
 * properties.
 */
namespace Evvinia.CEApp
{
    public class TaskViewControllerBase
    {
        public virtual string Normal
        {
            get { return "TaskList.Normal"; }
        }

        public virtual string Selected
        {
            get { return "TaskList.Selected"; }
        }
    }

    /// <summary>
    /// Overrides both properties with the same names the base returns.
    /// </summary>
    public class SimpleTaskViewController : TaskViewControllerBase
    {
        public override string Normal
        {
            get { return "TaskList.Normal"; }
        }

        public override string Selected
        {
            get { return "TaskList.Selected"; }
        }
    }
}
