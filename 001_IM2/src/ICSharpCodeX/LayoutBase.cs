/*
 * Declares the contract a layout uses to arrange a LayoutBaseForm's header, info bar, soft key,
 * footer, content and shortcut panels, and to hand out header, footer and info bar accessors.
 * Nested adapters let layouts satisfy those accessors either for real or with null objects.
 * RealInputPanel and ScreenFooterWrapper forward to platform or app controls. NullInputPanel,
 * NullScreenFooter and NullScreenHeader store values but display nothing. StandardPositionInfoBar
 * is a shared helper that a subclass can call to put the info bar under the header and fill it
 * from a preferred menu item. The InputPanel property holds whichever IInputPanel a subclass
 * assigns.
 */
using System;
using System.Windows.Forms;
using Evvinia.Controls;
using Evvinia.CEApp.Menu;
using System.Drawing;
using Evvinia.Utils;

using Renvaren.Controls.AdvancedList;

namespace Evvinia.CEApp.ProcessControl
{
    public abstract class LayoutBase
    {
        /// <summary>
        /// Stays null until a subclass or caller assigns InputPanel; EWPLayout assigns a
        /// NullInputPanel in its constructor.
        /// </summary>
        private IInputPanel inputPanel;

        public interface IInputPanel
        {
            bool Enabled { get; set; }
            int Height { get; }
            void AddEnableChangedEvent(EventHandler enableEvent);
            void RemoveEnableChangedEvent(EventHandler enableEvent);

        }

        /// <summary>
        /// The footer operations a layout exposes: help text settings, navigation hints, the
        /// barcode icon and a progress display. Implementations either forward to a FooterPanel or
        /// just keep the values.
        /// </summary>
        public interface IScreenFooter
        {
            bool ShowHelp { get; set; }
            String HelpText { get; set; }
            String HelpTextOverride { get; set; }
            String[] HelpElements { get; set; }
            int[] HelpSpacers { get; set; }
            float HelpMargin { get; set; }
            int UpDownMargin { get; set; }
            int StartOffset { get; set; }
            bool ReadOnly { get; set; }
            bool UpDown { get; set; }
            bool UpSideDown { get; set; }
            bool LeftRight { get; set; }
            String UpDownText { get; set; }
            String LeftRightText { get; set; }
            int LeftRightTextSpacer { get; set; }

            void UpdateFooterBarcode(IIdentifierControl control);
            void UpdateFooterBarcode(bool displayBarcode);
            void AddBarcodeEnabledEvent(FooterPanel.BarcodeEventHandler eventHandler);
            void BeginProgress(int maxValue);
            void BeginProgress(int maxValue, String progressCaption);
            void SetProgress(int currentValue);
            void EndProgress();
            void ShowIcon(bool visible);
            void Refresh();
        }

        /// <summary>
        /// Keeps a second copy of the caption in OriginalText, which later changes to Text do not
        /// affect. EWPLayout sets both to the soft key text.
        /// </summary>
        public class AdaptedMenuItem : System.Windows.Forms.MenuItem
        {
            private String originalText;

            public String OriginalText
            {
                get { return originalText; }
                set { originalText = value; }
            }
        }

        /// <summary>
        /// Enabled is only remembered and has no effect. Height is always 0, and handler
        /// registration is ignored, so no enable-changed event is ever raised.
        /// </summary>
        public class NullInputPanel : IInputPanel
        {
            private bool enabled;

            public bool Enabled
            {
                get {
                    return enabled;
                }
                set {
                    enabled = value;
                }
            }

            public int Height
            {
                get { return 0; }
            }

            public void AddEnableChangedEvent(EventHandler enableEvent)
            {

            }

            public void RemoveEnableChangedEvent(EventHandler enableEvent)
            {

            }




        }
        /// <summary>
        /// Every member dereferences the wrapped panel, so it must be non-null when constructed.
        /// </summary>
        public class RealInputPanel : IInputPanel
        {
            private Microsoft.WindowsCE.Forms.InputPanel panel;

            public RealInputPanel(Microsoft.WindowsCE.Forms.InputPanel panel)
            {
                this.panel = panel;
            }

            public int Height
            {
                // Reports the current height of the panel's bounds, which is read on every access
                // rather than cached.
                get { return panel.Bounds.Height; }
            }

