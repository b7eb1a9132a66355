/*
 * Shows themed modal message boxes by passing a colour set, the text and a set of buttons to
 * MessageBoxMN.Show. The static constructor builds three colour themes once from
 * Program.ThemeColours, and each call picks one by MessagePanelVariant. The ShowOK, ShowOKCancel,
 * ShowYesNo, ShowMessageOnly and ShowSilentAbort overloads fill in defaults and buttons, and every
 * path ends in the nine-argument Show. That final Show reads an EnableKeys setting and turns off
 * AppWide.AutoLockProcess while the box is up. It also sets the shared MessageBoxShown flag,
 * clears it after a normal return, and always puts the caller's cursor back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Evvinia.CEApp;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Language;

namespace Evvinia.Controls
{
    public static class MessagePanel
    {
        /// <summary>
        /// Gives the captions for the standard buttons below; each Translate call passes a key and
        /// the English text for that key.
        /// </summary>
        static readonly ITranslator Translator = TranslatorFactory.ForName("MessagePanel");

        /// <summary>
        /// Holds the nine colours that MessageBoxMN.Show takes. Because this is a struct, the theme
        /// properties hand out copies, so to change a stored theme you must assign the whole struct
        /// back to the property.
        /// </summary>
        public struct MessagePanelTheme
        {
            public Color MessageBoxBack
            {
                get { return messageBoxBack; }
                set { messageBoxBack = value; }
            }
            public Color MessageBoxBorder
            {
                get { return messageBoxBorder; }
                set { messageBoxBorder = value; }
            }
            public Color MessageBoxText
            {
                get { return messageBoxText; }
                set { messageBoxText = value; }
            }
            public Color MessageBoxNormalButtonBack
            {
                get { return messageBoxNormalButtonBack; }
                set { messageBoxNormalButtonBack = value; }
            }
            public Color MessageBoxNormalButtonText
            {
                get { return messageBoxNormalButtonText; }
                set { messageBoxNormalButtonText = value; }
            }
            public Color MessageBoxFocusButtonBack
            {
                get { return messageBoxFocusButtonBack; }
                set { messageBoxFocusButtonBack = value; }
            }
            public Color MessageBoxFocusButtonText
            {
                get { return messageBoxFocusButtonText; }
                set { messageBoxFocusButtonText = value; }
            }
            public Color MessageBoxDownButtonBack
            {
                get { return messageBoxDownButtonBack; }
                set { messageBoxDownButtonBack = value; }
            }
            public Color MessageBoxDownButtonText
            {
                get { return messageBoxDownButtonText; }
                set { messageBoxDownButtonText = value; }
            }
            private Color messageBoxBack;
            private Color messageBoxBorder;
            private Color messageBoxText;
            private Color messageBoxNormalButtonBack;
            private Color messageBoxNormalButtonText;
            private Color messageBoxFocusButtonBack;
            private Color messageBoxFocusButtonText;
            private Color messageBoxDownButtonBack;
            private Color messageBoxDownButtonText;
        }

        /// <summary>
        /// BarcodeError has the same value as SeriousAlert and Modal the same as Default, so the
        /// theme switch in Show cannot tell them apart; BarcodeError always gets the serious theme
        /// and Modal the default theme.
        /// </summary>
        public enum MessagePanelVariant
        {
            Default,
            WarnAlert,
            SeriousAlert,
            BarcodeError = SeriousAlert,
            Modal = Default
        }

        /// <summary>
        /// These are filled once by the static constructor; a later assignment through the public
        /// setters changes the colours for every box shown after it.
        /// </summary>
        private static MessagePanelTheme defaultTheme;
        private static MessagePanelTheme warnAlertTheme;
        private static MessagePanelTheme seriousAlertTheme;

        public static MessagePanelTheme DefaultTheme
        {
            get { return MessagePanel.defaultTheme; }
            set { MessagePanel.defaultTheme = value; }
        }

        public static MessagePanelTheme WarnAlertTheme
        {
            get { return MessagePanel.warnAlertTheme; }
            set { MessagePanel.warnAlertTheme = value; }
        }

        public static MessagePanelTheme SeriousAlertTheme
        {
            get { return MessagePanel.seriousAlertTheme; }
            set { MessagePanel.seriousAlertTheme = value; }
        }

        /// <summary>
        /// Runs once before MessagePanel is first used, and copies the Color values that
        /// Program.ThemeColours holds at that moment. Later changes to Program.ThemeColours do not
        /// reach these themes unless they are assigned again through the properties.
        /// </summary>
        static MessagePanel()
        {
            MessagePanelTheme defaultMPT = new MessagePanelTheme();
            defaultMPT.MessageBoxBack = Program.ThemeColours.MessageBoxBack;
            defaultMPT.MessageBoxBorder = Program.ThemeColours.MessageBoxBorder;
            defaultMPT.MessageBoxText = Program.ThemeColours.MessageBoxText;
            defaultMPT.MessageBoxNormalButtonBack = Program.ThemeColours.MessageBoxNormalButtonBack;
            defaultMPT.MessageBoxNormalButtonText = Program.ThemeColours.MessageBoxNormalButtonText;
            defaultMPT.MessageBoxFocusButtonBack = Program.ThemeColours.MessageBoxFocusButtonBack;
            defaultMPT.MessageBoxFocusButtonText = Program.ThemeColours.MessageBoxFocusButtonText;
            defaultMPT.MessageBoxDownButtonBack = Program.ThemeColours.MessageBoxDownButtonBack;
            defaultMPT.MessageBoxDownButtonText = Program.ThemeColours.MessageBoxDownButtonText;
            DefaultTheme = defaultMPT;

            MessagePanelTheme warnAlertMPT = new MessagePanelTheme();
            warnAlertMPT.MessageBoxBack = Program.ThemeColours.MessageBoxWarningBack;
            warnAlertMPT.MessageBoxBorder = Program.ThemeColours.MessageBoxWarningBorder;
            warnAlertMPT.MessageBoxText = Program.ThemeColours.MessageBoxWarningText;
            warnAlertMPT.MessageBoxNormalButtonBack = Program.ThemeColours.MessageBoxWarningNormalButtonBack;
            warnAlertMPT.MessageBoxNormalButtonText = Program.ThemeColours.MessageBoxWarningNormalButtonText;
            warnAlertMPT.MessageBoxFocusButtonBack = Program.ThemeColours.MessageBoxWarningFocusButtonBack;
            warnAlertMPT.MessageBoxFocusButtonText = Program.ThemeColours.MessageBoxWarningFocusButtonText;
            warnAlertMPT.MessageBoxDownButtonBack = Program.ThemeColours.MessageBoxWarningDownButtonBack;
            warnAlertMPT.MessageBoxDownButtonText = Program.ThemeColours.MessageBoxWarningDownButtonText;
            WarnAlertTheme = warnAlertMPT;

            MessagePanelTheme seriousAlertMPT = new MessagePanelTheme();
            seriousAlertMPT.MessageBoxBack = Program.ThemeColours.MessageBoxSeriousBack;            
            seriousAlertMPT.MessageBoxBorder = Program.ThemeColours.MessageBoxSeriousBorder;
            seriousAlertMPT.MessageBoxText = Program.ThemeColours.MessageBoxSeriousText;            
            seriousAlertMPT.MessageBoxNormalButtonBack = Program.ThemeColours.MessageBoxSeriousNormalButtonBack;
            seriousAlertMPT.MessageBoxNormalButtonText = Program.ThemeColours.MessageBoxSeriousNormalButtonText;
            seriousAlertMPT.MessageBoxFocusButtonBack = Program.ThemeColours.MessageBoxSeriousFocusButtonBack;
            seriousAlertMPT.MessageBoxFocusButtonText = Program.ThemeColours.MessageBoxSeriousFocusButtonText;
            seriousAlertMPT.MessageBoxDownButtonBack = Program.ThemeColours.MessageBoxSeriousDownButtonBack;
            seriousAlertMPT.MessageBoxDownButtonText = Program.ThemeColours.MessageBoxSeriousDownButtonText;
            SeriousAlertTheme = seriousAlertMPT;
        }


        #region "MessagePanel Buttons"

        /// <summary>
        /// Each factory builds a new item that pairs a translated caption with a DialogResult, so
        /// no item is shared between two boxes.
        /// </summary>
        public static MessagePanelMenuItem AbortButton()
        {
            return new MessagePanelMenuItem(Translator.Translate("Abort", "Abort"), DialogResult.Abort);
        }

        public static MessagePanelMenuItem OKButton()
        {
            return new MessagePanelMenuItem(Translator.Translate("OK", "OK"), DialogResult.OK);
        }

        public static MessagePanelMenuItem CancelButton()
        {
            return new MessagePanelMenuItem(Translator.Translate("Cancel", "Cancel"), DialogResult.Cancel);
        }

        public static MessagePanelMenuItem NoButton()
        {
            return new MessagePanelMenuItem(Translator.Translate("No", "No"), DialogResult.No);
        }

        public static MessagePanelMenuItem YesButton()
        {
            return new MessagePanelMenuItem(Translator.Translate("Yes", "Yes"), DialogResult.Yes);
        }

        #endregion //End "MessagePanel Buttons"

        /// <summary>
        /// Set to true by the final Show just before the box opens and back to false after it
        /// returns. If MessageBoxMN.Show throws, the flag stays true and auto-lock stays off,
        /// because the finally block restores only the cursor.
        /// </summary>
        private static bool messageBoxShown = false;

        public static bool MessageBoxShown
        {
            get { return MessagePanel.messageBoxShown; }
            set { MessagePanel.messageBoxShown = value; }
        }

        #region "ShowMessageOnly" 
        /// <summary>
        /// Passes null as the button array, so the box has no buttons; it uses no icon, a default
        /// result of OK and the caller's lifespan.
        /// </summary>
        public static DialogResult ShowMessageOnly(MessagePanelVariant variant, String message, int lifespanMsec)
        {
            return Show(variant, MessageBoxIcon.None, message, DialogResult.OK, lifespanMsec, null);
        }
        #endregion

        #region "Silently display abort button" messages
        /// <summary>
        /// Shows the box in silent mode with the H3 font and one Abort button; the default result
        /// passed on is Yes, not Abort.
        /// </summary>
        public static DialogResult ShowSilentAbort(MessagePanelVariant variant, String message, int lifespanMsec)
        {
            return ShowSilent(variant, MessageBoxIcon.None, message, MessageBoxOverlay.MessageFont.H3,
                    DialogResult.Yes, lifespanMsec, AbortButton());
        }
        #endregion //End Silently display abort button" messages
        #region "OK Messages"
        /// <summary>
        /// Calls ShowOK with no icon, then the Default variant, then one OK button with OK as the
        /// default result and a lifespan of -1.
        /// </summary>
        public static DialogResult ShowOK(string message)
        {
            return ShowOK(MessageBoxIcon.None, message);
        }

        public static DialogResult ShowOK(MessageBoxIcon iconType, string message)
        {
            return ShowOK(MessagePanelVariant.Default, iconType, message);
        }

        public static DialogResult ShowOK(MessagePanelVariant variant, MessageBoxIcon iconType, string message)
        {
            return Show(variant, iconType, message, DialogResult.OK, OKButton());
        }

        #endregion //End "OK Messages"

        #region "OKCancel Messages"
        /// <summary>
        /// When no default button is given, the OK/Cancel overloads choose Cancel and pass no icon.
        /// </summary>
        public static DialogResult ShowOKCancel(string message)
        {
            return ShowOKCancel(MessageBoxIcon.None, message, DialogResult.Cancel);
        }

        public static DialogResult ShowOKCancel(string message, DialogResult defaultbutton)
        {
            return ShowOKCancel(MessageBoxIcon.None, message, defaultbutton);
        }

        public static DialogResult ShowOKCancel(MessageBoxIcon iconType, string message)
        {
            return ShowOKCancel(iconType, message, DialogResult.Cancel);
        }

        public static DialogResult ShowOKCancel(MessageBoxIcon iconType, string message, DialogResult defaultbutton)
        {
            return Show(iconType, message, defaultbutton, OKButton(), CancelButton());
        }

        #endregion //End "OKCancel Messages"

        #region "YesNo Messages"
        /// <summary>
        /// When no default button is given, the Yes/No overloads choose No and pass no icon.
        /// </summary>
        public static DialogResult ShowYesNo(String message)
        {
            return ShowYesNo(MessageBoxIcon.None, message, DialogResult.No);
        }

        public static DialogResult ShowYesNo(String message, DialogResult defaultbutton)
        {
            return ShowYesNo(MessageBoxIcon.None, message, defaultbutton);
        }

        public static DialogResult ShowYesNo(MessageBoxIcon iconType, string message)
        {
            return ShowYesNo(iconType, message, DialogResult.No);
        }

        public static DialogResult ShowYesNo(MessageBoxIcon iconType, string message, DialogResult defaultbutton)
        {
            return Show(iconType, message, defaultbutton, YesButton(), NoButton());
        }

        /// <summary>
        /// Returns true only for DialogResult.Yes; No and any other result from the box give false.
        /// </summary>
        static public Boolean BoolMessageYesNo(String message, DialogResult defaultbutton)
        {
            return ShowYesNo(message, defaultbutton) == DialogResult.Yes;
        }

        #endregion //End "YesNo Messages"

        /// <summary>
        /// Maps the settings onto the icon-first overload, so the Default variant and a lifespan of
        /// -1 apply; ConfirmUIType is used as the icon.
        /// </summary>
        public static DialogResult Show(UserErrorMessage.SimpleConfirmFormSettings settings)
        {
            return Show(settings.ConfirmUIType, settings.ConfirmText, settings.DefaultResult, settings.MenuItems);
        }

        /// <summary>
        /// With no variant or lifespan given, this overload uses the Default variant and -1.
        /// </summary>
        public static DialogResult Show(MessageBoxIcon iconType, string message, DialogResult defaultbutton, params MessagePanelMenuItem[] menuItems)
        {
            return Show(MessagePanelVariant.Default, iconType, message, defaultbutton, -1, menuItems);
        }

        public static DialogResult Show(MessagePanelVariant variant, MessageBoxIcon iconType, string message, DialogResult defaultbutton, params MessagePanelMenuItem[] menuItems)
        {
            return Show(variant, iconType, message, defaultbutton, -1, menuItems);
        }

        public static DialogResult Show(MessagePanelVariant variant, MessageBoxIcon iconType, string message, DialogResult defaultbutton, int lifespanMsec, params MessagePanelMenuItem[] menuItems)
        {
            // Calls the full Show with no header, the Normal font and silent set to false.
            return Show(variant, iconType, null, message, MessageBoxOverlay.MessageFont.Normal, defaultbutton, false, lifespanMsec, menuItems);
        }

        /// <summary>
        /// Same as the overload above, except that it sets silent to true and lets the caller
        /// choose the font.
        /// </summary>
        public static DialogResult ShowSilent(MessagePanelVariant variant, MessageBoxIcon iconType, string message, MessageBoxOverlay.MessageFont messageFont, DialogResult defaultbutton, int lifespanMsec, params MessagePanelMenuItem[] menuItems)
        {
            return Show(variant, iconType, null, message, messageFont, defaultbutton, true, lifespanMsec, menuItems);
        }

        public static DialogResult Show(MessagePanelVariant variant, MessageBoxIcon iconType, string header, string message, MessageBoxOverlay.MessageFont messageFont, DialogResult defaultbutton, bool silent, int lifespanMsec, params MessagePanelMenuItem[] menuItems)
        {
            // Check to see if an external agent has requested the keyboard keys be enabled
            ConfigurationLoader configLoader = new ConfigurationLoader(ConfigurationLoader.GroupName.MessageBox);
            // A new loader is created on every call, and this value goes straight to
            // MessageBoxMN.Show as enableKeys.
            bool enableKeys = configLoader.BoolConfigValue("EnableKeys", true);

            // Auto-lock is turned off before the box opens and is turned on again only after
            // MessageBoxMN.Show returns normally.
            CEApp.AppWide.AutoLockProcess.Enabled = false;
            MessageBoxShown = true;
            // Saves the caller's cursor and switches to the default cursor while the box is shown;
            // the finally block puts the saved cursor back even when Show throws.
            Cursor originalCursor = Cursor.Current;
            Cursor.Current = Cursors.Default;
            DialogResult result;
            try
            {
                MessagePanelTheme theme;
                // Any value outside WarnAlert and SeriousAlert, including an undefined number cast
                // to the enum, falls to the default theme.
                switch (variant)
                {
                    case MessagePanelVariant.WarnAlert:
                        theme = WarnAlertTheme;
                        break;
                    case MessagePanelVariant.SeriousAlert:
                        theme = SeriousAlertTheme;
                        break;
                    default:
                        theme = DefaultTheme;
                        break;
                }

                result = MessageBoxMN.Show(theme.MessageBoxBack, theme.MessageBoxBorder, theme.MessageBoxText,
                                theme.MessageBoxNormalButtonBack, theme.MessageBoxNormalButtonText,
                                theme.MessageBoxFocusButtonBack, theme.MessageBoxFocusButtonText,
                                theme.MessageBoxDownButtonBack, theme.MessageBoxDownButtonText,
                                iconType, true, header, message, messageFont, defaultbutton, menuItems, enableKeys, silent, lifespanMsec);

                // These two resets are outside the finally block, so they happen only when
                // MessageBoxMN.Show returns without throwing.
                MessageBoxShown = false;
                CEApp.AppWide.AutoLockProcess.Enabled = true;
            }
            finally
            {
                Cursor.Current = originalCursor;
            }
            return result;
        }
    }
}
