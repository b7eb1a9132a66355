#region Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Evvinia.CEApp;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Utils;
using Renvaren.Controls.AdvancedList;
using Evvinia.NativeMethods;
using Evvinia.CEApp.Templates.Generic;

#endregion

namespace Evvinia.Controls
{
	/// <summary>
	/// Control to display, present and allow the   selection from a list of options
	/// </summary>
	public class SelectionList : AdvancedList
	{
		#region Delegates

		/// <summary>
		/// Delegate for receving external   notification of the fact that an item on the list has been selected
		/// </summary>
		/// <param name="args">Data by which the receiver can determine which     list item was selected and how it was selected.</param>
		public delegate void ItemSelectedDelegate(ItemSelectedEventArgs args);

		public delegate void FilterStatusDelegate(FilterStatusEventArgs args);

		#endregion

		public enum ListMode
		{
			IndexKey,
			Filter
		}

		#region Event Handlers

		/// <summary>
		/// Event to which to couple for notification that a list item has been selected
		/// </summary>
		public event ItemSelectedDelegate OnItemSelected
		{
			add { itemSelectedDelegate += value; }
			remove { itemSelectedDelegate -= value; }
		}

		public event FilterStatusDelegate FilterStatusChanged
		{
			add { filterStatusDelegate += value; }
			remove { filterStatusDelegate -= value; }
		}
		#endregion

		#region Members

		private readonly Timer filterTimer = new Timer();
		private int selectedIdx = -1;
		private ItemSelectedDelegate itemSelectedDelegate;
		private FilterStatusDelegate filterStatusDelegate;

		private LayoutBaseForm callingForm;
		public bool AlwaysVisible { get; set; }
		private Control focusControl;
		private bool formKeyPreview;

		private BindingList<Item> sourceData = new BindingList<Item>();

		private Color backBackColor;
		private Color backForeColor;
		private Color backHeaderColor;

		private bool focussed;
		private int headerTemplate;

		private ITranslator menuTranslator;

		private bool handlingSelection;
		private TextBox filterControl;
		private bool keyHandled;
		private int keyDownStackCount;
		private ListMode listSelectionMode;

		private SelectionButton headerBackButton;

		#endregion

		#region Kaystone Properties

		/// <summary>
		/// Kaystone property for setting or getting the  currently selected list item
		/// </summary>
		public string CurrentDisplay
		{
			get
			{
				return DataSource != null && ((DataSource.Count > ActiveRowIndex)) && ( ActiveRowIndex >= 0 )
					? DataSource[ActiveRowIndex].Display
					: string.Empty;
			}
			set
			{
				if ( DataSource == null )
				{
					return;
				}

				var selectedItems = from listItem in DataSource
					where listItem.Display == value
					select listItem;

				foreach ( var item in selectedItems )
				{
					ActiveRowIndex = DataSource.IndexOf(item);
					EnsureVisible(ActiveRowIndex);
					break;
				}
			}
		}
		
		/// <summary>
		/// Binding Access to the Actual Template
		/// </summary>
		public new BindingList<Item> DataSource
		{
			get { return (BindingList<Item>)base.DataSource; }
			set
			{
				sourceData = value;
				base.DataSource = value;
			}
		}

		public ListMode SelectionListMode
		{
			get { return listSelectionMode; }
			set
			{
				if ( value == ListMode.IndexKey )
					{
						ShowFooter = false;
						filterControl.TextChanged -= FilterControl_TextChanged;
						filterControl.KeyDown -= FilterControl_KeyDown;
						filterControl.KeyPress -= FilterControl_KeyPress;
						filterControl.Visible = false;
					}
				else
					{
						ShowFooter = true;
						FooterRow = new HeaderRow {TemplateIndex = 4}; // Footer row.
						filterControl.Visible = true;
						filterControl.Top = Height - FooterHeight + Utils.Scale.Height(5);
						filterControl.Height  = FooterHeight - Utils.Scale.Height(9);
						filterControl.KeyDown += FilterControl_KeyDown;
						filterControl.TextChanged += FilterControl_TextChanged;
						filterControl.KeyPress += FilterControl_KeyPress;

					}
					listSelectionMode = value;
			}
		}