            public bool Enabled
            {
                get
                {
                    return panel.Enabled;
                }
                set
                {
                    // Any exception from changing the panel's state is swallowed, so a failed
                    // change goes unreported and Enabled then returns whatever the panel holds.
                    try
                    {
                        panel.Enabled = value;
                    }
                    catch { }
                }
            }

            public void AddEnableChangedEvent(EventHandler enableEvent)
            {
                // Handlers are attached directly to the panel's EnabledChanged. Removing one
                // requires passing the same delegate to RemoveEnableChangedEvent.
                panel.EnabledChanged += enableEvent;
            }

            public void RemoveEnableChangedEvent(EventHandler enableEvent)
            {
                panel.EnabledChanged -= enableEvent;
            }
        }

        /// <summary>
        /// Each property is a plain field, so set values read back unchanged, including the same
        /// array references. Every method is empty: progress and icon calls do nothing, and a
        /// handler passed to AddBarcodeEnabledEvent is dropped and never called.
        /// </summary>
        public class NullScreenFooter : IScreenFooter
        {
            /// <summary>
            /// Until set, the booleans are false, the numbers are 0 and the strings and arrays are
            /// null.
            /// </summary>
            private bool showHelp;
            private String helpText;
            private String helpTextOverride;
            private String[] helpElements;
            private int[] helpSpacers;
            private float helpMargin;
            private int upDownMargin;
            private int startOffset;
            private bool readOnly;
            private bool upSideDown;
            private bool upDown;
            private bool leftRight;
            private String upDownText;
            private String leftRightText;
            private int leftRightTextSpacer;

            public bool ShowHelp
            {
                get {
                    return showHelp;
                }
                set {
                    showHelp = value;
                }
            }

            public string HelpText
            {
                get {
                    return helpText;
                }
                set {
                    helpText = value;
                }
            }

            public string HelpTextOverride
            {
                get {
                    return helpTextOverride;
                }
                set {
                    helpTextOverride = value;
                }
            }

            public string[] HelpElements
            {
                get {
                    return helpElements;
                }
                set {
                    helpElements = value;
                }
            }

            public int[] HelpSpacers
            {
                get {
                    return helpSpacers;
                }
                set {
                    helpSpacers = value;
                }
            }

            public float HelpMargin
            {
                get {
                    return helpMargin;
                }
                set {
                    helpMargin = value;
                }
            }

            public int UpDownMargin
            {
                get {
                    return upDownMargin;
                }
                set {
                    upDownMargin = value;
                }
            }

            public int StartOffset
            {
                get {
                    return startOffset;
                }
                set {
                    startOffset = value;
                }
            }

            public bool ReadOnly
            {
                get {
                    return readOnly;
                }
                set {
                    readOnly = value;
                }
            }

            public bool UpSideDown
            {
                get {
                    return upSideDown;
                }
                set {
                    upSideDown = value;
                }
            }

            public bool UpDown
            {
                get {
                    return upDown;
                }
                set {
                    upDown = value;
                }
            }

            public bool LeftRight
            {
                get {
                    return leftRight;
                }
                set {
                    leftRight = value;
                }
            }

            public string UpDownText
            {
                get {
                    return upDownText;
                }
                set {
                    upDownText = value;
                }
            }

            public string LeftRightText
            {
                get {
                    return leftRightText;
                }
                set {
                    leftRightText = value;
                }
            }

            public int LeftRightTextSpacer
            {
                get {
                    return leftRightTextSpacer;
                }
                set {
                    leftRightTextSpacer = value;
                }
            }

            /// <summary>
            /// The control is never read, so a null argument is accepted here, unlike in
            /// ScreenFooterWrapper.
            /// </summary>
            public void UpdateFooterBarcode(IIdentifierControl control)
            {

            }

            public void UpdateFooterBarcode(bool displayBarcode)
            {
            }

            public void AddBarcodeEnabledEvent(FooterPanel.BarcodeEventHandler eventHandler)
            {
            }

            public void BeginProgress(int maxValue)
            {
            }

            public void BeginProgress(int maxValue, string progressCaption)
            {
            }

            public void SetProgress(int currentValue)
            {
            }

            public void EndProgress()
            {
            }

            public void ShowIcon(bool visible)
            {
            }

            public void Refresh()
            {
            }
        }

