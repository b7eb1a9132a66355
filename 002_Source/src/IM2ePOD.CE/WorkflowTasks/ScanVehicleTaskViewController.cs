/*
 * Declares a task view controller that adds nothing to SimpleTaskViewController.
 */
using Evvinia.CEApp.TaskViewControllers;
using Evvinia.CEApp.Forms;
using Evvinia.Utils;

namespace Evvinia.CEApp.TaskViewControllers
{
    public class ScanVehicleTaskViewController : SimpleTaskViewController
    {
    }
}
