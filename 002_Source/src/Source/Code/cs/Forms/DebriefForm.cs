/*
 * Shows a debrief summary screen. On load it takes the detailed summary from the process observer
 * and shows each entry as a row in an AdvancedList: the row's colour comes from the item's status,
 * and its font and indent come from its level. The user pages through the list with the arrow
 * buttons or the Up and Down keys, and the arrows are shown or hidden after every move or scroll.
 * Back calls the base form's Back, while Confirm and Enter both call Next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Evvinia.CEApp.Processes;
using static Evvinia.CEApp.Program;
using Evvinia.CEApp.ProcessControl;
using Renvaren.Controls.AdvancedList;

namespace Evvinia.CEApp.Forms
{
	public class DebriefForm : LayoutBaseForm
	{
		public DebriefForm()
		{
			this.InitializeComponent();
			this.BorderWidth = 2;
			// The Back key and the Back menu entry share one handler, so both leave the screen the
			// same way.
			this.BackKey = (EventHandler)Delegate.Combine(this.BackKey, new EventHandler(this.menuBack_Click));
		}

		public override Control InitialContent
		{
			get
			{
				return this.panelLayout;
			}
		}

		public override LayoutBaseForm.SoftKey LeftSoftKeyAction
		{
			get
			{
				return new LayoutBaseForm.SoftKey("Menu", this.LeftSoftKeyMenu, true);
			}
		}

		public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
		{
			get
			{
				yield return new LayoutBaseForm.SoftKey("Back", new EventHandler(this.menuBack_Click), true);
			}
		}

		public override LayoutBaseForm.SoftKey RightSoftKeyAction
		{
			get
			{
				return new LayoutBaseForm.SoftKey("Confirm", new EventHandler(this.menuNext_Click), true);
			}
		}

		private AdvancedList listDetailedItemList;

		private IDebriefProcessObserver obs;

		private int emptyRowTemplateIndex;

		private int lineRowTemplateIndex;

		private Row CreateItem(string s, int template)
		{
			return new Row
			{
				StringData = new string[] { s },
				TemplateIndex = template,
				SelectedTemplateIndex = template
			};
		}

		private bool AllowConfirmed
		{
			get
			{
				return this.allowConfirmed;
			}
			set
			{
				this.allowConfirmed = value;
			}
		}

		private void DebriefForm_Load(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// The cast requires the observer behind this form to implement
			// IDebriefProcessObserver, and obs must be set before CreateDetailedItemListView reads
			// DetailedSummary from it.
			this.obs = (IDebriefProcessObserver)base.ProcessObserver;
			base.ProcessObserver.Loading(this);
			LayoutBaseForm.LayoutManager.GetScreenHeader(this).Text = base.Translator.Translate("Debrief", "DEBRIEF");
			LayoutBaseForm.LayoutManager.GetScreenFooter(this).HelpText = base.Translator.Translate("FooterHelpText", "Review and press Done to confirm");
			this.EnterKey = (EventHandler)Delegate.Combine(this.EnterKey, new EventHandler(this.EnterPressed));
			this.CreateDetailedItemListView();
			Cursor.Current = Cursors.Default;
		}

		private RowTemplate CreateRowTemplate(float fontSize, FontStyle fontStyle, int rowHeight, int indent, DebriefItemStatus status)
		{
			Color color;
			if (status == DebriefItemStatus.Pass)
			{
				color = ThemeColours.StandardGreen;
			}
			else if (status == DebriefItemStatus.Fail)
			{
				color = ThemeColours.StandardRed;
			}
			else
			{
				color = ThemeColours.ListItemText;
			}
			// The cell starts 5 + indent * 10 pixels in, so levels 0, 1 and 2 start at 5, 15 and
			// 25; the name combines indent and colour, e.g. indent 1 in red gives "Level1"
			// followed by the colour's text.
			return new RowTemplate
			{
				Height = 10,
				Name = string.Format("Level{0}{1}", indent, color),
				CellTemplates = 
				{
					new TextCell
					{
						AutoHeight = true,
						ForeColor = color,
						Location = new Point(5 + indent * 10, 0),
						Size = new Size(-1, rowHeight),
						TextFont = new Font("Tahoma", fontSize, fontStyle)
					}
				}
			};
		}

		private void CreateDetailedItemListView()
		{
			RowTemplate item = new RowTemplate
			{
				Height = 4,
				Name = "emptyRowData",
				CellTemplates = { new TextCell() }
			};
			RowTemplate rowTemplate = new RowTemplate
			{
				Height = 20,
				Name = "LineSeparator"
			};
			rowTemplate.CellTemplates.Add(new TextCell
			{
				Location = new Point(0, 14),
				Size = new Size(-1, 2),
				BackColor = ThemeColours.ThemeStandardTitleBackground
			});
			// Top and Height fit the list into the gap between the up button docked at the panel's
			// top and the down button docked at its bottom.
			this.listDetailedItemList = new AdvancedList
			{
				AutoSelectRow = false,
				BackColor = Color.White,
				BackgroundImage = null,
				DataSource = null,
				Dock = DockStyle.Fill,
				GridLines = false,
				KeyNavigation = true,
				Location = new Point(0, 54),
				Name = "listDetailedItemList",
				ScrollbarSmallChange = 16,
				ShowScrollbar = false,
				Size = new Size(240, 153),
				TabIndex = 0,
				ToolTipAllCell = false,
				TooltipBackColor = SystemColors.Info,
				TooltipForeColor = SystemColors.InfoText,
				TouchScrolling = true,
				Visible = true,
				Top = this.btnListUp.Height,
				Height = this.panelDetailedItemList.Height - this.btnListUp.Height - this.btnListDown.Height
			};
			this.listDetailedItemList.Scroll += this.ListDetailedItemListScroll;
			// Adds three templates per status, for indents 0, 1 and 2 in that order, which is the
			// layout PopulateDetailedItemList depends on when it computes status * 3 + indent;
			// e.g. if Unspecified is zero, a status with value 2 at indent 2 maps to index 8.
			for (DebriefItemStatus debriefItemStatus = DebriefItemStatus.Unspecified; debriefItemStatus <= DebriefItemStatus.Fail; debriefItemStatus++)
			{
				this.listDetailedItemList.Templates.Add(this.CreateRowTemplate(12f, FontStyle.Bold, 20, 0, debriefItemStatus));
				this.listDetailedItemList.Templates.Add(this.CreateRowTemplate(10f, FontStyle.Bold, 16, 1, debriefItemStatus));
				this.listDetailedItemList.Templates.Add(this.CreateRowTemplate(9f, FontStyle.Regular, 15, 2, debriefItemStatus));
			}
			// Added after all status templates, so their indices follow them; Add returns the
			// index kept for later rows.
			this.emptyRowTemplateIndex = this.listDetailedItemList.Templates.Add(item);
			this.lineRowTemplateIndex = this.listDetailedItemList.Templates.Add(rowTemplate);
			this.panelDetailedItemList.Controls.Add(this.listDetailedItemList);
			this.btnListUp.BringToFront();
			this.btnListDown.BringToFront();
			this.listDetailedItemList.BringToFront();
			// The hardware Up and Down keys page the list the same way as the arrow buttons.
			this.UpKey += this.btnListUp_Click;
			this.DownKey += this.btnListDown_Click;
			this.PopulateDetailedItemList(this.obs.DetailedSummary);
			this.ShowHideScrollArrows();
		}

		private void PopulateDetailedItemList(IEnumerable<DebriefItem> detailedSummary)
		{
			this.listDetailedItemList.DataRows.Clear();
			bool flag = true;
			foreach (DebriefItem debriefItem in detailedSummary)
			{
				// IndentLevel must be 0 to 2 to stay within this status's three templates; a
				// larger value selects a template of the next status.
				int template = (int)debriefItem.Status * 3 + debriefItem.IndentLevel;
				// A separator line goes before every top-level entry except the first, so groups
				// are split without a leading line.
				if (!flag && debriefItem.IndentLevel == 0)
				{
					this.listDetailedItemList.DataRows.Add(this.CreateItem(string.Empty, this.lineRowTemplateIndex));
				}
				this.listDetailedItemList.DataRows.Add(this.CreateItem(debriefItem.Text, template));
				flag = false;
			}
			// A trailing blank row is always appended, even for an empty summary, and
			// BottomMostVisibleRow treats this last row as padding.
			this.listDetailedItemList.DataRows.Add(this.CreateItem(string.Empty, this.emptyRowTemplateIndex));
		}

		private void EnterPressed(object sender, EventArgs e)
		{
			this.NextPressed();
		}

		private void menuNext_Click(object sender, EventArgs e)
		{
			this.NextPressed();
		}

		private void menuBack_Click(object sender, EventArgs e)
		{
			base.Back();
		}

		private void NextPressed()
		{
			base.Next();
		}

		private int TopMostVisibleRow()
		{
			int result = -1;
			for (int i = 0; i < this.listDetailedItemList.DataRows.Count; i++)
			{
				if (this.listDetailedItemList.IsVisible(i))
				{
					result = i;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Scans upward from the row above the blank row and returns one past the lowest visible
		/// row, or -1 if that is the blank row, meaning the end is in view; e.g. with 10 rows,
		/// visible row 8 gives 9 = Count - 1, so -1, while lowest visible row 5 gives 6.
		/// </summary>
		private int BottomMostVisibleRow()
		{
			int result = -1;
			for (int i = this.listDetailedItemList.DataRows.Count - 2; i > 0; i--)
			{
				if (this.listDetailedItemList.IsVisible(i))
				{
					result = i + 1;
					break;
				}
			}
			if (result == this.listDetailedItemList.DataRows.Count - 1)
			{
				result = -1;
			}
			return result;
		}

		private void ShowHideScrollArrows()
		{
			// The up arrow shows whenever row 0 is not the top visible row, and the down arrow
			// shows whenever rows remain below the view.
			DebriefForm.SetImageButton(this.btnListUp, this.TopMostVisibleRow() != 0);
			DebriefForm.SetImageButton(this.btnListDown, this.BottomMostVisibleRow() != -1);
		}

		private static void SetImageButton(Renvaren.Controls.OutlookControls.ImageButton imgButton, bool enabled)
		{
			imgButton.Visible = enabled;
			imgButton.Enabled = enabled;
		}

		private void btnListUp_Click(object sender, EventArgs e)
		{
			this.MoveListUp();
		}

		private void btnListDown_Click(object sender, EventArgs e)
		{
			this.MoveListDown();
		}

		private void MoveListUp()
		{
			int num = this.TopMostVisibleRow();
			if (num > 0)
			{
				this.listDetailedItemList.EnsureVisible(num - 1, true);
			}
			this.ShowHideScrollArrows();
		}

		private void MoveListDown()
		{
			if (this.BottomMostVisibleRow() != -1)
			{
				// Moves one row by asking the list to show the row after the current top one.
				this.listDetailedItemList.EnsureVisible(this.TopMostVisibleRow() + 1, true);
			}
			this.ShowHideScrollArrows();
		}

		private void ListDetailedItemListScroll(object sender, EventArgs e)
		{
			this.ShowHideScrollArrows();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the control tree: panelLayout holds panelDetailedItemList, with the arrow buttons
		/// docked to its top and bottom, plus a hidden panelName; it also attaches DebriefForm_Load
		/// to Load.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(DebriefForm));
			this.panelLayout = new Panel();
			this.RowData = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.cellData = new TextCell();
			this.RowHeader = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.cellHeader = new TextCell();
			this.btnListUp = new Renvaren.Controls.OutlookControls.ImageButton();
			this.btnListDown = new Renvaren.Controls.OutlookControls.ImageButton();
			this.timerRotate = new Timer();
			this.panelDetailedItemList = new Panel();
			this.panelName = new Panel();
			this.panelLayout.SuspendLayout();
			((ISupportInitialize)this.btnListUp).BeginInit();
			((ISupportInitialize)this.btnListDown).BeginInit();
			this.panelDetailedItemList.SuspendLayout();
			base.SuspendLayout();
			this.panelLayout.BackColor = Color.White;
			this.panelLayout.Controls.Add(this.panelDetailedItemList);
			this.panelLayout.Controls.Add(this.panelName);
			this.panelLayout.Location = new Point(2, 28);
			this.panelLayout.Name = "panelLayout";
			this.panelLayout.Size = new Size(236, 239);
			this.panelLayout.Controls.SetChildIndex(this.panelDetailedItemList, 0);
			this.panelLayout.Controls.SetChildIndex(this.panelName, 0);
			this.RowData.CellTemplates.Add(this.cellData);
			this.RowData.Name = "RowData";
			this.cellData.DesignName = "cellData";
			this.cellData.ForeColor = Color.Red;
			this.cellData.Location = new Point(0, 0);
			this.cellData.SelectedTextCompareOptions = CompareOptions.IgnoreCase;
			this.cellData.Size = new Size(-1, 14);
			this.cellData.TextFont = new Font("Tahoma", 9f, FontStyle.Bold);
			this.RowHeader.CellTemplates.Add(this.cellHeader);
			this.RowHeader.Height = 30;
			this.RowHeader.Name = "RowHeader";
			this.cellHeader.Alignment = Renvaren.Controls.AdvancedList.Alignment.Center;
			this.cellHeader.DesignName = "cellHeader";
			this.cellHeader.ForeColor = Color.Red;
			this.cellHeader.Location = new Point(0, 0);
			this.cellHeader.SelectedBackColor = Color.Transparent;
			this.cellHeader.SelectedForeColor = Color.Red;
			this.cellHeader.SelectedTextCompareOptions = CompareOptions.IgnoreCase;
			this.cellHeader.Size = new Size(-1, 30);
			this.cellHeader.TextFont = new Font("Tahoma", 12f, FontStyle.Bold);
			this.btnListUp.AutoFocus = false;
			this.btnListUp.BackColor = Color.Transparent;
			this.btnListUp.Checked = false;
			this.btnListUp.Dock = DockStyle.Top;
			this.btnListUp.Enabled = true;
			this.btnListUp.ImageDefault = (Image)componentResourceManager.GetObject("btnListUp.ImageDefault");
			this.btnListUp.ImagePressed = (Image)componentResourceManager.GetObject("btnListUp.ImagePressed");
			this.btnListUp.ImageVgaDefault = (Image)componentResourceManager.GetObject("btnListUp.ImageVgaDefault");
			this.btnListUp.ImageVgaPressed = (Image)componentResourceManager.GetObject("btnListUp.ImageVgaPressed");
			this.btnListUp.Location = new Point(0, 43);
			this.btnListUp.MaxStretchImageSize = new Size(-1, -1);
			this.btnListUp.Name = "ImageButton";
			this.btnListUp.Size = new Size(240, 11);
			this.btnListUp.TabIndex = 0;
			this.btnListUp.Visible = true;
			this.btnListUp.VistaButtonInflate = new Size(0, 0);
			this.btnListUp.Click += this.btnListUp_Click;
			this.btnListDown.AutoFocus = false;
			this.btnListDown.BackColor = Color.Transparent;
			this.btnListDown.Checked = false;
			this.btnListDown.Dock = DockStyle.Bottom;
			this.btnListDown.Enabled = true;
			this.btnListDown.ImageDefault = (Image)componentResourceManager.GetObject("btnListDown.ImageDefault");
			this.btnListDown.ImagePressed = (Image)componentResourceManager.GetObject("btnListDown.ImagePressed");
			this.btnListDown.ImageVgaDefault = (Image)componentResourceManager.GetObject("btnListDown.ImageVgaDefault");
			this.btnListDown.ImageVgaPressed = (Image)componentResourceManager.GetObject("btnListDown.ImageVgaPressed");
			this.btnListDown.Location = new Point(0, 207);
			this.btnListDown.MaxStretchImageSize = new Size(-1, -1);
			this.btnListDown.Name = "ImageButton";
			this.btnListDown.Size = new Size(240, 11);
			this.btnListDown.TabIndex = 0;
			this.btnListDown.Visible = true;
			this.btnListDown.VistaButtonInflate = new Size(0, 0);
			this.btnListDown.Click += this.btnListDown_Click;
			this.panelDetailedItemList.BackColor = Color.Transparent;
			this.panelDetailedItemList.Controls.Add(this.btnListUp);
			this.panelDetailedItemList.Controls.Add(this.btnListDown);
			this.panelDetailedItemList.Location = new Point(0, 0);
			this.panelDetailedItemList.Name = "panelDetailedItemList";
			this.panelDetailedItemList.Size = new Size(236, 217);
			this.panelDetailedItemList.Controls.SetChildIndex(this.btnListDown, 0);
			this.panelDetailedItemList.Controls.SetChildIndex(this.btnListUp, 0);
			this.panelDetailedItemList.Visible = true;
			this.panelName.BackColor = Color.PaleGreen;
			this.panelName.Location = new Point(0, 40);
			this.panelName.Name = "panelName";
			this.panelName.Size = new Size(236, 177);
			this.panelName.Visible = false;
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.BackKeyIsEnabled = true;
			base.ClientSize = new Size(240, 268);
			base.Controls.Add(this.panelLayout);
			base.Name = "DebriefForm";
			base.PhoneKeyIsEnabled = true;
			base.Load += this.DebriefForm_Load;
			base.Controls.SetChildIndex(this.panelLayout, 0);
			this.panelLayout.ResumeLayout(false);
			((ISupportInitialize)this.btnListUp).EndInit();
			((ISupportInitialize)this.btnListDown).EndInit();
			this.panelDetailedItemList.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		private IContainer components;

		private Panel panelLayout;

		private Timer timerRotate;

		private Renvaren.Controls.AdvancedList.RowTemplate RowData;

		private TextCell cellData;

		private Renvaren.Controls.AdvancedList.RowTemplate RowHeader;

		private TextCell cellHeader;

		private Renvaren.Controls.OutlookControls.ImageButton btnListUp;

		private Renvaren.Controls.OutlookControls.ImageButton btnListDown;

		private Panel panelDetailedItemList;

		private Panel panelName;

		private bool allowConfirmed;
	}
}