        /// <summary>
        /// Forwards every footer property and method to one FooterPanel, which must be non-null.
        /// </summary>
        public class ScreenFooterWrapper : IScreenFooter
        {
            private FooterPanel footerPanel;

            public ScreenFooterWrapper(FooterPanel footerPanel)
            {
                this.footerPanel = footerPanel;
            }

            #region IScreenFooter Members

            public bool ShowHelp
            {
                get { return footerPanel.ShowHelp; }
                set { footerPanel.ShowHelp = value; }
            }

            public string HelpText
            {
                get { return footerPanel.HelpText; }
                set { footerPanel.HelpText = value; }
            }

            public string HelpTextOverride
            {
                get
                {
                    return footerPanel.HelpTextOverride;
                }
                set
                {
                    footerPanel.HelpTextOverride = value;
                }
            }

            public string[] HelpElements
            {
                get
                {
                    return footerPanel.HelpElements;
                }
                set
                {
                    footerPanel.HelpElements = value;
                }
            }

            public int[] HelpSpacers
            {
                get
                {
                    return footerPanel.HelpSpacers;
                }
                set
                {
                    footerPanel.HelpSpacers = value;
                }
            }

            public float HelpMargin
            {
                get
                {
                    return footerPanel.HelpMargin;
                }
                set
                {
                    footerPanel.HelpMargin = value;
                }
            }

            public int UpDownMargin
            {
                get { return footerPanel.UpDownMargin; }
                set { footerPanel.UpDownMargin = value; }
            }

            public int StartOffset
            {
                get { return footerPanel.StartOffset; }
                set { footerPanel.StartOffset = value; }
            }

            /// <summary>
            /// The interface's ReadOnly maps onto the panel's ShowReadOnly.
            /// </summary>
            public bool ReadOnly
            {
                get { return footerPanel.ShowReadOnly; }
                set { footerPanel.ShowReadOnly = value; }
            }

            public bool UpSideDown
            {
                get { return footerPanel.UpSideDown; }
                set { footerPanel.UpSideDown = value; }
            }

            public bool UpDown
            {
                get { return footerPanel.UpDown; }
                set { footerPanel.UpDown = value; }
            }

            public bool LeftRight
            {
                get { return footerPanel.LeftRight; }
                set { footerPanel.LeftRight = value; }
            }

            public string UpDownText
            {
                get { return footerPanel.UpDownText; }
                set { footerPanel.UpDownText = value; }
            }
            public string LeftRightText
            {
                get { return footerPanel.LeftRightText; }
                set { footerPanel.LeftRightText = value; }
            }

            public int LeftRightTextSpacer
            {
                get { return footerPanel.LeftRightTextSpacer; }
                set { footerPanel.LeftRightTextSpacer = value; }
            }

            /// <summary>
            /// Takes the flag from control.ScannerEnabled, so a null control throws here before any
            /// footer change.
            /// </summary>
            public void UpdateFooterBarcode(IIdentifierControl control)
            {
                UpdateFooterBarcode(control.ScannerEnabled);
            }

            /// <summary>
            /// True loads the barcode icon from resources and shows it. False only hides the icon
            /// and leaves it set. In both cases the panel's BarcodeEnabled subscribers get the same
            /// flag, and the null check skips that call when nobody has subscribed.
            /// </summary>
            public void UpdateFooterBarcode(bool displayBarcode)
            {
                if (displayBarcode)
                {
                    footerPanel.SetIcon((Icon)Evvinia.Resources.FooterPanelIcons.NormalSize.Barcode);
                    footerPanel.ShowIcon(true);
                    if (footerPanel.BarcodeEnabled != null)
                    {
                        footerPanel.BarcodeEnabled(true);
                    }
                }
                else
                {
                    footerPanel.ShowIcon(false);
                    if (footerPanel.BarcodeEnabled != null)
                    {
                        footerPanel.BarcodeEnabled(false);
                    }
                }
            }

            public void AddBarcodeEnabledEvent(FooterPanel.BarcodeEventHandler eventHandler)
            {
                // Handlers added here are the ones UpdateFooterBarcode calls on the panel's
                // BarcodeEnabled delegate.
                footerPanel.BarcodeEnabled += new FooterPanel.BarcodeEventHandler(eventHandler);
            }

            /// <summary>
            /// The progress calls pass straight through; any ordering between BeginProgress,
            /// SetProgress and EndProgress is left to FooterPanel.
            /// </summary>
            public void BeginProgress(int maxValue)
            {
                footerPanel.BeginProgress(maxValue);
            }

