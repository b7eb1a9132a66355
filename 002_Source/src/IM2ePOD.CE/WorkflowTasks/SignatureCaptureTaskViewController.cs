/*
 * Declares a signature capture task view controller with no members beyond those of
 * SimpleTaskViewController.
 */
using Evvinia.Utils;
using Microsoft.WindowsMobile.Status;
using Evvinia.CEApp.TaskViewControllers;
using Evvinia.CEApp.Language;

namespace Evvinia.CEApp.TaskViewControllers
{
    public class SignatureCaptureTaskViewController : SimpleTaskViewController
    {
    }
}