		#endregion

		#region Life Cycle

		public SelectionList()
		{
			KeyNavigation = true; 
			GridLines = false; 
			TouchScrolling = true;
			SelectionMode = Renvaren.Controls.AdvancedList.SelectionMode.CompleteRow;
			if (!NativeMethods.Environment.DesignTime) TouchSensitivity = Program.BaseConfig.TouchSensitivity;
			Disposed += SelectionList_Disposed;

			menuTranslator = TranslatorFactory.ForName("SelectionList");

			filterTimer.Tick += FilterTimer_Tick;
			filterTimer.Interval = 1500; // Default of 1.5s to apply the filter.

			filterControl = new TextBox {Visible = false, AcceptsReturn = true, Multiline = true,BorderStyle = BorderStyle.FixedSingle};
			Controls.Add(filterControl);
		}

		/// <summary>
		/// Released the objects
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelectionList_Disposed(object sender, EventArgs e)
		{
			filterTimer.Tick -= FilterTimer_Tick;
			filterControl.TextChanged -= FilterControl_TextChanged;
			filterControl.KeyDown -= FilterControl_KeyDown;
			filterControl.KeyPress -= FilterControl_KeyPress;

			Controls.Remove(filterControl);
			filterControl.Dispose();
			filterControl = null;
		}

		#endregion

		#region Sorting and Filtering

		/// <summary>
		/// Apply the search filter
		/// </summary>
		private void FilterTimer_Tick(object sender, EventArgs e)
		{
			if ( filterStatusDelegate != null )
			{
				filterStatusDelegate(new FilterStatusEventArgs(FilterStatusEventArgs.FilterStatus.FilterApplying));
			}
			// When the text entry is empty, reset the source to the original list, otherwise apply the
			//  search filtering.
			if ( string.IsNullOrEmpty(filterControl.Text) )
			{
				base.DataSource = sourceData;
				if ( filterStatusDelegate != null )
				{
					filterStatusDelegate(new FilterStatusEventArgs(FilterStatusEventArgs.FilterStatus.FilterCleared));
				}
			}
			else
			{
				string filterText = filterControl.Text.ToLower();

				base.DataSource = new BindingList<Item>((from item in sourceData
					where Regex.Split(item.Display.ToLower(), @"\W").Any(word => word.StartsWith(filterText))
					select item).Union( from item in sourceData 
					where item.Display.ToLower().IndexOf(filterText) > 0 
					select item).ToList());

				if (filterStatusDelegate != null)
				{
					filterStatusDelegate(new FilterStatusEventArgs(FilterStatusEventArgs.FilterStatus.FilterSet));
				}
			}
			filterTimer.Enabled = false;
		}

		/// <summary>
		/// Enable the timer that decides how long to wait before enabling the filter.
		/// </summary>
		private void FilterControl_TextChanged(object sender, EventArgs e)
		{
			filterTimer.Enabled = false;
			filterTimer.Enabled = true;
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Handles the back button being pressed
		/// </summary>
		/// <param name="sender">Object invoking the back method</param>
		/// <param name="e"></param>
		private void OnBack(object sender, EventArgs e)
		{
			if ( itemSelectedDelegate == null || !focussed )
			{
				return;
			}
			Refresh();
			LoseFocus();

			itemSelectedDelegate(new ItemSelectedEventArgs(null, Item.SelectionType.None));
			keyDownStackCount = 0;
			keyHandled = false;
		}

		/// <summary>
		/// Handles the selection of a list item via the softkey
		/// </summary>
		/// <param name="sender">Object invoking the selection</param>
		/// <param name="e"></param>
		private void OnSelect(object sender, EventArgs e)
		{
			SelectCurrentItem(true, Item.SelectionType.SoftKey);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if ( keyHandled )
			{
				keyHandled = false;
				return;
			}
			keyDownStackCount--;

			base.OnKeyUp(e);


			if ( e.KeyCode == AppKeys.BackKeyValue )
			{
				OnBack(this, e);
				e.Handled = true;
			}
		}

		protected override void OnClick(EventArgs e)
		{
			selectedIdx = ActiveRowIndex;
			base.OnClick(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);

			if ( focussed )
			{
				return;
			}
			if ( headerBackButton != null )
			{
				headerBackButton.Disabled = true;
			}

			if ( callingForm == null )
			{
				return;
			}
			callingForm.KeyPreview = formKeyPreview;
			callingForm.LayoutForm();
		}

		protected override void OnRowEntered(RowEnteredEventArgs e)
		{
			base.OnRowEntered(e);
			SelectCurrentItem(true, Item.SelectionType.Click);
		}

		private void SelectionList_HeaderClick(object sender, CellEventArgs e)
		{
			if ( e.Cell == null )
			{
				return;
			}

			if ( e.Cell.Name == "BackButtonCell" )
			{
				OnBack(this, e);
			}
		}

		private void SelectionList_Paint(object sender, PaintEventArgs e)
		{
			if ( headerBackButton != null )
			{
				headerBackButton.Draw(e);
			}
		}

        private void FilterControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ( e.KeyChar != '\r' )
            {
                return;
            }
            e.Handled = true;
            SelectCurrentItem(false, Item.SelectionType.Enter);
        }

