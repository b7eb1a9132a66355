using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Evvinia.CEApp.HHT;
using Timer = System.Windows.Forms.Timer;

namespace Evvinia.CEApp.ProcessControl.KeyHandling
{
  /// <summary>
  /// Central class for handling key press/holds. 
  /// </summary>
  public class FormKeyProcessor : Component
  {
    private KeyPressAndHoldHandler activeHoldHandler;
    private bool activeHoldHandlerComplete;
    private readonly Timer pressAndHoldTimer;
    private readonly Timer silentNotificationTimer;
    private bool hasKeyDownEventOccured;
    #region Public Properties

    public EvviNiaKeyHandler DefaultPressHandler { get; set; }

    #endregion

    #region Fields

    private readonly Dictionary<Keys, KeyPressHandler> keyPressHandlers = new Dictionary<Keys, KeyPressHandler>();
    private readonly Dictionary<Keys, KeyPressAndHoldHandler> keyHoldHandlers = new Dictionary<Keys, KeyPressAndHoldHandler>();

    #endregion

    #region Constructors
    public FormKeyProcessor()
    {
      this.pressAndHoldTimer = new Timer { Enabled = false };
      this.pressAndHoldTimer.Tick += this.OnPressAndHoldTimerComplete;

      this.silentNotificationTimer = new Timer { Enabled = false };
      this.silentNotificationTimer.Tick += this.OnSilentNotificationTimerComplete;
    }

    #endregion


    protected override void Dispose(bool disposing)
    {
      this.pressAndHoldTimer.Enabled = false;
      this.pressAndHoldTimer.Dispose();
      this.silentNotificationTimer.Enabled = false;
      this.silentNotificationTimer.Dispose();
    }

    #region Public Methods

    /// <summary>
    /// Registers a key press handler.
    /// </summary>
    /// <param name="key">The key to handle.</param>
    /// <param name="handler">The handler.</param>
    public void RegisterPressHandler(Keys key, KeyPressHandler handler)
    {
      this.keyPressHandlers[key] = handler;
    }

    /// <summary>
    /// Registers a press and hold handler.
    /// </summary>
    /// <param name="key">The key to handle.</param>
    /// <param name="handler">The handler.</param>
    public void RegisterPressAndHoldHandler(Keys key, KeyPressAndHoldHandler handler)
    {
      this.keyHoldHandlers[key] = handler;
    }

    /// <summary>
    /// Must be called from the form that is using the keyhandler when a key is pressed down
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
    public void OnKeyDown(object sender, KeyEventArgs e)
    {
      this.hasKeyDownEventOccured = true;
      Keys key = e.KeyCode;

      if (this.keyHoldHandlers.TryGetValue(key, out KeyPressAndHoldHandler handler))
      {
        if (this.activeHoldHandler != null && this.activeHoldHandler == handler)
        {
          return;
        }

        if (handler.Enabled)
        {
          SetActiveHoldHandler(handler);
        }
      }
      else if (this.activeHoldHandler != null)
      {
        CancelActiveHoldHandler();
      }
    }


    /// <summary>
    /// Must be called from the form that is using the keyhandler when a key is released.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="eventArgs">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
    public void OnKeyUp(object sender, KeyEventArgs eventArgs)
    {
      var keyProcessed = false;

      // if we are a key up only key then our down event will not have worked,
      // so pass the event on if this is the case.
      if (this.hasKeyDownEventOccured 
        || (AppKeys.UpOnlyKeyValues != null 
        && AppKeys.UpOnlyKeyValues.Contains(eventArgs.KeyCode)))
      {
        hasKeyDownEventOccured = false;
        Keys key = eventArgs.KeyCode;

        if (this.activeHoldHandler != null)
        {
          if (this.keyHoldHandlers.TryGetValue(key, out KeyPressAndHoldHandler q)
            && q == this.activeHoldHandler
            && this.activeHoldHandlerComplete
            && !q.IsSilent)
          {
            q.InvokeAction(sender, eventArgs);
            keyProcessed = true;
          }
          this.CancelActiveHoldHandler();
        }

        if (!keyProcessed)
        {
          if (this.keyPressHandlers.TryGetValue(key, out KeyPressHandler y))
          {
            y.InvokeAction(sender, eventArgs);
          }
          else if (this.DefaultPressHandler != null)
          {
            this.DefaultPressHandler.InvokeHandler(this, key, eventArgs);
          }
        }
      }
    }
    #endregion

    #region Private Methods

    private void SetActiveHoldHandler(KeyPressAndHoldHandler holdHandler)
    {
      this.CancelActiveHoldHandler();

      this.activeHoldHandler = holdHandler;
      this.activeHoldHandlerComplete = false;

      this.pressAndHoldTimer.Interval = holdHandler.HoldTime;
      this.pressAndHoldTimer.Enabled = true;

      if (holdHandler.IsSilent)
      {
        this.silentNotificationTimer.Interval = holdHandler.NotificationTime;
        this.silentNotificationTimer.Enabled = true;
      }
    }

    private void CancelActiveHoldHandler()
    {
      this.pressAndHoldTimer.Enabled = false;
      this.silentNotificationTimer.Enabled = false;

      this.AbortSilentNotification();
      this.activeHoldHandler = null;
      this.activeHoldHandlerComplete = false;
    }

    private void OnSilentNotificationTimerComplete(object sender, System.EventArgs args)
    {
      this.silentNotificationTimer.Enabled = false;
      StartSilentNotification();
    }

    private void OnPressAndHoldTimerComplete(object sender, System.EventArgs args)
    {
      this.pressAndHoldTimer.Enabled = false;

      if (this.activeHoldHandler != null)
      {
        this.activeHoldHandlerComplete = true;

        if (this.activeHoldHandler.IsSilent)
        {
          this.EndSilentNotification();
          this.activeHoldHandler.InvokeAction(sender, args);
          this.CancelActiveHoldHandler();
          this.hasKeyDownEventOccured = false;
        }
        else
        {
          this.EndNonSilentConfirm();
        }
      }
    }

    private void EndNonSilentConfirm()
    {
      AppSounds.HoldBeep.Emit();
    }

    public static void StartSilentNotification()
    {
      Hardware.Instance.Device.Feedback.Vibrate(int.MaxValue, 200);
    }

    private void AbortSilentNotification()
    {
      Hardware.Instance.Device.Feedback.VibrateStop();
    }

    private void EndSilentNotification()
    {
      Hardware.Instance.Device.Feedback.VibrateStop();
    }

    #endregion
  }
}
