/*
 * Launches an external telnet executable from a fixed path, using a blank modal form as a
 * placeholder until the user returns. The form's first Paint starts the program and turns the
 * auto-lock off. The next Activated event after launch turns auto-lock back on and closes the
 * form, which ends ShowDialog. A missing executable shows a message instead, and the workflow
 * result is Done either way.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;


using System;
using Evvinia.Controls;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
  internal class RunTelnet : SimpleProcessControlLogic
  {
    private const string telnetExe = @"\Program Files\Wavelink\TelnetCE\TelnetCE.exe";

    /// <summary>
    /// Keeps a repaint from launching the program twice and keeps Activated from closing the form
    /// before the launch.
    /// </summary>
    private bool processStarted;

    public override void Run()
    {
      if (File.Exists(telnetExe))
      {
        Form startingDisplay;
        using (startingDisplay = new Form())
        {
          startingDisplay.Text = Translator.Translate("StartingTelnet", "Telnet");

          startingDisplay.Paint += StartProcess;
          startingDisplay.Activated += ResumeAfterProcess;

          startingDisplay.ShowDialog();

          startingDisplay.Paint -= StartProcess;
          startingDisplay.Activated -= ResumeAfterProcess;
        }
      }
      else
      {
        MessagePanel.ShowOK(Translator.Translate("InvalidMessage", "The program is not installed"));
      }
      
      WorkflowResult = new WorkflowResults(ProcessResults.Done);
    }

    private void StartProcess(object sender, EventArgs eventArgs)
    {
      if (!processStarted)
      {
        processStarted = true;

        AppWide.AutoLockProcess.Enabled = false;

        var processStartInfo = new ProcessStartInfo(telnetExe, string.Empty);

        System.Diagnostics.Process.Start(processStartInfo);
      }
    }

    private void ResumeAfterProcess(object sender, EventArgs eventArgs)
    {
      if (processStarted)
      {
        AppWide.AutoLockProcess.Enabled = true;

        ((Form)sender).Close();
      }
    }

  }


}