		private void FilterControl_KeyDown(object sender, KeyEventArgs e)
		{
        	OnKeyDown(e);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if ((keyDownStackCount > 0))
			{
				return;
			}
			base.OnKeyDown(e);
			switch (e.KeyData)
			{
				case Keys.Enter:  // Enter key pressed.
					keyHandled = true;
					e.Handled = true;
					keyDownStackCount++;

					SelectCurrentItem(false, Item.SelectionType.Enter);
					break;
				case Keys.D0: // 0 key pressed
				case Keys.D1: // 1 key pressed
				case Keys.D2: // 2 key pressed
				case Keys.D3: // 3 key pressed
				case Keys.D4: // 4 key pressed
				case Keys.D5: // 5 key pressed
				case Keys.D6: // 6 key pressed
				case Keys.D7: // 7 key pressed
				case Keys.D8: // 8 key pressed
				case Keys.D9: // 9 key pressed
					// Only do shortcut selections.
					if (SelectionListMode == SelectionList.ListMode.IndexKey && sourceData.Count < 10)  // No point in trying to do the raising above 10 as you only have 10 keys.
					{
						keyHandled = true;
						e.Handled = true;
						keyDownStackCount++;

						// Translate the keydata value of the key pressed to its correct numeric value.
						int shortcutIndex = HotKeyIndexer.HotKeyToIndex(e.KeyData);
						if (shortcutIndex != -1)
						{
							// Select the item at index shortcutIndex-1.
							SelectItem(shortcutIndex);
						}
					}
					break;
			}

			if ( e.KeyCode == AppKeys.LeftSoftKeyValue && callingForm.LeftSoftKey != null )
			{
				callingForm.LeftSoftKey(this, e);
				e.Handled = true;
			}
			if ( e.KeyCode != AppKeys.RightSoftKeyValue )
			{
				return;
			}
			OnSelect(this, e);
			e.Handled = true;
		}

		#endregion

		/// <summary>
		/// Load the default template styles for the control.
		/// </summary>
		/// <param name="bgColor">BackColor for non-selected entries</param>
		/// <param name="bgColorAlt">BackColor for alternating entries.</param>
		/// <param name="bgSelected">BackColor for the selected entry</param>
		/// <param name="fgColor">ForeColor for non-selected entries</param>
		/// <param name="fgSelected">ForeColor for the selected entry</param>
		/// <param name="bgHeader">BackColor for the control header area</param>
		public void LoadDefaultTemplates(Color bgColor, Color bgColorAlt, Color bgSelected, Color fgColor, Color fgSelected, Color bgHeader)
		{
			LoadDefaultTemplates(bgColor,bgColorAlt,bgSelected,fgColor,fgSelected,bgHeader,bgColor);
		}