            public void BeginProgress(int maxValue, String progressCaption)
            {
                footerPanel.BeginProgress(maxValue, progressCaption);
            }

            public void SetProgress(int currentValue)
            {
                footerPanel.SetProgress(currentValue);
            }

            public void EndProgress()
            {
                footerPanel.EndProgress();
            }

            public void ShowIcon(bool visible)
            {
                footerPanel.ShowIcon(visible);
            }

            public void Refresh()
            {
                footerPanel.Refresh();
            }

            #endregion
        }

        /// <summary>
        /// Stores colours, texts, flags and click handlers as plain fields. It never raises
        /// OnTextClicked or OnSecondaryTextClicked, and it never draws anything.
        /// </summary>
        public class NullScreenHeader : IScreenHeader
        {
            private Color backColor;
            private Color foreColor;
            private String text;
            private String secondaryText;
            private bool allowMixedCase;
            private bool upSideDown;
            private EventHandler onTextClicked;
            private EventHandler onSecondaryTextClicked;
            private bool forceSecondaryText;

            public Color BackColor
            {
                get {
                    return backColor;
                }
                set {
                    backColor = value;
                }
            }

            public Color ForeColor
            {
                get {
                    return foreColor;
                }
                set {
                    foreColor = value;
                }
            }

            public string Text
            {
                get {
                    return text;
                }
                set {
                    text = value;
                }
            }

            public string SecondaryText
            {
                get {
                    return secondaryText;
                }
                set {
                    secondaryText = value;
                }
            }

            public bool AllowMixedCase
            {
                get {
                    return allowMixedCase;
                }
                set {
                    allowMixedCase = value;
                }
            }

            public bool UpSideDown
            {
                get {
                    return upSideDown;
                }
                set {
                    upSideDown = value;
                }
            }

            public EventHandler OnTextClicked
            {
                get {
                    return onTextClicked;
                }
                set {
                    onTextClicked = value;
                }
            }

            public EventHandler OnSecondaryTextClicked
            {
                get {
                    return onSecondaryTextClicked;
                }
                set {
                    onSecondaryTextClicked = value;
                }
            }

            public bool ForceSecondaryText
            {
                get {
                    return forceSecondaryText;
                }
                set {
                    forceSecondaryText = value;
                }
            }
        }

        /// <summary>
        /// Performs the full arrangement of a form; EWPLayout does this by calling the Position
        /// methods in a fixed order.
        /// </summary>
        public abstract void LayoutForm(LayoutBaseForm form);

        public abstract void PositionContent(LayoutBaseForm form);

        public abstract void PositionFooter(LayoutBaseForm form);

        public abstract void PositionHeader(LayoutBaseForm form);

        public abstract void PositionInfoBar(LayoutBaseForm form);

        /// <summary>
        /// When defaultTitles is true, StandardPositionInfoBar fills the bar from a menu item; when
        /// false, it uses the given title and subtitle.
        /// </summary>
        public abstract void PositionInfoBar(LayoutBaseForm form, String title, String subtitle, bool defaultTitles);

        /// <summary>
        /// Shows the info bar with the given title and subtitle (not the default ones).
        /// </summary>
        public void PositionInfoBar(LayoutBaseForm form, String title, String subtitle)
        {
            // This overload is not virtual. What it does depends entirely on the subclass's
            // four-argument override, and EWPLayout's override ignores the titles.
            PositionInfoBar(form, title, subtitle, false);
        }

        public abstract void PositionShortcuts(LayoutBaseForm form);

        public abstract void PositionSoftKeys(LayoutBaseForm form);

        public abstract void SizeForm(LayoutBaseForm form);

        public abstract IScreenFooter GetScreenFooter(LayoutBaseForm form);

        public abstract IScreenHeader GetScreenHeader(LayoutBaseForm form);

        public abstract InfoBar GetInfoBar(LayoutBaseForm form);

        public abstract Panel GetScreenHeaderPanel(LayoutBaseForm form);

