/*
 * Lays out a LayoutBaseForm for a Windows Mobile screen. It sizes the form and builds a header, an
 * info bar, a soft-key menu, an optional footer and, on 4:3 screens, a shortcuts panel, then fits
 * the content area between them. Heights mostly pass through Scale.Height, and panel widths follow
 * the primary screen width. Positions depend on one another, so LayoutForm's call order matters,
 * and the Get methods return the controls that the Position methods added.
 */
namespace Evvinia.CEApp.ProcessControl {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using Microsoft.WindowsCE.Forms;
	using Evvinia.CEApp.Menu;
	using Evvinia.Controls;
    using Evvinia.CEApp.HHT;
    using Evvinia.DeviceFactory.Interfaces;
    using MainMenu = System.Windows.Forms.MainMenu;

	public sealed class WindowsMobileLayout : LayoutBase {
		/// <summary>
		/// Wraps the platform soft input panel for use by the base layout.
		/// </summary>
		public WindowsMobileLayout() {
			InputPanel = new RealInputPanel(new InputPanel());
		}

		/// <summary>
		/// Soft keys come before the footer because the footer is placed relative to softKeyPanel.
		/// Header, info bar and footer must be sized before PositionContent subtracts their
		/// heights. Shortcuts run last and enlarge the form on 4:3 screens.
		/// </summary>
		public override void LayoutForm(LayoutBaseForm form) {
			SizeForm(form);

			PositionHeader(form);
			PositionInfoBar(form);
			PositionSoftKeys(form);
			PositionFooter(form);
			PositionContent(form);

			PositionShortcuts(form);
		}

		public override void SizeForm(LayoutBaseForm form) {
			// Keeps the width and sets the height to 268 scaled units.
			form.Size = new Size(form.Size.Width, Evvinia.Utils.Scale.Height(268));
			form.BackColor = Program.ThemeColours.BaseFormBackColor;
		}

		public override void PositionHeader(LayoutBaseForm form) {
			int panelHeight = 28;

			form.headerPanel.Size = new Size(Screen.PrimaryScreen.Bounds.Width, Evvinia.Utils.Scale.Height(panelHeight));
			form.headerPanel.Location = new Point(0, 0);

			ScreenHeader sh = new ScreenHeader();
			sh.ShowBottomBorder = false;
			sh.AllowMixedCase = false;
			// The header is drawn 2 less than the panel height, matching its 2-wide border.
			sh.HeaderHeight = panelHeight - 2;
			sh.BorderWidth = 2;
			sh.HeaderWidth = form.headerPanel.Size.Width;
			sh.Size = form.headerPanel.Size;
			sh.Font = new Font("Tahoma", 11F, FontStyle.Bold);
			sh.BackColor = Program.ThemeColours.ScreenHeaderBG;
			sh.BorderColor = Program.ThemeColours.ScreenHeaderBorderColor;
			sh.ForeColor = Program.ThemeColours.ScreenHeaderText;
			sh.Name = "screenHeader";
			sh.TabIndex = 0;
			sh.UpSideDown = false;

			form.headerPanel.Controls.Add(sh);
		}

		public override void PositionInfoBar(LayoutBaseForm form) {
			PositionInfoBar(form, String.Empty, String.Empty, true);
		}

		public override void PositionInfoBar(LayoutBaseForm form, string title, string subTitle, bool defaultTitles) {
			LayoutBase.StandardPositionInfoBar(form, title, subTitle, defaultTitles);
		}

