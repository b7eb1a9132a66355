/*
 * Arranges a form as one full-screen area in which only the content is shown. LayoutForm first
 * sizes the form to the primary screen. It then collapses the header, info bar, footer and
 * shortcuts panels to zero height or width and stretches the initial content over the whole form.
 * Soft keys are not positioned, so the footer and shortcuts take their Y from wherever the soft
 * key panel already is. Header and footer requests get null objects that hold values but draw
 * nothing, and the input panel is a null panel whose height is 0.
 */
using Evvinia.CEApp.Menu;
using Evvinia.Controls;
using System.Windows.Forms;
using System.Collections.Generic;
using System;
using Evvinia.Utils;
using System.Drawing;

namespace Evvinia.CEApp.ProcessControl
{
    public sealed class EWPLayout : LayoutBase
    {
        /// <summary>
        /// The NullInputPanel always reports height 0 and ignores enable-changed handlers, so this
        /// layout never reacts to an on-screen input panel.
        /// </summary>
        public EWPLayout()
        {
            this.InputPanel = new NullInputPanel();
        }

        /// <summary>
        /// Order matters here. SizeForm must run first because the later steps read form.Size.
        /// PositionFooter must come before PositionShortcuts, which reads the footer height that
        /// PositionFooter sets.
        /// </summary>
        public override void LayoutForm(LayoutBaseForm form)
        {
            SizeForm(form);
            PositionHeader(form);
            PositionInfoBar(form);
            PositionSoftKeys(form);
            PositionFooter(form);
            PositionContent(form);
            PositionShortcuts(form);
        }

        public override void SizeForm(LayoutBaseForm form)
        {
            form.BackColor = Program.ThemeColours.BaseFormBackColor;
            form.WindowState = FormWindowState.Maximized;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ControlBox = false;
            // The size is set explicitly to the primary screen's bounds as well as maximizing, so
            // form.Size already holds the full screen when the later Position calls read it.
            form.Size = Screen.PrimaryScreen.Bounds.Size;
            form.Location = new Point(0, 0);
        }

        public override void PositionHeader(LayoutBaseForm form)
        {
            // A zero-width, hidden header takes no horizontal space, and GetScreenHeaderPanel
            // still returns this panel.
            form.headerPanel.Size = new Size(0, form.Size.Height);
            form.headerPanel.Location = new Point(0, 0);
            form.headerPanel.Visible = false;
        }

        public override void PositionInfoBar(LayoutBaseForm form)
        {
            PositionInfoBar(form, String.Empty, String.Empty, true);
        }

        public override void PositionInfoBar(LayoutBaseForm form, String title, String subtitle, bool defaultTitles)
        {
            form.infoBarPanel.Location = new Point(0, 0);
            // The title, subtitle and defaultTitles arguments are ignored. No InfoBar is created
            // here, unlike StandardPositionInfoBar, so GetInfoBar returns whatever
            // form.formInfoBar already holds.
            form.infoBarPanel.Size = new Size(form.Size.Width, 0);
        }

        public override void PositionFooter(LayoutBaseForm form)
        {
            form.footerPanel.Size = new Size(form.Size.Width, 0);
            // With a zero height, the footer's Y equals the soft key panel's Y. For example, a
            // soft key panel at Y 290 puts the footer at 290 - 0 = 290.
            form.footerPanel.Location = new Point(0, form.softKeyPanel.Location.Y - form.footerPanel.Size.Height);
        }

        public override void PositionShortcuts(LayoutBaseForm form)
        {
            // The width comes from the screen rather than the form, which gives the same value
            // because SizeForm set the form to the screen size.
            form.shortcutsPanel.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 0);
            form.shortcutsPanel.Location = new Point(0, form.softKeyPanel.Location.Y - form.footerPanel.Size.Height);
        }

        /// <summary>
        /// Turns a soft key into a menu item. A key with a non-null Children collection becomes a
        /// submenu: its Handler is wired to Popup, not Click, and each child is adapted recursively
        /// through AddSubMenuItems. A key with no children gets its Handler on Click. An empty but
        /// non-null Children still counts as a submenu, so Click is never wired for it.
        /// </summary>
        private AdaptedMenuItem AdaptSoftKey(LayoutBaseForm.SoftKey softKey)
        {
            AdaptedMenuItem returnValue = new AdaptedMenuItem();
            returnValue.Text = softKey.Text;
            returnValue.OriginalText = softKey.Text;
            returnValue.Checked = softKey.Checked;
            returnValue.Enabled = softKey.Enabled;
            if (softKey.Handler != null && softKey.Children == null)
            {
                returnValue.Click += softKey.Handler;
            }

            if (softKey.Children != null)
            {
                if (softKey.Handler != null)
                {
                    returnValue.Popup += softKey.Handler;
                }
                AddSubMenuItems(returnValue, softKey.Children);
            }

            return returnValue;
        }

        /// <summary>
        /// Each child is adapted through AdaptSoftKey, which in turn calls back here for any
        /// grandchildren. The recursion ends at keys whose Children is null.
        /// </summary>
        private void AddSubMenuItems(System.Windows.Forms.MenuItem parent, IEnumerable<LayoutBaseForm.SoftKey> children)
        {
            foreach (LayoutBaseForm.SoftKey child in children)
            {
                parent.MenuItems.Add(AdaptSoftKey(child));
            }
        }

        /// <summary>
        /// Intentionally leaves the soft key panel where it is. PositionFooter and
        /// PositionShortcuts still read its Location.Y.
        /// </summary>
        public override void PositionSoftKeys(LayoutBaseForm form)
        {
        }

        /// <summary>
        /// The content fills the whole form from the origin. For a 240x320 form, the content
        /// becomes 240x320 at (0,0). When InitialContent is null, nothing is changed.
        /// </summary>
        public override void PositionContent(LayoutBaseForm form)
        {
            if (form.InitialContent != null)
            {
                int initialContentHeight = 0;

                int screenHeight = form.Size.Height;
                initialContentHeight = screenHeight;

                form.InitialContent.Location = new Point(0, 0);
                form.InitialContent.Size = new Size(form.Size.Width, initialContentHeight);
            }
        }

        /// <summary>
        /// A new NullScreenHeader is returned on each call, so values set on one result are not
        /// seen through the next call.
        /// </summary>
        public override IScreenHeader GetScreenHeader(LayoutBaseForm form)
        {
            return new NullScreenHeader();
        }

        public override Panel GetScreenHeaderPanel(LayoutBaseForm form)
        {
            return form.headerPanel;
        }

        public override InfoBar GetInfoBar(LayoutBaseForm form)
        {
            return form.formInfoBar;
        }

        /// <summary>
        /// As with the header, each call returns a fresh NullScreenFooter, so settings made on it
        /// are discarded.
        /// </summary>
        public override IScreenFooter GetScreenFooter(LayoutBaseForm form)
        {
            return new NullScreenFooter();
        }
    }
}