        public void LoadDefaultTemplates(Color bgColor, Color bgColorAlt, Color bgSelected, Color fgColor, Color fgSelected, Color bgHeader, Color bgFilter)
        {
            Templates.Clear();
            TemplateIndex = Templates.Add(GenerateTemplate("Normal", bgColor, fgColor));
            AlternateTemplateIndex = Templates.Add(GenerateTemplate("Alternate", bgColorAlt, fgColor));
            ActiveTemplateIndex = SelectedTemplateIndex = Templates.Add(GenerateTemplate("Selected", bgSelected, fgSelected));
            headerTemplate = Templates.Add(GenerateHeaderTemplate(bgHeader, fgColor));
            Templates.Add(GenerateFooterTemplate(bgFilter, fgColor));
            backBackColor = bgSelected;
            backForeColor = fgSelected;
            backHeaderColor = bgHeader;
            filterControl.BackColor = bgFilter;
            filterControl.ForeColor = fgColor;
            filterControl.Bounds = Templates["Footer"].CellTemplates["EntryCell"].Bounds;
            filterControl.Top = Height - FooterHeight + Utils.Scale.Height(5);
            filterControl.Height = FooterHeight - Utils.Scale.Height(9);
            filterControl.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Bottom;

        }

        public void ExternalSelect()
        {
            SelectCurrentItem(false, Item.SelectionType.None);
        }

		
		#region Soft keys

		/// <summary>
		/// Generate the menu options for LSK when the control has taken focus
		/// </summary>
		/// <param name="formLeftSoftKey"></param>
		/// <returns>Soft key structure</returns>
		public LayoutBaseForm.SoftKey LeftSoftKeyHandler(LayoutBaseForm.SoftKey formLeftSoftKey)
		{
			return focussed ? new LayoutBaseForm.SoftKey(menuTranslator.Translate("LeftMenuText", "Menu"), LeftSoftKeyMenu) : formLeftSoftKey;
		}

		/// <summary>
		/// Generate the menu options for RSK when the control has taken focus
		/// </summary>
		/// <param name="formRightSoftKey"></param>
		/// <returns>Soft key structure</returns>
		public LayoutBaseForm.SoftKey RightSoftKeyHandler(LayoutBaseForm.SoftKey formRightSoftKey)
		{
			return focussed ? new LayoutBaseForm.SoftKey(menuTranslator.Translate("RightMenuText", "Select"), OnSelect) : formRightSoftKey;
		}

		#endregion
		
		/// <summary>
		/// Invoked to take focus of the control
		/// </summary>
		/// <param name="callingForm"></param>
		public void TakeFocus(LayoutBaseForm callingForm, string headingText)
		{
			this.callingForm = callingForm;

			FindFocusControl(callingForm.Controls);
			if ( focusControl == null )
			{
				focusControl = this.callingForm;
			}
			formKeyPreview = this.callingForm.KeyPreview;
			this.callingForm.KeyPreview = false;

			ShowHeader = false;

			if ( !string.IsNullOrEmpty(headingText) )
			{
                Paint += SelectionList_Paint;
				HeaderRow = new HeaderRow(headerTemplate, new List<string> { headingText });
				ShowHeader = true;
				if ( headerBackButton == null )
				{
					headerBackButton = new SelectionButton
						{
							HotKeyLocation = SelectionButton.HotKeyPosition.Left,
							Text = menuTranslator.Translate("BackMenuText", "Back"),
							Bounds = Templates[headerTemplate].CellTemplates["BackButtonCell"].Bounds
						};
					HeaderClick += SelectionList_HeaderClick;
					headerBackButton.HotKeyBackColor = backBackColor;
					headerBackButton.HotKeyForeColor = backForeColor;
					headerBackButton.BackColor = backHeaderColor;
					headerBackButton.HotKey = ' ';
				}
				headerBackButton.Disabled = false;
			}
            if (SelectionListMode == ListMode.Filter && filterControl != null)
            {
                filterControl.Focus();
            }
            else
            {
                Focus();
            }
			focussed = true;
			callingForm.LayoutForm();
		}
		/// <summary>
		/// Sets the active index of the list when given the value of an entry in the list.
		/// 
		/// This method will perform a linear search over all the enties, therefore if you know the list index of the value you wish to change to, you should use the indexed getter.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="value">The value of the list entry you wish to make active</param>
		public void CurrentValue_Set<T>(T value)
		{
			if ( DataSource == null )
			{
				return;
			}

			var selectedItems = from listItem in DataSource
								where listItem.Value.Equals(value)
								select listItem;

			foreach ( var item in selectedItems )
			{
				ActiveRowIndex = DataSource.IndexOf(item);
			}
		}

