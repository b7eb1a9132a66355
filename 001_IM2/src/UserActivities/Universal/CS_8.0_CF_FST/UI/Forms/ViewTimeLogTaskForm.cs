/*
 * Shows the current user's time log as a scrolling list of events, with a separate one-row list
 * above it acting as the column header. The constructor binds each cell template to a field of the
 * bound row (MainTime, RelatedTime, EventType, DayText). SetCollection supplies the data and
 * scrolls to the first or last row, and timeList_ValidateData picks a row template per event. Load
 * sets the screen header, footer and Enter key, while the Back and Done soft keys call Back() and
 * Next() to leave the screen.
 */
namespace Evvinia.CEApp.Forms.UserActivities
{
	public class ViewTimeLogTaskForm : Evvinia.CEApp.ProcessControl.TaskProcessForm, Evvinia.CEApp.Processes.UserActivities.IEventLogViewer
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panelLayout;
		/// <summary>
		/// Main data list; its Templates collection order (new day, instant, start, end, then the
		/// three highlight variants) fixes the template indices that timeList_ValidateData relies
		/// on.
		/// </summary>
		private Renvaren.Controls.AdvancedList.AdvancedList timeList;
		private System.Windows.Forms.Label lblUserName;
		private Renvaren.Controls.AdvancedList.RowTemplate rowInstant;
		private Renvaren.Controls.AdvancedList.RowTemplate rowStart;
		private Renvaren.Controls.AdvancedList.RowTemplate rowEnd;
		private Renvaren.Controls.AdvancedList.TextCell cellInstantStart;
		private Renvaren.Controls.AdvancedList.TextCell cellInstantEnd;
		private Renvaren.Controls.AdvancedList.TextCell cellInstantEvent;
		private Renvaren.Controls.AdvancedList.TextCell cellStartStart;
		private Renvaren.Controls.AdvancedList.TextCell cellStartEnd;
		private Renvaren.Controls.AdvancedList.TextCell cellStartEvent;
		private Renvaren.Controls.AdvancedList.TextCell cellEndStart;
		private Renvaren.Controls.AdvancedList.TextCell cellEndEnd;
		private Renvaren.Controls.AdvancedList.TextCell cellEndEvent;
		/// <summary>
		/// Highlight templates sit three places after their plain counterparts (indices 4 to 6) and
		/// differ by the system Highlight back color.
		/// </summary>
		private Renvaren.Controls.AdvancedList.RowTemplate rowInstantHighlight;
		private Renvaren.Controls.AdvancedList.RowTemplate rowStartHighlight;
		private Renvaren.Controls.AdvancedList.RowTemplate rowEndHighlight;
		private Renvaren.Controls.AdvancedList.TextCell cellInstantStartHighlight;
		private Renvaren.Controls.AdvancedList.TextCell cellInstantEndHighlight;
		private Renvaren.Controls.AdvancedList.TextCell cellInstantEventHighlight;
		private Renvaren.Controls.AdvancedList.TextCell cellStartStartHighlight;
		private Renvaren.Controls.AdvancedList.TextCell cellStartEndHighlight;
		private Renvaren.Controls.AdvancedList.TextCell cellStartEventHighlight;
		private Renvaren.Controls.AdvancedList.TextCell cellEndStartHighlight;
		private Renvaren.Controls.AdvancedList.TextCell cellEndEndHighlight;
		private Renvaren.Controls.AdvancedList.TextCell cellEndEventHighlight;
		/// <summary>
		/// Template index 0, used for day separator rows; it has no highlight variant.
		/// </summary>
		private Renvaren.Controls.AdvancedList.RowTemplate rowNewDay;
		private Renvaren.Controls.AdvancedList.TextCell cellNewDay;
		/// <summary>
		/// Holds no data rows and exists only to draw the Start/End/Event header aligned with
		/// timeList's 40/40/rest column layout.
		/// </summary>
		private Renvaren.Controls.AdvancedList.AdvancedList timeListHeader;
		private Renvaren.Controls.AdvancedList.RowTemplate rowHeader;
		private Renvaren.Controls.AdvancedList.TextCell headerCellStart;
		private Renvaren.Controls.AdvancedList.TextCell headerCellEnd;
		private Renvaren.Controls.AdvancedList.TextCell headerCellEvent;
		/// <summary>
		/// One-shot timer with a 300 ms interval that selects the first row when most-recent-first
		/// ordering is configured.
		/// </summary>
		private System.Windows.Forms.Timer bodgeEnsureVisibleTimer;