        /// <summary>
        /// Places the info bar panel directly under the header and inset by one border on each
        /// side. When the form uses an info bar, it builds a new InfoBar on every call, assigns it
        /// to form.formInfoBar and adds it to the panel. Otherwise it collapses the panel to zero
        /// height.
        /// </summary>
        protected static void StandardPositionInfoBar(LayoutBaseForm form, String title, String subTitle, bool defaultTitles)
        {

            // The info bar starts at the header's bottom edge. For example, a header at Y 0 with
            // height 30 gives an offset of 30.
            int headerOffset = form.headerPanel.Location.Y + form.headerPanel.Size.Height;
            int desktopWidth = Screen.PrimaryScreen.Bounds.Width;
            // The border is counted twice because the panel is inset on both the left and the
            // right.
            int widthBorder = Scale.Width(2 * form.BorderWidth);

            // Offsetting X by one border while shrinking the width by two borders leaves an equal
            // margin on each side.
            form.infoBarPanel.Location = new Point(Scale.Width(form.BorderWidth), headerOffset);

            if (form.UsesInfoBar)
            {
                form.formInfoBar = new InfoBar();
                InfoBar infoBar = form.formInfoBar;

                // The default insets (top 5, bottom 11, passed through Scale.Height) are replaced
                // by 3 and 5 in compact mode.
                int controlBottonAdjust = Scale.Height(11);
                int controlHeightOffset = Scale.Height(5);

                if (form.CompactInfoBar)
                {
                    // Compact mode uses a base height of 42 instead of 58. The four removals go
                    // from index 3 down to 0 so that earlier removals do not shift the indices
                    // still to be removed. This relies on the new InfoBar starting with at least
                    // four templates.
                    form.infoBarPanel.Size = new Size(desktopWidth - widthBorder, Scale.Height(42 - form.BorderWidth));
                    infoBar.Templates.RemoveAt(3);
                    infoBar.Templates.RemoveAt(2);
                    infoBar.Templates.RemoveAt(1);
                    infoBar.Templates.RemoveAt(0);
                    controlBottonAdjust = Scale.Height(5);
                    controlHeightOffset = Scale.Height(3);
                }
                else
                {
                    form.infoBarPanel.Size = new Size(desktopWidth - widthBorder, Scale.Height(58 - form.BorderWidth));
                }

                // Only the templates that remain are scaled, so in compact mode the removed four
                // are never scaled.
                foreach (RowTemplate template in infoBar.Templates)
                {
                    template.ScaleTemplate();
                }


                infoBar.Location = new Point(0, 0);
                form.infoBarPanel.Controls.Add(infoBar);
                // The bar starts controlHeightOffset below the panel's top and is
                // controlBottonAdjust shorter than the panel. For example, with scaled values of
                // 58, 5 and 11 it runs from Y 5 with height 47, leaving 6 pixels below.
                infoBar.Bounds = new Rectangle(0, controlHeightOffset, form.infoBarPanel.Width, form.infoBarPanel.Height - controlBottonAdjust);

                infoBar.SelectionMode = Renvaren.Controls.AdvancedList.SelectionMode.One;

                infoBar.BringToFront();

                // Tries three sources in turn: the observer's choice for this form, then the
                // form's own preference, then the observer's general preference. If all three
                // return null, the non-default branch throws when it reads preferredMenuItem.Icon.
                Evvinia.CEApp.Menu.MenuItem preferredMenuItem = form.ProcessObserver.PreferredMenuItemForForm(form);
                if (preferredMenuItem == null)
                {
                    preferredMenuItem = form.PreferredMenuItem();

                    if (preferredMenuItem == null)
                    {
                        preferredMenuItem = form.ProcessObserver.PreferredMenuItem();
                    }
                }

                // With default titles, the whole display comes from the menu item. Otherwise only
                // its icon is used, paired with the given title and subtitle.
                if (defaultTitles)
                {
                    infoBar.Load(preferredMenuItem);
                }
                else
                {
                    infoBar.Load(preferredMenuItem.Icon, title, subTitle);
                }

                infoBar.Visible = true;
            }
            else
            {
                // Without an info bar, the panel keeps its X inset and has no height, so whatever
                // follows it starts right at the header's bottom. Its width is the full desktop
                // width, not the inset width.
                form.infoBarPanel.Size = new Size(desktopWidth, 0);
            }
        }

        /// <summary>
        /// Returns the stored panel as is, which is null if no subclass or caller has assigned one.
        /// </summary>
        public IInputPanel InputPanel
        {
            get { return inputPanel; }
            set { inputPanel = value; }
        }
    }
}