		/// <summary>
		/// Gets the active value of the list
		/// 
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public T CurrentValue_Get<T>()
		{
            if (DataSource != null && ((DataSource.Count > ActiveRowIndex)) && ( ActiveRowIndex >= 0 ))
			{
				return (T) DataSource[ActiveRowIndex].Value;
			}
			return default(T);
		}

		/// <summary>
		/// Selects an item via an indexed shortcut number.
		/// </summary>
		/// <param name="i">The index of the item to select.</param>
		private void SelectItem(int i)
		{
			/* We need to protect the function against out of range requests given the control can 
			 * start out with no data source.
			 */
			if ((DataSource != null) && (i <= DataSource.Count - 1))
			{
				ActiveRowIndex = i;

				Application.DoEvents();
				//soft-select the new index
				SelectCurrentItem(false, Item.SelectionType.NumericKey);
			}
			else
			{
				keyHandled = false;
			}
		}

		#region Menu Code
		private IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
		{
			get
			{
				yield return new LayoutBaseForm.SoftKey(menuTranslator.Translate("BackMenuText", "Back"), OnBack);
			}
		}

		/// <summary>
		/// Loses focus of the control, current selection remains but highlighting removed.
		/// </summary>
		private void LoseFocus()
		{
			focussed = false;
			filterTimer.Enabled = false;
			if ( focusControl != null )
			{
				focusControl.Focus();
			}
			if ( headerBackButton != null )
			{
				headerBackButton.Disabled = true;
			}
			if ( callingForm == null )
			{
				return;
			}
			callingForm.KeyPreview = formKeyPreview;
			callingForm.LayoutForm();
		}

		/// <summary>
		/// Locates the control that had focus when invoked on the parent form
		/// </summary>
		/// <param name="controls">Collection of controls as passed into the  TakeFocus method</param>
		private void FindFocusControl(Control.ControlCollection controls)
		{
			foreach ( Control c in controls )
			{
				if ( c.Focused )
				{
					focusControl = c;
					break;
				}
				if ( c.Controls.Count > 0 )
				{
					FindFocusControl(c.Controls);
				}
			}
		}

		/// <summary>
		/// Applies the current selection from the list
		/// </summary>
		/// <param name="refresh">If true set the control to refresh once the selection  has been made</param>
		private void SelectCurrentItem(bool refresh, Item.SelectionType selectedBy)
		{
			if ( itemSelectedDelegate == null || handlingSelection || callingForm == null || !callingForm.AllowSwitch )
			{
				return;
			}
			handlingSelection = true;
			filterTimer.Enabled = false;

			if (refresh)
			{
				Application.DoEvents();
			}
			Item selectedItem = null;
			if ( ( ActiveRowIndex >= 0 ) )
			{
				selectedItem = DataSource[ActiveRowIndex];
			}
			if ( !AlwaysVisible )
			{
				LoseFocus();
			}
			itemSelectedDelegate(new ItemSelectedEventArgs(selectedItem, selectedBy));

			keyDownStackCount = 0;
			keyHandled = false;
			handlingSelection = false;
		}

		#endregion

		/// <summary>
		/// Event arguments passed to notify of a list item being selected.
		/// </summary>
		public class ItemSelectedEventArgs : EventArgs
		{
			public ItemSelectedEventArgs(Item i, Item.SelectionType selectedBy)
			{
				ItemSelected = i;
				SelectionType = selectedBy;
			}

			/// <summary>
			/// The list item that was selected
			/// </summary>
			public Item ItemSelected { get; private set; }

			/// <summary>
			/// How the list item was selected
			/// </summary>
			public Item.SelectionType SelectionType { get; private set; }
		}
		/// <summary>
		/// Whether the list is busy loading (its filter being applied).
		/// </summary>
		public static class LoadStatus
		{
			public const FilterStatusEventArgs.FilterStatus Busy = FilterStatusEventArgs.FilterStatus.FilterApplying;
		}