		#region Ctor
		public ViewTimeLogTaskForm()
		{
			// The bindings below must come after InitializeComponent, which sets empty column
			// names or column indices that these assignments replace.
			InitializeComponent();
			
			cellInstantStart.CellSource.SourceType	= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellInstantStart.CellSource.ColumnName	= "MainTime";
			cellInstantStart.FormatString			= "{0:HH:mm}";

			cellStartStart.CellSource.SourceType	= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellStartStart.CellSource.ColumnName	= "MainTime";
			cellStartStart.FormatString				= "{0:HH:mm}";

			// End rows swap the time fields: RelatedTime goes under Start and MainTime under End,
			// so the event's own time lands in the column matching its kind.
			cellEndStart.CellSource.SourceType		= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellEndStart.CellSource.ColumnName		= "RelatedTime";
			cellEndStart.FormatString				= "{0:HH:mm}";

			cellInstantEnd.CellSource.SourceType	= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellInstantEnd.CellSource.ColumnName	= "RelatedTime";
			cellInstantEnd.FormatString				= "{0:HH:mm}";

			cellStartEnd.CellSource.SourceType		= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellStartEnd.CellSource.ColumnName		= "RelatedTime";
			cellStartEnd.FormatString				= "{0:HH:mm}";

			cellEndEnd.CellSource.SourceType		= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellEndEnd.CellSource.ColumnName		= "MainTime";
			cellEndEnd.FormatString					= "{0:HH:mm}";

			// Event cells have no format string, so EventType is shown in its default text form.
			cellInstantEvent.CellSource.SourceType	= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellInstantEvent.CellSource.ColumnName	= "EventType";

			cellStartEvent.CellSource.SourceType	= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellStartEvent.CellSource.ColumnName	= "EventType";

			cellEndEvent.CellSource.SourceType		= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellEndEvent.CellSource.ColumnName		= "EventType";

			// Highlight cells repeat the plain bindings so a row looks the same apart from color
			// when selected.
			cellInstantStartHighlight.CellSource.SourceType		= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellInstantStartHighlight.CellSource.ColumnName		= "MainTime";
			cellInstantStartHighlight.FormatString					= "{0:HH:mm}";

			cellStartStartHighlight.CellSource.SourceType		= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellStartStartHighlight.CellSource.ColumnName		= "MainTime";
			cellStartStartHighlight.FormatString					= "{0:HH:mm}";

			cellEndStartHighlight.CellSource.SourceType			= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellEndStartHighlight.CellSource.ColumnName			= "RelatedTime";
			cellEndStartHighlight.FormatString						= "{0:HH:mm}";

			cellInstantEndHighlight.CellSource.SourceType		= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellInstantEndHighlight.CellSource.ColumnName		= "RelatedTime";
			cellInstantEndHighlight.FormatString					= "{0:HH:mm}";

			cellStartEndHighlight.CellSource.SourceType			= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellStartEndHighlight.CellSource.ColumnName			= "RelatedTime";
			cellStartEndHighlight.FormatString						= "{0:HH:mm}";

			cellEndEndHighlight.CellSource.SourceType			= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellEndEndHighlight.CellSource.ColumnName			= "MainTime";
			cellEndEndHighlight.FormatString						= "{0:HH:mm}";

			cellInstantEventHighlight.CellSource.SourceType		= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellInstantEventHighlight.CellSource.ColumnName		= "EventType";

			cellStartEventHighlight.CellSource.SourceType		= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellStartEventHighlight.CellSource.ColumnName		= "EventType";

			cellEndEventHighlight.CellSource.SourceType			= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellEndEventHighlight.CellSource.ColumnName			= "EventType";

			cellNewDay.CellSource.SourceType					= Renvaren.Controls.AdvancedList.CellSourceType.Field;
			cellNewDay.CellSource.ColumnName					= "DayText";

			// Without a current user the label is blanked, replacing the designer's "..."
			// placeholder.
			if (Evvinia.CEApp.Processes.UserActivity.UserStrategy.CurrentUserContext.CurrentUser != null)
			{
				lblUserName.Text = Evvinia.CEApp.Processes.UserActivity.UserStrategy.CurrentUserContext.CurrentUser.UserName;
			}
			else
			{
				lblUserName.Text = "";
			}

			// The hardware Back key goes through the same handler as the Back menu item.
			BackKey		+= new System.EventHandler(menuBack_Click);
		}
		#endregion

