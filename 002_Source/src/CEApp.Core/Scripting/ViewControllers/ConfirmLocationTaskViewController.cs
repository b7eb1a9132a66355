
namespace Evvinia.CEApp.TaskViewControllers {
  public class ConfirmLocationTaskViewController : SimpleTaskViewController {
  } // End of ConfirmLocationTaskViewController
} // End of Evvinia.CEApp.TaskViewControllers