		public override void PositionFooter(LayoutBaseForm form) {
			// The footer sits directly above the soft-key panel. Without a footer, the panel gets
			// zero height at the same spot, so later height sums are unaffected.
			if (form.UsesFooterPanel) {
				int panelHeight = 21;

				form.footerPanel.Size = new Size(Screen.PrimaryScreen.Bounds.Width, Evvinia.Utils.Scale.Height(panelHeight));
				form.footerPanel.Location = new Point(0, form.softKeyPanel.Location.Y - form.footerPanel.Size.Height);

				FooterPanel fp = new FooterPanel();
				fp.BackColor = Program.ThemeColours.FooterPanelBG;
				fp.BaseLine = 10;
				fp.BoldRightMargin = 0;
				fp.Font = new Font("Tahoma", 8F, FontStyle.Regular);
				fp.ForeColor = Program.ThemeColours.FooterPanelText;
				fp.Gutter = 4;
				fp.HelpElements = null;
				fp.HelpMargin = 5F;
				fp.HelpSpacers = null;
				fp.LeftRight = false;
				fp.LeftRightText = "";
				fp.LeftRightTextSpacer = 3;
				fp.Location = new Point(0, 247);
				fp.Name = "footerPanel";
				fp.PanelHeight = panelHeight;
				fp.Separation = 3;
				fp.ShowHelp = true;
				fp.ShowReadOnly = false;
				fp.Size = new Size(240, panelHeight);
				fp.StartOffset = 3;
				fp.Sticky = true;
				fp.TabIndex = 0;
				fp.UpDown = false;
				fp.UpDownMargin = 3;
				fp.UpDownText = "";
				fp.UpDownTextSpacer = 1;
				fp.UpSideDown = false;

				form.footerPanel.Controls.Add(fp);
			} else {
				form.footerPanel.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 0);
				form.footerPanel.Location = new Point(0, form.softKeyPanel.Location.Y - form.footerPanel.Size.Height);
			}
		}

		public override void PositionShortcuts(LayoutBaseForm form) {
			// Only 4:3 screens get shortcuts: the form grows to 346 scaled units, and the 77-unit
			// panel starts one pixel below the top of the soft-key panel.
			if (Hardware.Instance.Device.ScreenAspectRatio == AspectRatio._4By3) {
				form.Size = new Size(form.Size.Width, Evvinia.Utils.Scale.Height(346));

				int panelHeight = 77;
			
				form.shortcutsPanel.Size = new Size(Screen.PrimaryScreen.Bounds.Width, Evvinia.Utils.Scale.Height(panelHeight));
				form.shortcutsPanel.Location = new Point(0, form.softKeyPanel.Location.Y + 1);
	
				ShortcutsPanel sp = new ShortcutsPanel();
				sp.BackgroundColour = Program.ThemeColours.FooterPanelBG;
				sp.ButtonBorderColour = Program.ThemeColours.ScreenHeaderBG;
				sp.SetMiddleImage(Program.BaseConfig.ShortcutLogo);
	
				// When the back key is enabled, both shortcut keys send the back key value.
				if (form.BackKeyIsEnabled) {
					sp.LeftKey = AppKeys.BackKeyValue;
					sp.RightKey = AppKeys.BackKeyValue;
				}

				// Lets the shortcuts panel follow the footer's barcode-enabled event; this relies
				// on the FooterPanel that PositionFooter added.
				if (form.UsesFooterPanel) {
					GetScreenFooter(form).AddBarcodeEnabledEvent(new FooterPanel.BarcodeEventHandler(sp.BarcodeEnabled));
				}
				
				form.shortcutsPanel.Controls.Add(sp);
			} else {
				form.shortcutsPanel.Size = new Size(Screen.PrimaryScreen.Bounds.Width, 0);
				form.shortcutsPanel.Location = new Point(0, form.softKeyPanel.Location.Y - form.footerPanel.Size.Height);
			}
		}

		static AdaptedMenuItem AdaptSoftKey(LayoutBaseForm.SoftKey softKey) {
			return AdaptSoftKey(softKey, 0);
		}

		/// <summary>
		/// A null key gives an empty item. Items with index 1 to 9 that are not "-" separators get
		/// an accelerator prefix, so index 3 with text "Print" gives "&amp;3 Print". A key with
		/// children gets its handler on Popup and a submenu; a key without children gets it on
		/// Click.
		/// </summary>
		static AdaptedMenuItem AdaptSoftKey(LayoutBaseForm.SoftKey softKey, int index) {
			AdaptedMenuItem item = new AdaptedMenuItem();
			if (softKey != null) {
				item.OriginalText = softKey.Text;
				item.Checked = softKey.Checked;
				item.Enabled = softKey.Enabled;
				if (index > 0 && index < 10 && softKey.Text != "-") {
					item.Text = "&" + index + " " + softKey.Text;
				} else {
					item.Text = softKey.Text;
				}
				if (softKey.Handler != null && softKey.Children == null) {
					item.Click += softKey.Handler;
				}
				
				if (softKey.Children != null) {
					if (softKey.Handler != null) {
						item.Popup += softKey.Handler;
					}
	
					AddSubMenuItems(item, softKey.Children);
				}
			}
			return item;
		}