		#region Public Properties

		// what the user sees (and enters data on) on launch of this class
		public override System.Windows.Forms.Control InitialContent
		{
			get
			{
				return panelLayout;
			}
		}

		// overrides for Softkey text and function
		public override Evvinia.CEApp.ProcessControl.LayoutBaseForm.SoftKey LeftSoftKeyAction
		{
			get 
			{
				// The left soft key opens a menu built from LeftSoftKeyMenu instead of acting
				// directly.
				return new Evvinia.CEApp.ProcessControl.LayoutBaseForm.SoftKey("Menu", LeftSoftKeyMenu, true);
			}
		}

		public System.Collections.Generic.IEnumerable<Evvinia.CEApp.ProcessControl.LayoutBaseForm.SoftKey> LeftSoftKeyMenu
		{
			get
			{
                // An iterator, so a new Back entry is created each time the menu is enumerated.
                yield return new Evvinia.CEApp.ProcessControl.LayoutBaseForm.SoftKey("Back", new System.EventHandler(menuBack_Click), true);
			}
		}


		public override Evvinia.CEApp.ProcessControl.LayoutBaseForm.SoftKey RightSoftKeyAction
		{
			get 
			{
				return new Evvinia.CEApp.ProcessControl.LayoutBaseForm.SoftKey("Done", new System.EventHandler(menuDone_Click), true);
			}
		}
		#endregion

		#region Event handlers
		private void ViewTimeLogTaskForm_Load(object sender, System.EventArgs e)
		{
			// Header text comes from a format string filled with the context description.
			Evvinia.CEApp.ProcessControl.LayoutBaseForm.LayoutManager.GetScreenHeader(this).Text = string.Format(Evvinia.CEApp.Processes.UserActivity.UserStrategy.ViewTimeLogHeaderTextFormat, Evvinia.CEApp.Processes.UserActivity.UserStrategy.CurrentUserContext.ContextDescription);

			// Replaces the resource header strings set in InitializeComponent with translated
			// text, falling back to the English defaults.
			timeListHeader.HeaderRow = new Renvaren.Controls.AdvancedList.HeaderRow(0, new string[] { Translator.TextWithDefault("TimeListHeader0", "Start"), 
																	   Translator.TextWithDefault("TimeListHeader1", "End"), 
																	   Translator.TextWithDefault("TimeListHeader2", "Event") });

			Evvinia.CEApp.ProcessControl.LayoutBase.IScreenFooter footer = Evvinia.CEApp.ProcessControl.LayoutBaseForm.LayoutManager.GetScreenFooter(this);
			footer.UpDown		= true;
			footer.UpDownText	= "move";
			footer.HelpMargin	= 10f;
			footer.HelpText		= "/bENT/b done";
			footer.ShowHelp		= true;

			ProcessObserver.Loading(this);
			this.timeList.Focus();

			// Enter advances exactly as the Done soft key does.
			EnterKey += new System.EventHandler(EnterPressed);

			// Selects the last row if data was already supplied before Load; with no data source
			// this does nothing.
			EnsureVisible();
		}
		#endregion

		#region Event handlers
		private void menuBack_Click(object sender,System.EventArgs e)
		{
			Back();
		}
		private void menuDone_Click(object sender, System.EventArgs e)
		{
			Next();
		}

		public void SetCollection(Evvinia.CEApp.Processes.UserActivities.EventBoundList collection, Evvinia.CEApp.ConfigurationLoader config)
		{
			// Binding the collection makes timeList raise ValidateData for its rows, which sets
			// each row's template.
			timeList.DataSource = collection;
			timeList.Refresh();
			// When MostRecentFirst is true the first row is selected by the timer tick 300 ms
			// later; otherwise the last row is selected at once. Default is false.
			if(config.BoolConfigValue("MostRecentFirst", false))
			{
				bodgeEnsureVisibleTimer.Enabled = true;
			}
			else
			{
				this.EnsureVisible();
			}
		}

