/*
 * Lays out a LayoutBaseForm for a Windows CE screen. The form fills the screen, a header panel
 * sits at the top, a soft key panel of the same size sits at the bottom, and the footer sits
 * directly above the soft keys. LayoutForm runs the positioning steps in an order where each step
 * reads sizes and locations set by earlier ones. When the left soft key action has children,
 * PositionSoftKeys builds a hidden MNAdvancedList above the left button as a numbered drop-up
 * menu, and ShowContextMenu toggles it. Picking an item by digit key, Enter or tap hides the list,
 * restores focus and the form's KeyPreview, and runs the chosen key through RunSoftKey, which
 * clicks an adapted menu item or opens a submenu in the same list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using Microsoft.WindowsCE.Forms;
using System.Drawing;

using Evvinia.CEApp.HHT;
using Renvaren.Controls.AdvancedList;
using Evvinia.Controls;
using Evvinia.Utils;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ProcessControl.Layouts;
using MenuItem = System.Windows.Forms.MenuItem;

namespace Evvinia.CEApp.ProcessControl
{
    /// <summary>
    /// One instance holds the soft key buttons, menu list and saved focus state from its latest
    /// PositionSoftKeys and ShowContextMenu calls, so the fields below always refer to the form it
    /// positioned last.
    /// </summary>
    public sealed class WindowsCELayout : LayoutBase
    {
        /// <summary>
        /// The form's KeyPreview as it was when the menu list opened; HideContextMenu puts it back.
        /// </summary>
        private bool formKeyPreview;
        /// <summary>
        /// The control that had focus when the list opened. It is captured only while this is null
        /// and is cleared again once HideContextMenu gives focus back.
        /// </summary>
        private Control focusControl;
        private ContextMenu leftMenu;
        /// <summary>
        /// Drop-up menu list for the left soft key's children. It is reused across PositionSoftKeys
        /// calls until it is disposed, then built again.
        /// </summary>
        private MNAdvancedList leftMenuList;
        /// <summary>
        /// The numbered top-level children of the left soft key. ShowContextMenu rebinds them on
        /// every opening, so a submenu shown earlier is replaced.
        /// </summary>
        private List<LayoutBaseForm.IndexedSoftKey> leftMenuKeys;
        /// <summary>
        /// Buttons last added to the soft key panel, kept so the next PositionSoftKeys call can
        /// remove them before adding new ones.
        /// </summary>
        private Button leftSoftKey;
        private Button rightSoftKey;

        public WindowsCELayout()
        {
            this.leftMenu = new ContextMenu();
            this.InputPanel = new LayoutBase.RealInputPanel(new Microsoft.WindowsCE.Forms.InputPanel());
        }

        /// <summary>
        /// Order matters here. The soft key panel copies the header's size, the footer is placed
        /// from the soft key panel's top, content from the info bar, and shortcuts from the soft
        /// key and footer panels. Reordering these calls would place panels from stale sizes.
        /// </summary>
        public override void LayoutForm(LayoutBaseForm form)
        {
            // Sizing
            this.SizeForm(form);
            this.PositionHeader(form);
            this.PositionInfoBar(form);
            this.PositionSoftKeys(form);
            this.PositionFooter(form);
            this.PositionContent(form);
            this.PositionShortcuts(form);
        }

        public override void SizeForm(LayoutBaseForm form)
        {
            form.BackColor = Program.ThemeColours.BaseFormBackColor;
            // The form covers the whole primary screen from its origin, and every later step
            // measures from this size.
            form.Size = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            form.Location = new Point(0, 0);
        }

        public override void PositionHeader(LayoutBaseForm form)
        {
            ScreenHeader screenHeader = new ScreenHeader();
            // Header height is half of what is left after subtracting Scale.Height(240), rounded
            // down. For example, if Scale.Height(240) returns 240 on a 320-pixel-tall screen,
            // headHeight is (320 - 240) / 2 = 40. PositionSoftKeys gives the soft key panel this
            // same height.
            int headHeight = (Screen.PrimaryScreen.Bounds.Height - Evvinia.Utils.Scale.Height(240)) / 2;

            form.headerPanel.Size = new Size(Screen.PrimaryScreen.Bounds.Width, headHeight);
            form.headerPanel.Location = new Point(0, 0);
            screenHeader.ShowBottomBorder = false;
            screenHeader.AllowMixedCase = false;

            // Divides the panel height by the scale factor to get back to unscaled units, then
            // takes 2 off. With headHeight 40 and a factor of 1 this gives 38; the cast truncates
            // any fraction.
            screenHeader.HeaderHeight = (int)(headHeight / Evvinia.Utils.Scale.Factor.Height) - 2;
            screenHeader.BorderWidth = 2;
            screenHeader.HeaderWidth = form.headerPanel.Size.Width;

            screenHeader.Size = form.headerPanel.Size;
            screenHeader.Font = new Font("Tahoma", 11, FontStyle.Bold);
            screenHeader.BackColor = Program.ThemeColours.ScreenHeaderBG;
            screenHeader.BorderColor = Program.ThemeColours.ScreenHeaderBorderColor;
            screenHeader.ForeColor = Program.ThemeColours.ScreenHeaderText;
            screenHeader.Name = "screenHeader";
            screenHeader.TabIndex = 0;
            screenHeader.UpSideDown = false;

            // GetScreenHeader later finds this control again by searching the header panel's
            // controls for a ScreenHeader.
            form.headerPanel.Controls.Add(screenHeader);
        }

        public override void PositionInfoBar(LayoutBaseForm form)
        {
            // Passes empty titles with defaultTitles set, leaving the choice of titles to the
            // shared StandardPositionInfoBar.
            this.PositionInfoBar(form, String.Empty, String.Empty, true);
        }

        public override void PositionInfoBar(LayoutBaseForm form, string title, string subTitle, bool defaultTitles)
        {
            LayoutBase.StandardPositionInfoBar(form, title, subTitle, defaultTitles);
        }

        public override void PositionFooter(LayoutBaseForm form)
        {
            if (form.UsesFooterPanel)
            {
                // Footer
                int footerHeight = 21;

                // The outer panel gets the scaled 21 pixels and sits directly on top of the soft
                // key panel, so PositionSoftKeys must have run first. For example, a soft key
                // panel at Y 280 and a 21-pixel footer put the footer at Y 259.
                form.footerPanel.Size = new Size(Screen.PrimaryScreen.Bounds.Width, Evvinia.Utils.Scale.Height(footerHeight));
                form.footerPanel.Location = new Point(0, form.softKeyPanel.Location.Y - form.footerPanel.Size.Height);

                FooterPanel footerPanel = new FooterPanel();
                footerPanel.BackColor = Program.ThemeColours.FooterPanelBG;
                footerPanel.BaseLine = 10;
                footerPanel.BoldRightMargin = 0;
                footerPanel.Font = new Font("Tahoma", 9, FontStyle.Regular);
                footerPanel.ForeColor = Program.ThemeColours.FooterPanelText;
                footerPanel.Gutter = 4;
                footerPanel.HelpElements = null;
                footerPanel.HelpMargin = 5;
                footerPanel.HelpSpacers = null;
                footerPanel.LeftRight = false;
                footerPanel.LeftRightText = "";
                footerPanel.LeftRightTextSpacer = 3;
                footerPanel.Location = new Point(0, 247);
                footerPanel.Name = "footerPanel";
                footerPanel.PanelHeight = footerHeight;
                footerPanel.Separation = 3;
                footerPanel.ShowHelp = true;
                footerPanel.ShowReadOnly = false;
                footerPanel.Size = new Size(240, footerHeight);
                footerPanel.StartOffset = 3;
                footerPanel.Sticky = true;
                footerPanel.TabIndex = 0;
                footerPanel.UpDown = false;
                footerPanel.UpDownMargin = 3;
                footerPanel.UpDownText = "";
                footerPanel.UpDownTextSpacer = 1;
                footerPanel.UpSideDown = false;

                // GetScreenFooter later reads this as the footer panel's first control.
                form.footerPanel.Controls.Add(footerPanel);
            }
            else
            {
                // Without a footer, the panel keeps zero height at the soft key panel's top. Later
                // steps that subtract footerPanel's height then subtract nothing, and
                // GetScreenFooter, which reads the first control, has none to read.
                form.footerPanel.Size = new Size(form.Size.Width, 0);
                form.footerPanel.Location = new Point(0, form.softKeyPanel.Location.Y - form.footerPanel.Size.Height);
            }
        }

        public override void PositionShortcuts(LayoutBaseForm form)
        {
            // On a square screen the form height is set to the full screen height again. On other
            // screens the shortcuts panel collapses to zero height at the same Y that
            // PositionFooter gives the footer.
            if (HHT.Hardware.Instance.Device.ScreenAspectRatio == DeviceFactory.Interfaces.AspectRatio.Square)
            {
                form.Size = new Size(form.Size.Width, Screen.PrimaryScreen.Bounds.Height);
            }
            else
            {
                form.shortcutsPanel.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 0);
                form.shortcutsPanel.Location = new Point(0, form.softKeyPanel.Location.Y - form.footerPanel.Size.Height);
            }
        }

        /// <summary>
        /// Builds a menu item from a soft key, copying its text into both Text and OriginalText
        /// along with its Checked and Enabled states. A leaf key's handler runs on Click. A key
        /// with children runs its handler on Popup instead and gets one item per child, built by
        /// recursing through AddSubMenuItems, so nesting of any depth is copied.
        /// </summary>
        private AdaptedMenuItem AdaptSoftKey(LayoutBaseForm.SoftKey softKey)
        {
            AdaptedMenuItem menuItem = new AdaptedMenuItem();
            menuItem.Text = softKey.Text;
            menuItem.OriginalText = softKey.Text;
            menuItem.Checked = softKey.Checked;
            menuItem.Enabled = softKey.Enabled;
            
            if (softKey.Handler != null && softKey.Children == null)
            {
                menuItem.Click += softKey.Handler;
            }
            if (softKey.Children != null)
            {
                if (softKey.Handler != null) 
                    menuItem.Popup += softKey.Handler;
                AddSubMenuItems(menuItem, softKey.Children);
            }
            return menuItem;
        }

        /// <summary>
        /// Adapts each child and appends it in the given order; together with AdaptSoftKey this
        /// recursion mirrors the whole key tree.
        /// </summary>
        private void AddSubMenuItems(MenuItem parent, IEnumerable<LayoutBaseForm.SoftKey> children)
        {
            foreach (LayoutBaseForm.SoftKey menuItem in children)
            {
                parent.MenuItems.Add(this.AdaptSoftKey(menuItem));
            }
        }

        /// <summary>
        /// Same as the MenuItem overload, but fills a top-level ContextMenu.
        /// </summary>
        private void AddSubMenuItems(ContextMenu parent, IEnumerable<LayoutBaseForm.SoftKey> children)
        {
            foreach (LayoutBaseForm.SoftKey menuItem in children)
            {
                parent.MenuItems.Add(this.AdaptSoftKey(menuItem));
            }
        }

        /// <summary>
        /// Walks up the parent chain from the control that raised an event until it reaches a Form.
        /// It returns null if the sender is null, is not a control, or has no Form ancestor.
        /// Senders here include the left soft key button, the menu list and the form itself, and
        /// each resolves to the hosting form.
        /// </summary>
        private Control FindSuitableBaseForm(Control sender)
        {
            if (sender != null)
            {
                if (sender is LayoutBaseForm || sender is Form)
                {
                    return sender;
                }
                else if (sender.Parent != null)
                {
                    return this.FindSuitableBaseForm(sender.Parent);
                }
            }
            return null;
        }

        private void ShowContextMenu(object sender, EventArgs e)
        {
            // The rest of this method needs a form here: the casts and parentForm.Controls below
            // use the result without a null check.
            Control parentForm = this.FindSuitableBaseForm(sender as Control);
            if (this.leftMenuList.IsDisposed)
            {
                // disposed with a form shown over this one (the phone dialler): this form's soft keys make a new list
                ((LayoutBaseForm)parentForm).LeftSoftKey -= this.ShowContextMenu; // PositionSoftKeys adds it again
                // PositionSoftKeys creates the replacement list, binds the top-level keys and adds
                // the handler back, so the rest of this method works on the new list.
                this.PositionSoftKeys((LayoutBaseForm)parentForm);
            }
            
            // Find the currently focussed control to enable us to put
            // focus back there once we hide the menu.
            if (this.focusControl == null)
            {
                // Captured only when nothing is saved yet, so opening the list again before it
                // hides keeps the first focus target.
                this.focusControl = FindFocusControl(parentForm.Controls);
            }

            // 2 for the top and bottom rows
            int leftItemCount = this.leftMenu.MenuItems.Count + 2;
            int pixelsForMenu = 24 * leftItemCount;
            int availableScreenSpace = parentForm.Size.Height - Scale.Height(24);

            // Each call flips visibility, so the same button or hardware key both opens and closes
            // the list.
            this.leftMenuList.Visible = !this.leftMenuList.Visible;
            
            if (this.leftMenuList.Visible)
            {
                // Rebinding to the top-level keys makes every opening start at the first menu
                // level. RunSoftKey replaces this source right afterwards when it opens a submenu.
                this.leftMenuList.DataSource = this.leftMenuKeys;
                this.leftMenuList.BringToFront();
                this.leftMenuList.Focus();
                // we don't want to preview keypresses as we want the menu to have a chance to
                // use them
                this.formKeyPreview = (this.leftMenuList.Parent as Form).KeyPreview;
                (this.leftMenuList.Parent as Form).KeyPreview = false;
            }
            else
                this.HideContextMenu();
        }

        /// <summary>
        /// Undoes what ShowContextMenu set up: it hides the list, restores the form's saved
        /// KeyPreview and returns focus to the control saved on opening. Clearing focusControl lets
        /// the next opening capture whatever is focused then.
        /// </summary>
        private void HideContextMenu()
        {
            this.leftMenuList.Visible = false;
            (this.leftMenuList.Parent as Form).KeyPreview = this.formKeyPreview;

            if (this.focusControl != null)
            {
                // Restore original focus to control we were last at
                this.focusControl.Focus();
                this.focusControl = null;
            }
        }

        public override void PositionSoftKeys(LayoutBaseForm form)
        {
            // The soft key panel copies the header panel's size, so PositionHeader must have run
            // first, and it is pinned to the bottom of the form. With a 320-tall form and a
            // 40-tall header it spans Y 280 to 320.
            form.softKeyPanel.Size = new Size(form.headerPanel.Size.Width, form.headerPanel.Size.Height);
            form.softKeyPanel.Location = new Point(0, form.Size.Height - form.softKeyPanel.Size.Height);
            form.softKeyPanel.BackColor = form.BackColor;

            LayoutBaseForm.SoftKey leftSoftKey = form.LeftSoftKeyAction;
            // Removes the button this layout added on an earlier call before a new one replaces
            // it.
            if (form.softKeyPanel.Controls.Count > 0 && this.leftSoftKey != null)
                form.softKeyPanel.Controls.Remove(this.leftSoftKey);

            this.leftSoftKey = new Button();
            this.leftSoftKey.TabStop = false;
            // Each button is a third of the panel wide, and the left one is inset a scaled 10
            // pixels from the left edge. Colours are inverted against the form: a white face with
            // the form's back colour as text.
            this.leftSoftKey.Size = new Size(form.softKeyPanel.Size.Width / 3, form.softKeyPanel.Size.Height);
            this.leftSoftKey.Location = new Point(Evvinia.Utils.Scale.Width(10), 0);
            this.leftSoftKey.BackColor = Color.White;
            this.leftSoftKey.ForeColor = form.BackColor;

            // With no left action the button stays blank and gets no handlers.
            if (leftSoftKey != null)
            {
                this.leftSoftKey.Text = leftSoftKey.Text;
                // Focusing the button first matters to leftMenuList_LostFocus, which leaves the
                // list open while the button holds focus. That leaves the toggling to
                // ShowContextMenu, which is added to Click later.
                this.leftSoftKey.Click += new EventHandler(leftSoftKey_Click);

                if (leftSoftKey.Handler != null)
                {
                    this.leftSoftKey.Click += leftSoftKey.Handler;
                    // The handler is wired twice: to the on-screen button's Click, and to the
                    // form's LeftSoftKey event, which leftMenuList_KeyDown also invokes for the
                    // hardware key.
                    form.LeftSoftKey += leftSoftKey.Handler;
                }

                // if softkey has children, show them on our generated menu
                if (leftSoftKey.Children != null)
                {
                    // Removing ShowContextMenu before it is added again at the end of this block
                    // stops a live list from being toggled twice per key press when soft keys are
                    // positioned again. When the list is disposed, ShowContextMenu removes the
                    // handler itself before calling here.
                    if (this.leftMenuList != null && !this.leftMenuList.IsDisposed && form.LeftSoftKey != null)
                        form.LeftSoftKey -= new EventHandler(this.ShowContextMenu);
                    if (this.leftMenuList == null || this.leftMenuList.IsDisposed)
                    {
                        // A new list gets its event handlers once, here; a reused list keeps the
                        // ones it already has.
                        this.leftMenuList = new MNAdvancedList();
                        this.leftMenuList.MouseUp += new MouseEventHandler(this.leftMenuList_Click);
                        this.leftMenuList.LostFocus += new EventHandler(this.leftMenuList_LostFocus);
                        this.leftMenuList.KeyDown += new KeyEventHandler(this.leftMenuList_KeyDown);
                        this.leftMenuList.ValidateData += new ValidateDataEventHandler(this.leftMenuList_ValidateData);
                    }
                    
                    this.leftMenuList.Left = this.leftSoftKey.Left;

                    // Template positions are fixed: 0 is the normal row, 1 the header, 2 the
                    // footer and 3 the highlighted row. TemplateIndex, SelectedTemplateIndex, and
                    // the 1 and 2 given to HeaderRow and FooterRow use these same positions.
                    this.leftMenuList.Templates.Add(new WindowsCEMenu().GenerateTemplate(TemplateParameters.Empty));
                    this.leftMenuList.Templates.Add(new WindowsCEMenuHeader().GenerateTemplate(TemplateParameters.Empty));
                    this.leftMenuList.Templates.Add(new WindowsCEMenuFooter().GenerateTemplate(TemplateParameters.Empty));
                    this.leftMenuList.Templates.Add(new WindowsCEMenu().GenerateTemplate((new Set<String>() { "Selected" })));

                    this.leftMenuList.TemplateIndex = 0;
                    this.leftMenuList.SelectedTemplateIndex = 3;

                    this.leftMenuList.HeaderRow = new HeaderRow(1, new List<String>());
                    this.leftMenuList.ShowHeader = true;
                    this.leftMenuList.FooterRow = new HeaderRow(2, new List<String>());
                    this.leftMenuList.ShowFooter = true;

                    this.leftMenuList.KeyNavigation = true;

                    // Stores the numbered top-level children so ShowContextMenu can rebind them on
                    // each opening.
                    this.leftMenuList.DataSource = this.leftMenuKeys = IndexedSoftKeys(leftSoftKey.Children);

                    this.leftMenuList.Visible = false;
                    // Height is the header and footer template heights plus one row template per
                    // child, plus one pixel per gap between rows. For example, 3 children with
                    // 30-pixel rows add 90 + 2 on top of the header and footer. The scaled width
                    // 161 matches the 161-unit width of the row and header templates.
                    this.leftMenuList.Height = this.leftMenuList.HeaderRow.Template.Height + this.leftMenuList.FooterRow.Template.Height;
                    this.leftMenuList.Width = Evvinia.Utils.Scale.Width(161);

                    this.leftMenuList.Height += leftSoftKey.Children.Count() * this.leftMenuList.Templates[0].Height;
                    this.leftMenuList.Height += (leftSoftKey.Children.Count() - 1);
                    // Adding 2 makes the list's bottom edge reach 2 pixels into the soft key
                    // panel, so the list sits on the left button.
                    this.leftMenuList.Top = form.softKeyPanel.Top - this.leftMenuList.Height + 2;

                    form.Controls.Add(this.leftMenuList);
                    // Child index 0 puts the list in front of the form's other controls, so when
                    // shown it covers the content above the soft keys.
                    form.Controls.SetChildIndex(this.leftMenuList, 0);

                    // Both the on-screen button and the hardware left soft key toggle the list.
                    this.leftSoftKey.Click += new EventHandler(this.ShowContextMenu);
                    form.LeftSoftKey += new EventHandler(this.ShowContextMenu);
                }
            }
            form.softKeyPanel.Controls.Add(this.leftSoftKey);

            // The right key is built like the left one, except that RightSoftKeyAction is read
            // without a null check, so a form using this layout must supply a right action. The
            // button is right-aligned with the same 10-pixel inset: on a 240-wide panel with an
            // 80-wide button it starts at X 150.
            LayoutBaseForm.SoftKey rightSoftKey = form.RightSoftKeyAction;
            if (form.softKeyPanel.Controls.Count > 1 && this.rightSoftKey != null)
                form.softKeyPanel.Controls.Remove(this.rightSoftKey);

            this.rightSoftKey = new Button();
            this.rightSoftKey.Text = rightSoftKey.Text;
            this.rightSoftKey.TabStop = false;
            this.rightSoftKey.Size = new Size(form.softKeyPanel.Size.Width / 3, form.softKeyPanel.Size.Height);
            this.rightSoftKey.Location = new Point(form.softKeyPanel.Size.Width - this.rightSoftKey.Size.Width - Evvinia.Utils.Scale.Width(10), 0);
            this.rightSoftKey.BackColor = Color.White;
            this.rightSoftKey.ForeColor = form.BackColor;

            if (rightSoftKey.Handler != null)
            {
                this.rightSoftKey.Click += rightSoftKey.Handler;
                form.RightSoftKey += rightSoftKey.Handler;
            }

            form.softKeyPanel.Controls.Add(this.rightSoftKey);
        }

        /// <summary>
        /// Writes each normal row's 1-based position into its MenuIndex cell as the row is
        /// inserted, so the third row (InsertIndex 2) shows "3". Rows drawn with other templates
        /// are left as they are.
        /// </summary>
        private void leftMenuList_ValidateData(object sender, ValidateDataArgs e)
        {
            if (e.DataRow.TemplateIndex == 0)
            {
                if (e.DataRow.Template != null)
                    e.DataRow.Template.CellTemplates["MenuIndex"].CellSource.ConstantData = (e.InsertIndex + 1).ToString();
            }            
        }

        /// <summary>
        /// Moves focus to the button so that leftMenuList_LostFocus sees it focused and leaves
        /// closing the list to ShowContextMenu.
        /// </summary>
        private void leftSoftKey_Click(object sender, EventArgs e)
        {
            this.leftSoftKey.Focus();
        }

        /// <summary>
        /// Recursive method
        /// </summary>
        private Control FindFocusControl(Control.ControlCollection controls)
        {
            // Searches depth first: a control is checked before its children, and the first
            // focused control found is returned. It returns null when nothing in the tree has
            // focus.
            foreach (Control control in controls)
            {
                if (control.Focused)
                {
                    return control;
                }
                else if (control.Controls.Count > 0)
                {
                    Control found = this.FindFocusControl(control.Controls);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        private void leftMenuList_LostFocus(object sender, EventArgs e)
        {
            // if focus was not sent back to the menu list by the left softkey we want to close it, otherwise, don't.
            if (!this.leftSoftKey.Focused && this.FindFocusControl(leftMenuList.Parent.Controls) != null)
            {
                // Closing also needs some control in the form to hold focus. When focus leaves the
                // form entirely, such as to another window, the list is left as it is.
                this.HideContextMenu();
            }
        }

        private void leftMenuList_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.D0:
                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:
                case Keys.D6:
                case Keys.D7:
                case Keys.D8:
                case Keys.D9:
                    // Digit keys map to rows 1 to 9, with 0 standing for the tenth row. Pressing 4
                    // selects DataRows[3]; a digit beyond the row count does nothing and leaves
                    // the key unhandled.
                    int inputKey = e.KeyCode - Keys.D0;
                    if (inputKey == 0)
                        inputKey = 10;

                    if (this.leftMenuList.DataRows.Count >= inputKey)
                    {
                        this.leftMenuList.DataRows[inputKey - 1].Selected = true;
                        // Gives pending messages, such as the repaint for the new selection, a
                        // chance to run before the list hides and the key runs.
                        Application.DoEvents();
                        e.Handled = true;
                        // Hiding before running restores focus and KeyPreview first. It also lets
                        // RunSoftKey reopen the list for a submenu, since ShowContextMenu toggles
                        // the list from hidden to shown.
                        this.HideContextMenu();
                        this.RunSoftKey((this.leftMenuList.DataRows[inputKey - 1] as BoundRow).Data as LayoutBaseForm.SoftKey);
                    }
                    break;
                case Keys.Enter:
                    if (this.leftMenuList.SelectedRow != null)
                    {
                        e.Handled = true;
                        this.HideContextMenu();
                        this.RunSoftKey((this.leftMenuList.SelectedRow as BoundRow).Data as LayoutBaseForm.SoftKey);
                    }
                    break;
            }

            // The left soft key is forwarded to the form's LeftSoftKey handlers, which include
            // ShowContextMenu and so close the list. This happens only while KeyPreview is off, as
            // ShowContextMenu sets it on opening. The right soft key below is forwarded whatever
            // KeyPreview is.
            if (e.KeyCode == AppKeys.LeftSoftKeyValue && (this.leftMenuList.Parent as LayoutBaseForm).LeftSoftKey != null && !((this.leftMenuList.Parent as LayoutBaseForm).KeyPreview))
            {
                e.Handled = true;
                (this.leftMenuList.Parent as LayoutBaseForm).LeftSoftKey.Invoke(this.leftMenuList, e);
            }

            if (e.KeyCode == AppKeys.RightSoftKeyValue && (this.leftMenuList.Parent as LayoutBaseForm).RightSoftKey != null)
            {
                e.Handled = true;
                (this.leftMenuList.Parent as LayoutBaseForm).RightSoftKey.Invoke(this.leftMenuList, e);
            }
        }
        
        /// <summary>
        /// Handles taps on MouseUp. Only a tap on a BoundRow runs a key; taps landing on other rows
        /// do nothing.
        /// </summary>
        private void leftMenuList_Click(object sender, MouseEventArgs e)
        {
            AdvancedList advList = this.leftMenuList;

            if (advList.GetCellAtPoint(new Point(e.X, e.Y)).DataRow is BoundRow)
            {
                Application.DoEvents();   
                this.HideContextMenu();
                this.leftMenuList.Visible = false;
                this.RunSoftKey((advList.GetCellAtPoint(new Point(e.X, e.Y)).DataRow as BoundRow).Data as LayoutBaseForm.SoftKey);
            }
        }

        /// <summary>
        /// Runs the key chosen from the menu list as a menu item runs it (its handler gets the menu item, with the key's
        /// Checked and OriginalText, as the forms' menu handlers expect); a key with a submenu shows its keys in the list.
        /// </summary>
        private void RunSoftKey(LayoutBaseForm.SoftKey softKey)
        {
            // A disabled key does nothing; both callers have already hidden the list.
            if (!softKey.Enabled)
            {
                return;
            }
            if (softKey.Children == null)
            {
                AdaptedMenuItem menuItem = this.AdaptSoftKey(softKey);
                menuItem.PerformClick();
                softKey.Checked = menuItem.Checked; // the key keeps the item's state, as a menu's own item does
                return;
            }
            // Callers hide the list first, so this call shows it again, bound to the top level,
            // and the next line swaps in the chosen key's children.
            this.ShowContextMenu(this.leftMenuList.Parent, EventArgs.Empty);
            this.leftMenuList.DataSource = IndexedSoftKeys(softKey.Children);
        }

        /// <summary>The keys as the menu list shows them, numbered from 1.</summary>
        private static List<LayoutBaseForm.IndexedSoftKey> IndexedSoftKeys(IEnumerable<LayoutBaseForm.SoftKey> keys)
        {
            // Uses the index overload of Select: keys A and B become (A, 1) and (B, 2), and an
            // empty sequence gives an empty list.
            return keys.Select<LayoutBaseForm.SoftKey, LayoutBaseForm.IndexedSoftKey>((item, count) => new LayoutBaseForm.IndexedSoftKey(item, count + 1)).ToList<LayoutBaseForm.IndexedSoftKey>();
        }

        public override void PositionContent(LayoutBaseForm form)
        {
            // Centres the initial content horizontally and puts its top directly below the info
            // bar; a 200-wide control on a 240-wide screen lands at X 20. Forms with no
            // InitialContent are left untouched.
            if (form.InitialContent != null)
            {
                int screenHeight = form.Size.Height;
                int headerHeight = form.headerPanel.Size.Height;
                int infoBarHeight = form.infoBarPanel.Size.Height;
                int footerHeight = form.footerPanel.Size.Height;
                int softkeyHeight = form.softKeyPanel.Size.Height;

                form.InitialContent.Location = new Point((Screen.PrimaryScreen.Bounds.Width - form.InitialContent.Size.Width) / 2, form.infoBarPanel.Location.Y + form.infoBarPanel.Size.Height);
            }
        }

        public override IScreenHeader GetScreenHeader(LayoutBaseForm form)
        {
            // Returns the first ScreenHeader among the header panel's controls, or null if
            // PositionHeader has not added one.
            foreach (Control control in form.headerPanel.Controls)
            {
                ScreenHeader header = control as ScreenHeader;
                if (header != null)
                {
                    return header;
                }
            }
            return null;
        }

        public override Panel GetScreenHeaderPanel(LayoutBaseForm form)
        {
            return form.headerPanel;
        }

        public override InfoBar GetInfoBar(LayoutBaseForm form)
        {
            return form.formInfoBar;
        }

        public override IScreenFooter GetScreenFooter(LayoutBaseForm form)
        {
            // Expects the footer panel's first control to be the FooterPanel that PositionFooter
            // adds when UsesFooterPanel is set. If the first control is of another type, the
            // wrapper gets null.
            FooterPanel footerPanel = form.footerPanel.Controls[0] as FooterPanel;
            return new ScreenFooterWrapper(footerPanel);
        }
    }
}

namespace Evvinia.CEApp.ProcessControl.Layouts
{
    /// <summary>
    /// Row template for one menu item, 161 wide and 30 high before ScaleTemplate. It has 2-wide
    /// borders in the form's back colour at each side, a 24-wide index column and a 127-wide text
    /// column, leaving a strip from 153 to 159 in the row's back colour. Passing "Selected" in the
    /// parameters swaps the white background for the theme's highlight start colour, which is how
    /// template 3 is made.
    /// </summary>
    class WindowsCEMenu : ITemplate
    {
        public RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            RowTemplate template = new RowTemplate()
            {
                Name = "CEMenu",
                Height = 30,

                BackColor = parameters.ArbitraryData.Contains("Selected") ?
                    Program.ThemeColours.StandardSelectionListHighlightColor.StartColor : Color.White,

                ForeColor = Color.Black
            };

            template.CellTemplates.Add(new Cell()
            {
                Name = "LeftBorder",
                Bounds = new Rectangle(0, 0, 2, 30),
                BackColor = Program.ThemeColours.BaseFormBackColor
            });

            // Bound to the row's Index column, which IndexedSoftKeys fills from 1;
            // leftMenuList_ValidateData also writes the row position into this cell's constant
            // data.
            template.CellTemplates.Add(new TextCell()
            {
                Name = "MenuIndex",
                CellSource = { SourceType = CellSourceType.DataColumn, ColumnName = "Index" },
                TextFont = new Font("Tahoma", 9, FontStyle.Regular),
                Alignment = Alignment.MiddleCenter,
                Bounds = new Rectangle(2, 0, 24, 30),
            });

            template.CellTemplates.Add(new TextCell()
            {
                Bounds = new Rectangle(26, 0, 127, 30),
                CellSource = { SourceType = CellSourceType.DataColumn, ColumnName = "Text" },
                Alignment = Alignment.MiddleLeft,
                TextFont = new Font("Tahoma", 9, FontStyle.Regular)
            });
            
            template.CellTemplates.Add(new Cell()
            {
                Name = "RightBorder",
                Bounds = new Rectangle(159, 0, 2, 30),
                BackColor = Program.ThemeColours.BaseFormBackColor
            });

            return template.ScaleTemplate();
        }
    }

    /// <summary>
    /// Top edge of the menu list. A 2-high strip in the form's back colour runs across the full 161
    /// width, then 4 rows of white sit between the same 2-wide side borders the item rows use. The
    /// border therefore frames the list, and the first item gets a small white gap above it.
    /// </summary>
    public class WindowsCEMenuHeader : ITemplate
    {
        public RowTemplate GenerateTemplate(TemplateParameters parameters)
        {
            RowTemplate template = new RowTemplate()
            {
                Height = 6
            };

            template.CellTemplates.Add(new Cell()
            {
                Bounds = new Rectangle(0, 0, 161, 2),
                BackColor = Program.ThemeColours.BaseFormBackColor
            });
            
            template.CellTemplates.Add(new Cell()
            {
                Bounds = new Rectangle(0, 2, 2, 4),
                BackColor = Program.ThemeColours.BaseFormBackColor
            });

            template.CellTemplates.Add(new Cell()
            {
                Bounds = new Rectangle(2, 2, 157, 4),
                BackColor = Color.White
            });

            template.CellTemplates.Add(new Cell()
            {
                Bounds = new Rectangle(159, 2, 2, 4),
                BackColor = Program.ThemeColours.BaseFormBackColor
            });

            return template.ScaleTemplate();
        }
    }
}
