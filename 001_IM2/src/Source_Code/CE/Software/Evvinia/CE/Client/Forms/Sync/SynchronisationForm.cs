/*
 * Shows the progress of a synchronisation run driven by a SynchronisationControl, which must be
 * supplied through SetControl before the form loads. Sync events arrive through named handlers on
 * IM2.MAIN.Events.Sync and through ISynchronisationUI. Each handler, unless the form is closing,
 * only enqueues a UI action on uiChangesQueue, and a 200 ms Windows Forms timer drains that queue
 * on the UI thread. The queued actions update the status label, the segmented marquee progress bar
 * and the log list's scroll position. On completion the form either moves the process on by itself
 * or enables Done, and Back and Done unregister everything before leaving.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using Evvinia.Resources;
using Evvinia.Synchronization;
using Evvinia.Synchronization.Client;

using BraneRio;

using Evvinia.CEApp.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;

using Evvinia.CEApp.FormatProviders;

using static Evvinia.CEApp.Program;
using Evvinia.CEApp.AppWide;

namespace Evvinia.CEApp.Forms.Sync
{
	public class SynchronisationForm : TaskProcessForm, ISynchronisationUI
	{
		/// <summary>
		/// AddEventHandlers clears this and RemoveEventHandlers sets it. While it is true, handlers
		/// enqueue nothing.
		/// </summary>
		private bool formClosing = false;
		/// <summary>
		/// The soft key properties read these flags each time they are built, so after changing
		/// one, PositionSoftKeys must run to refresh the keys.
		/// </summary>
		private bool menuSyncNowEnabled = false;
		private bool menuDoneEnabled = false;
		private bool menuBackEnabled = true;

		private bool menuShowDetailsChecked = false;

		private readonly Timer backgroundTimer;
		/// <summary>
		/// Holds UI actions from the event handlers until the next timer tick runs them.
		/// </summary>
		private readonly ActionQueue uiChangesQueue;

		/// <summary>
		/// Load fills these from Translator. {0} receives the profile description and {1} the extra
		/// value, if any.
		/// </summary>
		private string completedFormat;
		private string failedFormat;
		private string noActionFormat;
		private string noRouteFormat;
		private string feedbackFormat;

		/// <summary>
		/// Environment.TickCount at the last completion sound. It limits that sound to once per 30
		/// seconds.
		/// </summary>
		private int completedEmitted = 0;

		private SynchronisationControl syncControl = null;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panelLayout;
		private System.Windows.Forms.Label lblConnectedVia;
		private Renvaren.Controls.ProgressBar.ProgressBar SyncProgress;
		private Renvaren.Controls.AdvancedList.AdvancedList listSyncDetails;
		private Renvaren.Controls.AdvancedList.RowTemplate syncDetail;
		private Renvaren.Controls.AdvancedList.TextCell textCell1;
		private System.Windows.Forms.Label lblCurrentInfo;

		public SynchronisationForm()
		{
			InitializeComponent();

			BackKey += new EventHandler(menuBack_Click);

			// Each list row shows the Display field of its Log entry.
			textCell1.CellSource.ColumnName = "Display";
			textCell1.CellSource.SourceType = Renvaren.Controls.AdvancedList.CellSourceType.Field;
			textCell1.FormatString = "{0}";

			this.uiChangesQueue = new ActionQueue();
			this.backgroundTimer = new Timer();
			// Adding the timer to components lets Dispose release it.
			if (this.components == null)
			{
				this.components = new System.ComponentModel.Container();
			}
			this.components.Add(this.backgroundTimer);
			
			this.backgroundTimer.Interval = 200;
			this.backgroundTimer.Tick += new EventHandler(this.BackgroundTimer_Tick);

			// The timer runs from construction onward, so queued actions are drained even before
			// Load.
			backgroundTimer.Enabled = true;
		}

		private void BackgroundTimer_Tick(object sender, EventArgs e)
		{
			uiChangesQueue.ProcessActions();
		}

		public override Control InitialContent
		{
			get { return panelLayout; }
		}

		#region form events

		public override bool UsesFooterPanel
		{
			get { return false; }
		}


		public override LayoutBaseForm.SoftKey LeftSoftKeyAction
		{
			get { return new LayoutBaseForm.SoftKey("Menu", this.LeftSoftKeyMenu, true); }
		}

		public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
		{
			get
			{
				// Back can be disabled in Load, and the Show Details check mark mirrors
				// menuShowDetailsChecked.
				yield return new LayoutBaseForm.SoftKey("Back", false, this.menuBackEnabled, new EventHandler(this.menuBack_Click), true);
				yield return new LayoutBaseForm.SoftKey("Show Details", this.menuShowDetailsChecked, true, new EventHandler(this.menuShowDetails_Click), true);
			}
		}


		public override LayoutBaseForm.SoftKey RightSoftKeyAction
		{
			get
			{
				// Once MarkProgressCompleted enables Done, Done replaces Sync Now on this key and
				// stays there.
				if (this.menuDoneEnabled)
				{
					return new LayoutBaseForm.SoftKey("Done", false, this.menuDoneEnabled, new EventHandler(this.menuDone_Click), true);
				}

				return new LayoutBaseForm.SoftKey("Sync Now", false, this.menuSyncNowEnabled, new EventHandler(this.menuSyncNow_Click), true);
			}
		}

		public override bool UsesInfoBar
		{
			get { return true; }
		}

		#endregion


		#region ISynchronisationUI Members

		public void SynchronisationComplete()
		{
			if (!formClosing)
			{
				this.uiChangesQueue.Enqueue(() => this.MarkProgressCompleted());
			}
		}
		#endregion

		public void SetControl(SynchronisationControl control)
		{
			this.syncControl = control;
			// Registers this form with the control so it can call SynchronisationComplete.
			// RemoveEventHandlers passes null to detach it.
			this.syncControl.SetCurrentUI(this);
		}



		/// <summary>
		/// Spreads about 30 bar blocks across the groups. For example, 3 groups give 10 each (30
		/// blocks in all), 4 give 8 (32), 7 give 3 (21), and 9 or more give 2 each.
		/// </summary>
		private static int CalculateBlocksPerGroup(int groups)
		{
			int maximumBlocksOnDisplay = 30;
			switch (groups)
			{
				case 1: return maximumBlocksOnDisplay;
				case 2: return (int) (maximumBlocksOnDisplay / 2);
				case 3: return (int) (maximumBlocksOnDisplay / 3);
				case 4: return 8;
				case 5: return (int) (maximumBlocksOnDisplay / 5);
				case 6: return (int) (maximumBlocksOnDisplay / 6);
				case 7: return 3;
				case 8: return (int) (maximumBlocksOnDisplay / 8);
				default: return (int) (maximumBlocksOnDisplay / 12);
			}
		}

		private void AddEventHandlers()
		{
			formClosing = false;
			// Each key joins a fixed prefix with syncControl.Name. RemoveHandler removes by the
			// same strings, so both lists must stay identical character for character.
			IM2.MAIN.Events.Sync.Started.AddHandler(OnSyncStarted, "Form.OnSyncStarted." + syncControl.Name, ThreadType.UI);
			IM2.MAIN.Events.Sync.Completed.AddHandler(OnSyncCompleted, "Form.OnSyncCompleted." + syncControl.Name, ThreadType.UI);
			IM2.MAIN.Events.Sync.Failed.AddHandler(OnSyncFailed, "Form.OnSyncFailed." + syncControl.Name, ThreadType.UI);
			IM2.MAIN.Events.Sync.ApplyingChanges.AddHandler(OnSyncApplyingChanges, "Form.OnSyncApplyingChanges" + syncControl.Name, ThreadType.UI);
			IM2.MAIN.Events.Sync.GotChanges.AddHandler(OnSyncGotChanges, "Form.OnSyncGotChanges" + syncControl.Name, ThreadType.UI);
			IM2.MAIN.Events.Sync.CompletedNoAction.AddHandler(OnSyncNoAction, "Form.OnSyncNoAction" + syncControl.Name, ThreadType.UI);
			IM2.MAIN.Events.Sync.Feedback.AddHandler(OnSyncFeedback, "Form.OnSyncFeedback" + syncControl.Name, ThreadType.UI);
			IM2.MAIN.Events.Sync.NoRoute.AddHandler(OnSyncNoRoute, "Form.OnSyncNoRoute" + syncControl.Name, ThreadType.UI);

			// Turns on list change events so that Log_ListChanged fires while the form is
			// attached.
			syncControl.Log.RaiseListChangedEvents = true;

			// Handlers defined in AppEntryPoint are attached as well, and RemoveEventHandlers
			// detaches them.
			foreach (EventHandlerDefinition<SynchronisationForm> def in AppEntryPoint.SyncFormEventHandlers)
			{
				def.AddTo(this);
			}
		}

		private void RemoveEventHandlers()
		{
			// Set first so that events arriving during teardown enqueue nothing. Stopping the
			// timer also keeps already queued actions from running.
			formClosing = true;
			backgroundTimer.Enabled = false;
			backgroundTimer.Tick -= new EventHandler(this.BackgroundTimer_Tick);

			// Unbinds the list before detaching, so Log changes no longer reach it and
			// EnsureVisible sees a null DataSource.
			this.syncControl.Log.RaiseListChangedEvents = false;
			this.listSyncDetails.AutoBinding = false;
			this.listSyncDetails.DataSource = null;

			this.syncControl.Log.ListChanged -= new ListChangedEventHandler(this.Log_ListChanged);
			IM2.MAIN.Events.Sync.Started.RemoveHandler("Form.OnSyncStarted." + syncControl.Name);
			IM2.MAIN.Events.Sync.Completed.RemoveHandler("Form.OnSyncCompleted." + syncControl.Name);
			IM2.MAIN.Events.Sync.Failed.RemoveHandler("Form.OnSyncFailed." + syncControl.Name);
			IM2.MAIN.Events.Sync.ApplyingChanges.RemoveHandler("Form.OnSyncApplyingChanges" + syncControl.Name);
			IM2.MAIN.Events.Sync.GotChanges.RemoveHandler("Form.OnSyncGotChanges" + syncControl.Name);
			IM2.MAIN.Events.Sync.CompletedNoAction.RemoveHandler("Form.OnSyncNoAction" + syncControl.Name);
			IM2.MAIN.Events.Sync.Feedback.RemoveHandler("Form.OnSyncFeedback" + syncControl.Name);
			IM2.MAIN.Events.Sync.NoRoute.RemoveHandler("Form.OnSyncNoRoute" + syncControl.Name);

			foreach (EventHandlerDefinition<SynchronisationForm> def in AppEntryPoint.SyncFormEventHandlers)
			{
				def.RemoveFrom(this);
			}

			syncControl.SetCurrentUI(null);

			Evvinia.NativeMethods.Power.KeepBacklightOn();
		}



		private void menuSyncNow_Click(object sender, EventArgs e)
		{
			StartSynchronisation(false, true);
		}

		private void StartSynchronisation(bool inProgressAlready, bool forceStart)
		{
			// Resets the flag so the status label shows text again after an earlier completion
			// blanked it.
			showProgressUpdate = true;
			menuSyncNowEnabled = false;

			// Disables Sync Now before starting so it cannot be pressed twice.
			LayoutManager.PositionSoftKeys(this);

			AddEventHandlers();

			// inProgressAlready is true when the form opens on a running sync, which only needs
			// the handlers and the progress display. forceStart is true only from Sync Now.
			if (!inProgressAlready)
			{
				syncControl.StartSynchronisation(forceStart);
			}

			// Draws the bar at once instead of waiting for the first event.
			MarkProgressStarted();
		}


		private void menuBack_Click(object sender, EventArgs e)
		{
			// Unregistering before Back or Next keeps late events and queued actions from touching
			// the form after it leaves.
			RemoveEventHandlers();

			Back();
		}

		private void menuDone_Click(object sender, EventArgs e)
		{
			RemoveEventHandlers();

			Next();
		}

		private void OnSyncStarted(CEvents cevent)
		{
			if (!formClosing)
			{
				this.uiChangesQueue.Enqueue(() => this.MarkProgressStep());
			}
		}

		private void OnSyncCompleted(CEvents cevent)
		{
			// Completed and Failed advance the bar one step. NoAction, NoRoute and Feedback change
			// only the text.
			UpdateProgress(completedFormat, cevent.EventText, true);
		}

		private void OnSyncFailed(CEvents cevent)
		{
			UpdateProgress(failedFormat, cevent.EventText, true);
		}

		private void OnSyncApplyingChanges(CEvents cevent)
		{
			// The record count arrives as a string in Additional2.
			UpdateProgress("SentRecords", "|Z:{1}: Nothing to send|S:{1}: Sending 1 record|P:{1}: Sending {0} records", cevent.EventText, cevent.Additional2);
		}

		private void OnSyncGotChanges(CEvents cevent)
		{
			UpdateProgress("UpdatedRecords", "|Z:{1}: No updates|S:{1}: Updating 1 record|P:{1}: Updating {0} records", cevent.EventText, cevent.Additional2);
		}

		private void OnSyncNoAction(CEvents cevent)
		{
			UpdateProgress(noActionFormat, cevent.EventText, false);
		}

		private void OnSyncNoRoute(CEvents cevent)
		{
			UpdateProgress(noRouteFormat, cevent.EventText, false);
		}

		private void OnSyncFeedback(CEvents cevent)
		{
			UpdateProgress(feedbackFormat, cevent.EventText, false, cevent.Additional2);
		}


		private delegate void EnsureVisibleFn();

		private void UpdateProgress(string format, string profileName, bool markProgressStep)
		{
			UpdateProgress(format, profileName, markProgressStep, null);
		}

		private void UpdateProgress(string translateKeyName, string defaultText, string profileName, string value)
		{
			if (!formClosing)
			{
				// Convert.ToInt32 turns a null string into 0.
				int numberOfRecords = Convert.ToInt32(value);
				// Translator receives the key, the default text, the count and the profile
				// description. Its result is formatted again below with the description and the
				// count.
				string format = Translator.TextWithDefault(translateKeyName, defaultText, numberOfRecords, SyncProfiles.Lookup(profileName).Description);

				UpdateProgress(format, profileName, false, numberOfRecords);
			}
		}

		private void UpdateProgress(string format, string profileName, bool markProgressStep, object arg)
		{
			// For example, "{0}: Completed" with the description "Orders" gives "Orders:
			// Completed". The text is queued before the step mark, so the label updates first.
			string details = String.Format(format, SyncProfiles.Lookup(profileName).Description, arg);

			if (!formClosing)
			{
				this.uiChangesQueue.Enqueue(() => this.UpdateProgress(details));

				if (markProgressStep)
				{
					this.uiChangesQueue.Enqueue(() => this.MarkProgressStep());
				}
			}
		}

		/// <summary>
		/// Queues an info bar refresh so it runs on the timer tick.
		/// </summary>
		public void OnRefreshInfoBar(CEvents cevent)
		{
			if (!formClosing)
			{
				this.uiChangesQueue.Enqueue(() => this.RefreshInfoBar());
			}
		}


		/// <summary>
		/// False after completion, which keeps the status label blank until the next start.
		/// </summary>
		private bool showProgressUpdate = true;

		private delegate void UpdateProgressFn(string details);

		private void SynchronisationForm_Load(object sender, EventArgs e)
		{
			LayoutManager.GetScreenHeader(this).Text = "SYNCHRONISATION";
			SyncProgress.BarColor = ThemeColours.SyncWorkingColor;

			showProgressUpdate = true;

			string connectUsingFormat = Translator.Translate("ConnectedViaFormat", "Connected via {0:profile}");

			completedFormat = Translator.Translate("CompletedFormat", "{0}: Completed");
			failedFormat = Translator.Translate("FailedFormat", "{0}: Failed");
			noRouteFormat = Translator.Translate("NoRouteFormat", "{0}: No Route");
			noActionFormat = Translator.Translate("NoActionFormat", "{0}: No Action");
			feedbackFormat = Translator.Translate("FeedbackFormat", "{0}: Progress {1}%");

			ProcessObserver.Loading(this);

			ConnectivityFmtProv provider = new ConnectivityFmtProv();
			// The format is applied through ConnectivityFmtProv with an empty argument.
			this.lblConnectedVia.Text = string.Format(provider, connectUsingFormat, string.Empty);

			// Binds the log to the list. The ListChanged handler then keeps the newest row in
			// view.
			this.listSyncDetails.DataSource = syncControl.Log;

			syncControl.Log.ListChanged += new ListChangedEventHandler(this.Log_ListChanged);

			ConfigurationLoader config = new ConfigurationLoader("SyncForm");

			// Back is disabled only when the SyncForm configuration disallows AllowBack (the
			// default is false) and the control moves on by itself at completion.
			bool willAllowBack = config.BoolConfigValue("AllowBack", false);
			if ((!willAllowBack) && (syncControl.CompleteToProgress))
			{
				this.menuBackEnabled = false;
				LayoutManager.PositionSoftKeys(this);
			}

			// A running sync is only attached to, while an AutoStart sync starts unforced. In any
			// other case nothing starts here.
			if (syncControl.InProgess)
			{
				StartSynchronisation(true, false);
			}
			else if (syncControl.AutoStart)
			{
				StartSynchronisation(false, false);
			}

			EnsureVisible();
		}

		private void Log_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (!formClosing)
			{
				this.uiChangesQueue.Enqueue(() => this.EnsureVisible());
			}
		}

		private void UpdateProgress(string details)
		{
			if (showProgressUpdate)
			{
				this.lblCurrentInfo.Text = details;
			}
			else
			{
				this.lblCurrentInfo.Text = String.Empty;
			}
		}

		private void EnsureVisible()
		{
			// Scrolls to the last row only when rows exist and the list is still bound.
			if ((syncControl.Log.Count > 0) && (listSyncDetails.DataSource != null))
			{
				listSyncDetails.EnsureVisible(syncControl.Log.Count - 1);
			}

			// Each log change also keeps the backlight on.
			Evvinia.NativeMethods.Power.KeepBacklightOn();
		}

		private int blocksPerGroup;

		private delegate void MarkProgressStepFn();
		private delegate void MarkProgressCompletedFn();

		private void MarkProgressStarted()
		{
			MarkProgressStep();
		}

		private void MarkProgressStep()
		{
			// Both counts add one extra group. For example, 2 profiles with 0 completed give
			// processCount 3 and completedCount 1, so the bar is still running.
			int processCount = syncControl.ProfileCount + 1;
			int completedCount = syncControl.ProfileCompletedCount + 1;

			if (processCount > completedCount)
			{
				blocksPerGroup = CalculateBlocksPerGroup(processCount);

				SyncProgress.BarStyle = Renvaren.Controls.ProgressBar.ProgressBarBarStyle.Marquee;
				SyncProgress.MarqueeStyle = Renvaren.Controls.ProgressBar.ProgressBarMarqueeStyle.InfinitePinpong;

				int totalBlockCount = processCount * blocksPerGroup;

				// Each block is allowed 3 extra pixels. With 3 groups of 10 (30 blocks) and a
				// width of 209, (209 − 90) / 30 = 3.96, which floors to 3.
				SyncProgress.BarBlockWidth = (int) Math.Floor((double) (SyncProgress.Width - ((totalBlockCount) * (3))) / totalBlockCount);

				// The lit blocks cover the completed groups less one, and never drop below 1. For
				// example, 10 × 1 − 1 = 9.
				SyncProgress.MarqueeBlockCount = Math.Max((blocksPerGroup * completedCount) - 1, 1);
				
				// Once any profile has failed, the bar shows the failed colour after Completed has
				// a value, and the problem colour while the run continues.
				if (syncControl.ProfileFailureCount > 0)
				{
					if (syncControl.Completed.HasValue)
					{
						SyncProgress.BarColor = ThemeColours.SyncFailedColor;
					}
					else
					{
						SyncProgress.BarColor = ThemeColours.SyncProblemColor;
					}
				}
				else
				{
					SyncProgress.BarColor = ThemeColours.SyncWorkingColor;
				}

				SyncProgress.StartMarquee();
			}
			else
			{
				// When every group is complete, the marquee stops.
				if (processCount == completedCount)
				{
					SyncProgress.StopMarquee();
				}
				else
				{
					Debugger.Break();
				}
			}
		}

		private void RefreshInfoBar()
		{
			formInfoBar.Refresh();
		}

		private void MarkProgressCompleted()
		{
			// Blanks any status text that is still queued.
			showProgressUpdate = false;

			SyncProgress.StopMarquee();
			SyncProgress.BarStyle = Renvaren.Controls.ProgressBar.ProgressBarBarStyle.Continuous;
			// The designer sets Maximum to 1, so a Value of 1 fills the continuous bar.
			SyncProgress.Value = 1;

			// After a failure the form neither advances nor enables Done, and only Sync Now is
			// re-enabled.
			if (syncControl.ProfileFailureCount > 0)
			{
				SyncProgress.BarColor = ThemeColours.SyncFailedColor;
				AppSounds.MajorWarning.Emit();
			}
			else
			{
				SyncProgress.BarColor = ThemeColours.SyncWorkingColor;
				
				// TickCount is in milliseconds, so the sound plays at most once every 30 seconds.
				if (Environment.TickCount - completedEmitted > 30000)
				{
					AppSounds.SynchronisationComplete.Emit();
					completedEmitted = Environment.TickCount;
				}
				
				// When the control is set to move on at completion, the form unregisters and moves
				// to the next step. Otherwise it enables Done.
				if (syncControl.CompleteToProgress)
				{
					RemoveEventHandlers();
					Next();
				}
				else if (!menuDoneEnabled)
				{
					menuDoneEnabled = true;
				}
			}

			// Sync Now is re-enabled, but the right key still shows Done whenever Done is enabled.
			menuSyncNowEnabled = true;

			LayoutManager.PositionSoftKeys(this);
		}

		#region menu events

		private void menuShowDetails_Click(object sender, EventArgs e)
		{
			// The designer hides the list, so the first toggle shows it.
			menuShowDetailsChecked = !menuShowDetailsChecked;
			this.listSyncDetails.Visible = menuShowDetailsChecked;
			LayoutManager.PositionSoftKeys(this);
		}

		#endregion




		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelLayout = new System.Windows.Forms.Panel();
			this.lblCurrentInfo = new System.Windows.Forms.Label();
			this.listSyncDetails = new Renvaren.Controls.AdvancedList.AdvancedList();
			this.syncDetail = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.textCell1 = new Renvaren.Controls.AdvancedList.TextCell();
			this.lblConnectedVia = new System.Windows.Forms.Label();
			this.SyncProgress = new Renvaren.Controls.ProgressBar.ProgressBar();
			this.panelLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLayout
			// 
			this.panelLayout.BackColor = System.Drawing.Color.White;
			this.panelLayout.Controls.Add(this.lblCurrentInfo);
			this.panelLayout.Controls.Add(this.listSyncDetails);
			this.panelLayout.Controls.Add(this.lblConnectedVia);
			this.panelLayout.Controls.Add(this.SyncProgress);
			this.panelLayout.Location = new System.Drawing.Point(2, 65);
			this.panelLayout.Name = "panelLayout";
			this.panelLayout.Size = new System.Drawing.Size(236, 200);
			// 
			// lblCurrentInfo
			// 
			this.lblCurrentInfo.Location = new System.Drawing.Point(13, 54);
			this.lblCurrentInfo.Name = "lblCurrentInfo";
			this.lblCurrentInfo.Size = new System.Drawing.Size(209, 20);
			this.lblCurrentInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// listSyncDetails
			// 
			this.listSyncDetails.AutoBinding = true;
			this.listSyncDetails.AutoSelectRow = false;
			this.listSyncDetails.BackColor = System.Drawing.SystemColors.Window;
			this.listSyncDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listSyncDetails.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.listSyncDetails.GridLines = false;
			this.listSyncDetails.Location = new System.Drawing.Point(0, 115);
			this.listSyncDetails.Name = "listSyncDetails";
			this.listSyncDetails.ShowScrollbar = false;
			this.listSyncDetails.Size = new System.Drawing.Size(236, 85);
			this.listSyncDetails.TabIndex = 4;
			this.listSyncDetails.Templates.Add(this.syncDetail);
			this.listSyncDetails.TouchScrolling = true;
			this.listSyncDetails.Visible = false;
			// 
			// syncDetail
			// 
			this.syncDetail.CellTemplates.Add(this.textCell1);
			
			this.syncDetail.Name = "syncDetail";
			// 
			// textCell1
			// 
			this.textCell1.CellSource.ColumnName = "Display";
			this.textCell1.DesignName = "textCell1";
			this.textCell1.Location = new System.Drawing.Point(0, 0);
			this.textCell1.Size = new System.Drawing.Size(-1, 16);
			this.textCell1.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// lblConnectedVia
			// 
			this.lblConnectedVia.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblConnectedVia.Location = new System.Drawing.Point(1, 1);
			this.lblConnectedVia.Name = "lblConnectedVia";
			this.lblConnectedVia.Size = new System.Drawing.Size(232, 20);
			this.lblConnectedVia.Text = "Connected via";
			this.lblConnectedVia.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// SyncProgress
			// 
			this.SyncProgress.BackColor = System.Drawing.Color.White;
			this.SyncProgress.BarStyle = Renvaren.Controls.ProgressBar.ProgressBarBarStyle.Continuous;
			this.SyncProgress.Location = new System.Drawing.Point(13, 24);
			this.SyncProgress.Maximum = 1;
			this.SyncProgress.Name = "SyncProgress";
			this.SyncProgress.Size = new System.Drawing.Size(209, 27);
			this.SyncProgress.TabIndex = 1;
			this.SyncProgress.Text = "0 %";
			// 
			// SynchronisationForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panelLayout);
			this.Name = "SynchronisationForm";
			this.Text = "SynchronisationForm";
			this.Load += new System.EventHandler(this.SynchronisationForm_Load);
			this.panelLayout.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