		/// <summary>
		/// Selects the last row, e.g. 5 rows gives ActiveRowIndex 4; skips a null source or empty
		/// list so no negative index is set.
		/// </summary>
		private void EnsureVisible()
		{
			// look at the last one...
			if (timeList.DataSource != null && timeList.DataRows.Count > 0)
				timeList.ActiveRowIndex = timeList.DataRows.Count - 1;  
		}

		/// <summary>
		/// Selects row 0 under the same null and empty guard as EnsureVisible.
		/// </summary>
		private void EnsureTopVisible()
		{
			// look at the first one...
			if (timeList.DataSource != null && timeList.DataRows.Count > 0)
				timeList.ActiveRowIndex = 0;
		}

		private void EnterPressed(object sender, System.EventArgs e)
		{
			Next();
		}
		#endregion

		private void timeList_ValidateData(object sender, Renvaren.Controls.AdvancedList.ValidateDataArgs e)
		{
			// TemplateType from the bound EventInfo is used directly as the template index, so it
			// must match the Templates order set in InitializeComponent.
			e.DataRow.TemplateIndex = ((e.DataRow as Renvaren.Controls.AdvancedList.BoundRow).Data as Evvinia.CEApp.Processes.UserActivities.EventInfo).TemplateType;  
			// Selected rows get the highlight template three places on, e.g. a start row with
			// index 2 is drawn with index 5; day rows (index 0) keep the same template when
			// selected.
			if (e.DataRow.TemplateIndex > 0)
			{
				e.DataRow.SelectedTemplateIndex = e.DataRow.TemplateIndex + 3;
			}
			else
			{
				e.DataRow.SelectedTemplateIndex = e.DataRow.TemplateIndex;
			}
		}

		/// <summary>
		/// Turning the timer off after the first tick makes it fire once per SetCollection call.
		/// </summary>
		private void bodgeEnsureVisibleTimer_Tick(object sender, System.EventArgs e)
		{
			EnsureTopVisible();
			bodgeEnsureVisibleTimer.Enabled = false;
		}