		/// <summary>
		/// Numbers children from 1 but skips separators, so A, -, B become "&amp;1 A", "-", "&amp;2
		/// B"; from the tenth numbered child on, no prefix is added.
		/// </summary>
		static void AddSubMenuItems(AdaptedMenuItem parent, IEnumerable<LayoutBaseForm.SoftKey> children) {
			int i = 1;
			foreach (LayoutBaseForm.SoftKey child in children) {
				parent.MenuItems.Add(AdaptSoftKey(child, i));
				if (child.Text != "-") i++;
			}
		}

		/// <summary>
		/// On first layout, the soft-key panel gets zero height at the form's bottom edge and a new
		/// two-item MainMenu is attached. Later calls clear and refill the existing menu, so
		/// soft-key changes appear without adding a second menu. Top-level items use index 0 and
		/// get no accelerator.
		/// </summary>
		public override void PositionSoftKeys(LayoutBaseForm form) {
			if (form.Menu == null) {
				form.softKeyPanel.Size = new Size(form.Size.Width, 0);
				form.softKeyPanel.Location = new Point(0, form.Size.Height - form.softKeyPanel.Size.Height);

				var m = new MainMenu();
				m.MenuItems.Add(AdaptSoftKey(form.LeftSoftKeyAction));
				m.MenuItems.Add(AdaptSoftKey(form.RightSoftKeyAction));
				form.AddComponent(m);
				form.Menu = m;
			} else {
				form.Menu.MenuItems.Clear();
				form.Menu.MenuItems.Add(AdaptSoftKey(form.LeftSoftKeyAction));
				form.Menu.MenuItems.Add(AdaptSoftKey(form.RightSoftKeyAction));
			}
		}

		public override void PositionContent(LayoutBaseForm form) {
			if (form.InitialContent != null) {
				// Takes the header, info bar, footer and soft-key heights and one scaled border
				// off the form height. For example, a 268 form with 28, 30, 21, 0 and a border of
				// 2 (taken unscaled here) gives 268 - 79 - 2 = 187. With no footer, one more
				// border is removed.
				int h = form.Size.Height - (form.headerPanel.Size.Height + form.infoBarPanel.Size.Height
				                            + form.footerPanel.Size.Height + form.softKeyPanel.Size.Height)
					- Evvinia.Utils.Scale.Height(form.BorderWidth);

				if (!form.UsesFooterPanel) {
					h -= Evvinia.Utils.Scale.Height(form.BorderWidth);
				}

				// Content starts just below the info bar and is inset by one border on each side.
				form.InitialContent.Location = new Point(
					Evvinia.Utils.Scale.Width(form.BorderWidth), form.infoBarPanel.Location.Y + form.infoBarPanel.Size.Height);

				form.InitialContent.Size = new Size(Screen.PrimaryScreen.Bounds.Width - 2 * Evvinia.Utils.Scale.Width(form.BorderWidth), h);
			}
		}

		public override IScreenHeader GetScreenHeader(LayoutBaseForm form) {
			// Returns the first ScreenHeader in the header panel, or null if none was added.
			foreach (object o in form.headerPanel.Controls) {
				ScreenHeader sh = o as ScreenHeader;
				if (sh != null) return sh;
			}
			return null;
		}

		public override Panel GetScreenHeaderPanel(LayoutBaseForm form) {
			return form.headerPanel;
		}

		public override InfoBar GetInfoBar(LayoutBaseForm form) {
			return form.formInfoBar;
		}

		public override IScreenFooter GetScreenFooter(LayoutBaseForm form) {
			// Expects the FooterPanel to be the footer panel's first control, as PositionFooter
			// leaves it.
			FooterPanel fp = form.footerPanel.Controls[0] as FooterPanel;
			return new ScreenFooterWrapper(fp);
		}
	}
}
