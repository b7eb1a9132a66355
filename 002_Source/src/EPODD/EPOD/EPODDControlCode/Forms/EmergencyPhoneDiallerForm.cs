/*
 * Runs an automatic emergency call once the dialler first paints. The base form's ReadyToDial
 * event picks the first ManDown number from DataCollection, shows an abortable notice, and then
 * dials. A 5-second timer keeps retrying, and the PhoneState_Changed override stops it once the
 * active call count rises above zero. The emergencyCallStarted flag decides whether a tick counts
 * as a first attempt or as a redial.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Evvinia.Controls;
using Evvinia.CEApp;
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.Forms;
using IM2.MAIN;

namespace Evvinia.EPOD.Forms.PhoneDialler
{
  public class EmergencyPhoneDiallerForm : PhoneDiallerForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private readonly System.ComponentModel.IContainer components = new System.ComponentModel.Container();
    private readonly string emergencyMessage;
    private readonly string emergencyRetryMessage;
    private string emergencyNumber;
    /// <summary>
    /// Interval is in milliseconds. StartEmergencyRedials is the only code that enables the timer,
    /// and StopEmergencyRedials is the only code that disables it.
    /// </summary>
    private readonly Timer emergencyRedialTimer = new Timer { Interval = 5000 };
    private bool emergencyCallStarted;

    /// <summary>
    /// Constructs an instance of <see cref="EmergencyPhoneDiallerForm"/>.
    /// </summary>
    public EmergencyPhoneDiallerForm()
    {
      components.Add(emergencyRedialTimer);
      ReadyToDial += OnReadyToDial;
      // Until a first attempt succeeds the flag is false, so a tick retries as a first call and
      // still records the event. After that, ticks pass false and show the redial message.
      emergencyRedialTimer.Tick += (s, e) => StartEmergencyCall(!emergencyCallStarted);
      emergencyMessage = Translator.Translate("EmergencyAbortMessage", "INITIATING EMERGENCY CALL");
      emergencyRetryMessage = Translator.Translate("EmergencyRetryAbortMessage", "REDIALING EMERGENCY NUMBER");
    }

    protected override void Dispose(bool disposing)
    {
      // The components container holds the redial timer, so disposing it also disposes the timer.
      if (disposing)
        if (components != null) components.Dispose();
      base.Dispose(disposing);
    }

    private void OnReadyToDial(object sender, EventArgs e)
    {
      EmergencyKeyIsEnabled = false;
      // FirstOrDefault yields null when no ManDown entry exists, and then nothing vibrates or
      // dials.
      emergencyNumber = (from pn in DataCollection
                         where pn.NumberType == PhoneNumber.PhoneNumberType.ManDown
                         select pn.Number).FirstOrDefault();
      if (!string.IsNullOrEmpty(emergencyNumber))
      {
        Hardware.Instance.Device.Feedback.VibrateStart();
        StartEmergencyCall(true);
      }
    }

    /// <summary>
    /// Starts the emergency call dialling process. Checks to see if a call is already in progress,
    /// and if not starts the dialling. Only an abort from the user will prevent the dialling
    /// from proceeding.
    /// </summary>
    private void StartEmergencyCall(bool firstCall)
    {
      // Dialling is skipped while a call is active or another message box is open. A blocked first
      // attempt still arms the timer, so a later tick can retry.
      if (Microsoft.WindowsMobile.Status.SystemState.PhoneActiveCallCount == 0 && !MessagePanel.MessageBoxShown)
      {
        Application.DoEvents();
        DialogResult result = MessagePanel.ShowSilentAbort(MessagePanel.MessagePanelVariant.BarcodeError,
                                      firstCall ? emergencyMessage : emergencyRetryMessage, 2000);
        Application.DoEvents();
        // The vibration started in OnReadyToDial stops as soon as the notice returns, whether or
        // not the user aborted.
        Hardware.Instance.Device.Feedback.VibrateStop();
        // An abort closes the form. Any other result dials, and only a first call sets the flag,
        // records the event and arms the timer.
        if (result != DialogResult.Abort)
        {
          if (firstCall)
          {
            emergencyCallStarted = true;
            RecordEmergencyEvent();
            StartEmergencyRedials();
          }
          DialNumber(emergencyNumber);
        }
        else
          Close();
      }
      else if (firstCall)
        StartEmergencyRedials();
    }

    private void StartEmergencyRedials()
    {
      emergencyRedialTimer.Enabled = true;
    }

    private void StopEmergencyRedials()
    {
      emergencyRedialTimer.Enabled = false;
    }

    protected override void PhoneState_Changed(object sender, Microsoft.WindowsMobile.Status.ChangeEventArgs args)
    {
      var state = (Microsoft.WindowsMobile.Status.SystemState)sender;
      switch (state.Property)
      {
        case (Microsoft.WindowsMobile.Status.SystemProperty)80:
          // Only property 80 is handled here. Changes reported by the base form's property 74
          // watcher fall through and are ignored.
          if (Microsoft.WindowsMobile.Status.SystemState.PhoneActiveCallCount > 0)
            StopEmergencyRedials();
          break;
      }
    }

    private void RecordEmergencyEvent()
    {
      // The emergency event is recorded only when a job set ID was supplied.
      if (!string.IsNullOrEmpty(JobSetID))
        EventRecording.UrgentInstant(
            IM2.MAIN.Events.Instant.Emergency,
            new EventData("EmergencyButton", string.Empty),
            Context.Inferred
            );
    }
  }
}