		/// <summary>
		/// Clearing the data source on dispose detaches the list from the supplied collection.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			if (disposing && timeList != null && timeList.DataSource != null)
				timeList.DataSource = null;
			base.Dispose(disposing);
		}

        /// <summary>
        /// Builds the layout: the user name label at the top, the header list at y 27 and timeList
        /// at y 43, filling a 236-pixel-wide panel, with timeList's ValidateData event and the
        /// timer's Tick wired here.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewTimeLogTaskForm));
			this.panelLayout = new System.Windows.Forms.Panel();
			this.timeList = new Renvaren.Controls.AdvancedList.AdvancedList();
			this.rowInstant = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.cellInstantStart = new Renvaren.Controls.AdvancedList.TextCell();
			this.cellInstantEnd = new Renvaren.Controls.AdvancedList.TextCell();
			this.cellInstantEvent = new Renvaren.Controls.AdvancedList.TextCell();
			this.rowStart = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.cellStartStart = new Renvaren.Controls.AdvancedList.TextCell();
			this.cellStartEnd = new Renvaren.Controls.AdvancedList.TextCell();
			this.cellStartEvent = new Renvaren.Controls.AdvancedList.TextCell();
			this.rowEnd = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.cellEndStart = new Renvaren.Controls.AdvancedList.TextCell();
			this.cellEndEnd = new Renvaren.Controls.AdvancedList.TextCell();
			this.cellEndEvent = new Renvaren.Controls.AdvancedList.TextCell();
			this.rowInstantHighlight = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.cellInstantStartHighlight = new Renvaren.Controls.AdvancedList.TextCell();
			this.cellInstantEndHighlight = new Renvaren.Controls.AdvancedList.TextCell();
			this.cellInstantEventHighlight = new Renvaren.Controls.AdvancedList.TextCell();
			this.rowStartHighlight = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.cellStartStartHighlight = new Renvaren.Controls.AdvancedList.TextCell();
			this.cellStartEndHighlight = new Renvaren.Controls.AdvancedList.TextCell();
			this.cellStartEventHighlight = new Renvaren.Controls.AdvancedList.TextCell();
			this.rowEndHighlight = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.cellEndStartHighlight = new Renvaren.Controls.AdvancedList.TextCell();
			this.cellEndEndHighlight = new Renvaren.Controls.AdvancedList.TextCell();
			this.cellEndEventHighlight = new Renvaren.Controls.AdvancedList.TextCell();
			this.rowNewDay = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.cellNewDay = new Renvaren.Controls.AdvancedList.TextCell();
			this.lblUserName = new System.Windows.Forms.Label();
			this.timeListHeader = new Renvaren.Controls.AdvancedList.AdvancedList();
			this.rowHeader = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.headerCellStart = new Renvaren.Controls.AdvancedList.TextCell();
			this.headerCellEnd = new Renvaren.Controls.AdvancedList.TextCell();
			this.headerCellEvent = new Renvaren.Controls.AdvancedList.TextCell();
			this.bodgeEnsureVisibleTimer = new System.Windows.Forms.Timer();
			this.panelLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLayout
			// 
			this.panelLayout.BackColor = System.Drawing.Color.White;
			this.panelLayout.Controls.Add(this.timeListHeader);
			this.panelLayout.Controls.Add(this.timeList);
			this.panelLayout.Controls.Add(this.lblUserName);
			this.panelLayout.Location = new System.Drawing.Point(2, 25);
			this.panelLayout.Name = "panelLayout";
			this.panelLayout.Size = new System.Drawing.Size(236, 220);
			// 
			// timeList
			// 
			this.timeList.AutoSelectRow = false;
			this.timeList.BackColor = System.Drawing.SystemColors.Control;
			this.timeList.DataRows.Clear();
			this.timeList.DelayLoad = true;
			this.timeList.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.timeList.FocusOnClick = true;
			this.timeList.GradientBackColor = new Renvaren.Controls.AdvancedList.GradientColor(System.Drawing.Color.White, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Control, Renvaren.Controls.AdvancedList.FillDirection.Horizontal);
			this.timeList.GridLines = false;
			this.timeList.KeyNavigation = true;
			this.timeList.Location = new System.Drawing.Point(0, 43);
			this.timeList.Name = "timeList";
			this.timeList.ScrollbarOverlap = false;
			this.timeList.SelectedTemplateIndex = 1;
			this.timeList.ShowScrollbar = false;
			this.timeList.Size = new System.Drawing.Size(236, 177);
			this.timeList.TabIndex = 2;
			this.timeList.TemplateIndex = 1;
			this.timeList.Templates.Add(this.rowNewDay);
			this.timeList.Templates.Add(this.rowInstant);
			this.timeList.Templates.Add(this.rowStart);
			this.timeList.Templates.Add(this.rowEnd);
			this.timeList.Templates.Add(this.rowInstantHighlight);
			this.timeList.Templates.Add(this.rowStartHighlight);
			this.timeList.Templates.Add(this.rowEndHighlight);
			this.timeList.TouchScrolling = true;
			this.timeList.ValidateData += new Renvaren.Controls.AdvancedList.ValidateDataEventHandler(this.timeList_ValidateData);
			// 
			// rowInstant
			// 
			this.rowInstant.CellTemplates.Add(this.cellInstantStart);
			this.rowInstant.CellTemplates.Add(this.cellInstantEnd);
			this.rowInstant.CellTemplates.Add(this.cellInstantEvent);
			this.rowInstant.Name = "rowInstant";
			// 
			// cellInstantStart
			// 
			this.cellInstantStart.CellSource.ColumnName = "";
			this.cellInstantStart.DesignName = "cellInstantStart";
			this.cellInstantStart.FormatString = "{0:HH:mm}";
			this.cellInstantStart.Location = new System.Drawing.Point(0, 0);
			this.cellInstantStart.Name = "TimeStart";
			this.cellInstantStart.Size = new System.Drawing.Size(40, 16);
			this.cellInstantStart.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// cellInstantEnd
			// 
			this.cellInstantEnd.CellSource.ColumnIndex = 1;
			this.cellInstantEnd.DesignName = "cellInstantEnd";
			this.cellInstantEnd.FormatString = "{0:HH:mm}";
			this.cellInstantEnd.Location = new System.Drawing.Point(40, 0);
			this.cellInstantEnd.Name = "TimeEnd";
			this.cellInstantEnd.Size = new System.Drawing.Size(40, 16);
			this.cellInstantEnd.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// cellInstantEvent
			// 
			this.cellInstantEvent.CellSource.ColumnIndex = 2;
			this.cellInstantEvent.DesignName = "cellInstantEvent";
			this.cellInstantEvent.Location = new System.Drawing.Point(80, 0);
			this.cellInstantEvent.Name = "Event";
			this.cellInstantEvent.Size = new System.Drawing.Size(-1, 16);
			this.cellInstantEvent.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// rowStart
			// 
			this.rowStart.CellTemplates.Add(this.cellStartStart);
			this.rowStart.CellTemplates.Add(this.cellStartEnd);
			this.rowStart.CellTemplates.Add(this.cellStartEvent);
			this.rowStart.Name = "rowStart";
			// 
			// cellStartStart
			// 
			this.cellStartStart.DesignName = "cellStartStart";
			this.cellStartStart.Location = new System.Drawing.Point(0, 0);
			this.cellStartStart.Size = new System.Drawing.Size(40, 16);
			this.cellStartStart.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// cellStartEnd
			// 
			this.cellStartEnd.DesignName = "cellStartEnd";
			this.cellStartEnd.ForeColor = System.Drawing.Color.Silver;
			this.cellStartEnd.Location = new System.Drawing.Point(40, 0);
			this.cellStartEnd.Size = new System.Drawing.Size(40, 16);
			this.cellStartEnd.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// cellStartEvent
			// 
			this.cellStartEvent.DesignName = "cellStartEvent";
			this.cellStartEvent.Location = new System.Drawing.Point(80, 0);
			this.cellStartEvent.Size = new System.Drawing.Size(-1, 16);
			this.cellStartEvent.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// rowEnd
			// 
			this.rowEnd.CellTemplates.Add(this.cellEndStart);
			this.rowEnd.CellTemplates.Add(this.cellEndEnd);
			this.rowEnd.CellTemplates.Add(this.cellEndEvent);
			this.rowEnd.Name = "rowEnd";
			// 
			// cellEndStart
			// 
			this.cellEndStart.DesignName = "cellEndStart";
			this.cellEndStart.ForeColor = System.Drawing.Color.Silver;
			this.cellEndStart.Location = new System.Drawing.Point(0, 0);
			this.cellEndStart.Size = new System.Drawing.Size(40, 16);
			this.cellEndStart.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// cellEndEnd
			// 
			this.cellEndEnd.DesignName = "cellEndEnd";
			this.cellEndEnd.Location = new System.Drawing.Point(40, 0);
			this.cellEndEnd.Size = new System.Drawing.Size(40, 16);
			this.cellEndEnd.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// cellEndEvent
			// 
			this.cellEndEvent.DesignName = "cellEndEvent";
			this.cellEndEvent.Location = new System.Drawing.Point(80, 0);
			this.cellEndEvent.Size = new System.Drawing.Size(-1, 16);
			this.cellEndEvent.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// rowInstantHighlight
			// 
			this.rowInstantHighlight.BackColor = System.Drawing.SystemColors.Highlight;
			this.rowInstantHighlight.CellTemplates.Add(this.cellInstantStartHighlight);
			this.rowInstantHighlight.CellTemplates.Add(this.cellInstantEndHighlight);
			this.rowInstantHighlight.CellTemplates.Add(this.cellInstantEventHighlight);
			this.rowInstantHighlight.Name = "rowInstantHighlight";
			// 
			// cellInstantStartHighlight
			// 
			this.cellInstantStartHighlight.CellSource.ColumnName = "";
			this.cellInstantStartHighlight.DesignName = "cellInstantStartHighlight";
			this.cellInstantStartHighlight.FormatString = "{0:HH:mm}";
			this.cellInstantStartHighlight.Location = new System.Drawing.Point(0, 0);
			this.cellInstantStartHighlight.Name = "TimeStart";
			this.cellInstantStartHighlight.Size = new System.Drawing.Size(40, 16);
			this.cellInstantStartHighlight.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// cellInstantEndHighlight
			// 
			this.cellInstantEndHighlight.CellSource.ColumnIndex = 1;
			this.cellInstantEndHighlight.DesignName = "cellInstantEndHighlight";
			this.cellInstantEndHighlight.FormatString = "{0:HH:mm}";
			this.cellInstantEndHighlight.Location = new System.Drawing.Point(40, 0);
			this.cellInstantEndHighlight.Name = "TimeEnd";
			this.cellInstantEndHighlight.Size = new System.Drawing.Size(40, 16);
			this.cellInstantEndHighlight.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// cellInstantEventHighlight
			// 
			this.cellInstantEventHighlight.CellSource.ColumnIndex = 2;
			this.cellInstantEventHighlight.DesignName = "cellInstantEventHighlight";
			this.cellInstantEventHighlight.Location = new System.Drawing.Point(80, 0);
			this.cellInstantEventHighlight.Name = "Event";
			this.cellInstantEventHighlight.Size = new System.Drawing.Size(-1, 16);
			this.cellInstantEventHighlight.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// rowStartHighlight
			// 
			this.rowStartHighlight.BackColor = System.Drawing.SystemColors.Highlight;
			this.rowStartHighlight.CellTemplates.Add(this.cellStartStartHighlight);
			this.rowStartHighlight.CellTemplates.Add(this.cellStartEndHighlight);
			this.rowStartHighlight.CellTemplates.Add(this.cellStartEventHighlight);
			this.rowStartHighlight.Name = "rowStartHighlight";
			// 
			// cellStartStartHighlight
			// 
			this.cellStartStartHighlight.DesignName = "cellStartStartHighlight";
			this.cellStartStartHighlight.Location = new System.Drawing.Point(0, 0);
			this.cellStartStartHighlight.Size = new System.Drawing.Size(40, 16);
			this.cellStartStartHighlight.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// cellStartEndHighlight
			// 
			this.cellStartEndHighlight.DesignName = "cellStartEndHighlight";
			this.cellStartEndHighlight.ForeColor = System.Drawing.Color.Silver;
			this.cellStartEndHighlight.Location = new System.Drawing.Point(40, 0);
			this.cellStartEndHighlight.Size = new System.Drawing.Size(40, 16);
			this.cellStartEndHighlight.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// cellStartEventHighlight
			// 
			this.cellStartEventHighlight.DesignName = "cellStartEventHighlight";
			this.cellStartEventHighlight.Location = new System.Drawing.Point(80, 0);
			this.cellStartEventHighlight.Size = new System.Drawing.Size(-1, 16);
			this.cellStartEventHighlight.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// rowEndHighlight
			// 
			this.rowEndHighlight.BackColor = System.Drawing.SystemColors.Highlight;
			this.rowEndHighlight.CellTemplates.Add(this.cellEndStartHighlight);
			this.rowEndHighlight.CellTemplates.Add(this.cellEndEndHighlight);
			this.rowEndHighlight.CellTemplates.Add(this.cellEndEventHighlight);
			this.rowEndHighlight.Name = "rowEndHighlight";
			// 
			// cellEndStartHighlight
			// 
			this.cellEndStartHighlight.DesignName = "cellEndStartHighlight";
			this.cellEndStartHighlight.ForeColor = System.Drawing.Color.Silver;
			this.cellEndStartHighlight.Location = new System.Drawing.Point(0, 0);
			this.cellEndStartHighlight.Size = new System.Drawing.Size(40, 16);
			this.cellEndStartHighlight.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// cellEndEndHighlight
			// 
			this.cellEndEndHighlight.DesignName = "cellEndEndHighlight";
			this.cellEndEndHighlight.Location = new System.Drawing.Point(40, 0);
			this.cellEndEndHighlight.Size = new System.Drawing.Size(40, 16);
			this.cellEndEndHighlight.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// cellEndEventHighlight
			// 
			this.cellEndEventHighlight.DesignName = "cellEndEventHighlight";
			this.cellEndEventHighlight.Location = new System.Drawing.Point(80, 0);
			this.cellEndEventHighlight.Size = new System.Drawing.Size(-1, 16);
			this.cellEndEventHighlight.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// rowNewDay
			// 
			this.rowNewDay.BackColor = System.Drawing.Color.Navy;
			this.rowNewDay.CellTemplates.Add(this.cellNewDay);
			this.rowNewDay.ForeColor = System.Drawing.Color.White;
			this.rowNewDay.Height = 20;
			this.rowNewDay.Name = "rowNewDay";
			// 
			// cellNewDay
			// 
			this.cellNewDay.Alignment = Renvaren.Controls.AdvancedList.Alignment.TopLeft;
			this.cellNewDay.DesignName = "cellNewDay";
			this.cellNewDay.Location = new System.Drawing.Point(0, 0);
			this.cellNewDay.Size = new System.Drawing.Size(-1, 20);
			this.cellNewDay.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			// 
			// lblUserName
			// 
			this.lblUserName.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblUserName.Location = new System.Drawing.Point(0, 5);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(239, 21);
			this.lblUserName.Text = "...";
			this.lblUserName.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// timeListHeader
			// 
			this.timeListHeader.AutoSelectRow = false;
			this.timeListHeader.BackColor = System.Drawing.SystemColors.Control;
			this.timeListHeader.DataRows.Clear();
			this.timeListHeader.DelayLoad = true;
			this.timeListHeader.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.timeListHeader.FocusOnClick = true;
			this.timeListHeader.GradientBackColor = new Renvaren.Controls.AdvancedList.GradientColor(System.Drawing.Color.White, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Control, Renvaren.Controls.AdvancedList.FillDirection.Horizontal);
			this.timeListHeader.GridLines = false;
			this.timeListHeader.HeaderRow = new Renvaren.Controls.AdvancedList.HeaderRow(0, new string[] {
						resources.GetString("timeListHeader.HeaderRow"),
						resources.GetString("timeListHeader.HeaderRow1"),
						resources.GetString("timeListHeader.HeaderRow2")});
			this.timeListHeader.KeyNavigation = true;
			this.timeListHeader.Location = new System.Drawing.Point(0, 27);
			this.timeListHeader.Name = "timeListHeader";
			this.timeListHeader.ScrollbarOverlap = false;
			this.timeListHeader.SelectedTemplateIndex = 1;
			this.timeListHeader.ShowHeader = true;
			this.timeListHeader.ShowScrollbar = false;
			this.timeListHeader.Size = new System.Drawing.Size(236, 16);
			this.timeListHeader.TabIndex = 4;
			this.timeListHeader.TemplateIndex = 1;
			this.timeListHeader.Templates.Add(this.rowHeader);
			this.timeListHeader.TouchScrolling = true;
			// 
			// rowHeader
			// 
			this.rowHeader.BackColor = System.Drawing.SystemColors.GrayText;
			this.rowHeader.CellTemplates.Add(this.headerCellStart);
			this.rowHeader.CellTemplates.Add(this.headerCellEnd);
			this.rowHeader.CellTemplates.Add(this.headerCellEvent);
			this.rowHeader.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.rowHeader.Name = "rowHeader";
			// 
			// headerCellStart
			// 
			this.headerCellStart.DesignName = "headerCellStart";
			this.headerCellStart.Location = new System.Drawing.Point(0, 0);
			this.headerCellStart.Size = new System.Drawing.Size(40, 16);
			this.headerCellStart.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			// 
			// headerCellEnd
			// 
			this.headerCellEnd.DesignName = "headerCellEnd";
			this.headerCellEnd.Location = new System.Drawing.Point(40, 0);
			this.headerCellEnd.Size = new System.Drawing.Size(40, 16);
			this.headerCellEnd.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			// 
			// headerCellEvent
			// 
			this.headerCellEvent.DesignName = "headerCellEvent";
			this.headerCellEvent.Location = new System.Drawing.Point(80, 0);
			this.headerCellEvent.Size = new System.Drawing.Size(-1, 16);
			this.headerCellEvent.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			// 
			// bodgeEnsureVisibleTimer
			// 
			this.bodgeEnsureVisibleTimer.Interval = 300;
			this.bodgeEnsureVisibleTimer.Tick += new System.EventHandler(this.bodgeEnsureVisibleTimer_Tick);
			// 
			// ViewTimeLogTaskForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panelLayout);
			this.Name = "ViewTimeLogTaskForm";
			this.Load += new System.EventHandler(this.ViewTimeLogTaskForm_Load);
			this.Controls.SetChildIndex(this.panelLayout, 0);
			this.panelLayout.ResumeLayout(false);
			this.ResumeLayout(false);
        }
	}
}