		public class FilterStatusEventArgs : EventArgs
		{
			/// <summary>
			/// Filter list item type
			/// </summary>
			public enum FilterStatus
			{
				FilterApplying,
				FilterSet,
				FilterCleared
			}

			public FilterStatus Status { get; set; }

			public FilterStatusEventArgs(FilterStatus status)
			{
				Status = status;
			}
		}

		#region Item Class

		/// <summary>
		/// Stucture to hold the index/display and value of an item in the list.
		/// </summary>
		public class Item
		{
			/// <summary>
			/// List item type
			/// </summary>
			public enum SelectionType
			{
				Click,
				Enter,
				NumericKey,
				SoftKey,
				None
			}

			public Item(int index, string display, object value)
			{
				Index = index;
				Display = display;
				Value = value;
			}

			public int Index { get; set; }
			public string Display { get; set; }
			public object  Value { get; set; }
		}

		#endregion

		private static RowTemplate GenerateHeaderTemplate(Color backColour, Color foreColour)
		{
			var template = new RowTemplate {Name = "HeaderTemplate", Height = 34, BackColor = backColour};
			template.CellTemplates.Add(new TextCell
				{
					Alignment = Alignment.MiddleCenter,
					TextFont = new Font("Tahoma", 13, FontStyle.Regular),
					Name = "Heading",
					AutoHeight = true,
					Bounds = new Rectangle(5, 2, 170, 30),
					ForeColor = foreColour,
					BackColor = template.BackColor,
					CellSource =
						{
							SourceType = CellSourceType.Column,
							ColumnIndex = 0
						}
				});
			template.CellTemplates.Add(new Cell
				{
					Bounds = new Rectangle(186, 4, 56, 26),
					Name = "BackButtonCell"
				});
			return template.ScaleTemplate();
		}

		private RowTemplate GenerateTemplate(string name, Color backColor, Color foreColor)
		{
			var template = new RowTemplate {Name = name, Height = 28, BackColor = backColor};
			int offset = 4, width = 232;
			if ( SelectionListMode == ListMode.IndexKey )
			{
				template.CellTemplates.Add(new TextCell
					{
						Alignment =
							Alignment.MiddleCenter,
						TextFont =
							new Font("Tahoma", 9, FontStyle.Regular),
						Name =
							"Index",
						AutoHeight =
							true,
						Bounds =
							new
							Rectangle(0, 0, 21, 28),
						ForeColor =
							foreColor,
						BackColor =
							template.BackColor,
						CellSource =
							{
								SourceType =
									CellSourceType.
									ConstantColumn,
								ColumnName =
									"Index"
							}
					});
				width += offset;
				offset = 21;
				width -= offset;
			}
			template.CellTemplates.Add(new TextCell
				{
					Alignment = Alignment.MiddleCenter,
					TextFont = new Font("Tahoma", 12, FontStyle.Regular),
					Name = "Display",
					AutoHeight = true,
					Bounds = new Rectangle(offset, 0, width, 28),
					ForeColor = foreColor,
					BackColor = template.BackColor,
					CellSource =
						{
							SourceType = CellSourceType.ConstantColumn,
							ColumnName = "Display"
						}
				});
			return template.ScaleTemplate();
		}

		private RowTemplate GenerateFooterTemplate(Color backColor, Color foreColor)
		{
			var template = new RowTemplate {Name = "Footer", Height = 28, BackColor = backColor, ForeColor = foreColor};

			// The static "Filter:" text.
			template.CellTemplates.Add(
				new TextCell()
				{
					Alignment = Alignment.MiddleCenter,
					TextFont = new Font("Tahoma",11,FontStyle.Regular),
					CellSource = { SourceType = CellSourceType.Constant, ConstantData = menuTranslator.Text("FilterText")},
					Bounds = new Rectangle(4,0,58,28)
				});
			template.CellTemplates.Add(new Cell()
			{
				Bounds = new Rectangle(68,0,162,28),
				Name = "EntryCell"
			});
			return template.ScaleTemplate();
		}
	}
}
