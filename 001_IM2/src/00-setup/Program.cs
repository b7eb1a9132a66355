/*
 * Central store for device key codes and hot key remapping, filled once by the static constructor.
 * Display text comes from the global translator first. Key codes are then read from the
 * application's registry key, and each falls back to a built-in default when the key or value is
 * absent. Each subkey under HOTKEYS registers a hot key on a hidden message window, and its target
 * key is kept in hotKeyTargets at the matching position. When a hot key message arrives, the
 * window looks up the target and injects it as a synthetic key press or release.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.ScheduledProcesses;
using Evvinia.CEApp.Synchronisation;
using Evvinia.Controls;
using Evvinia.NativeMethods;
using Evvinia.CEApp;
using Evvinia;
using Evvinia.CEApp.ScheduledProcesses;
using BraneRio;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Maintenance;
using Evvinia.CEApp.AppWide;
using System.Xml.Serialization;


namespace Evvinia.CEApp
{
    /// <summary>
    /// Used as a central class for link points to all application keys
    /// </summary>
    public class AppKeys
    {
        /// <summary>
        /// The logger is obtained for the Program type, so entries appear under Program's logger
        /// name.
        /// </summary>
        static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Program));

        /// <summary>
        /// list of destinations for any current hotkey listed in the registration
        /// </summary>
        static List<Keys> hotKeyTargets;

        /// <summary>
        /// window responsible for receiving hotkey messages
        /// </summary>
        static HotKeyMessageWindow hotKeyMessageWindow;

        /// <summary>
        /// Receives WM_HOTKEY for the ids registered in the static constructor. hotKeyTargets is
        /// assigned before this window is created, so the list exists whenever messages can arrive.
        /// </summary>
        private sealed class HotKeyMessageWindow : Microsoft.WindowsCE.Forms.MessageWindow
        {
            private const int WM_HOTKEY = 0x0312;
            protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
            {
                if (m.Msg == WM_HOTKEY)
                {
                    int hotKeyId = (int)m.WParam;
                    // The low word of lParam carries the modifier flags, including KEYUP when the
                    // key is released.
                    Input.KeyModifiers keyMod = (Input.KeyModifiers)(((int)m.LParam) & 0xffff);

                    // Ids start at 256, so subtracting 256 gives the index into hotKeyTargets; id
                    // 258, for example, maps to the third entry. Lower ids and ids beyond the list
                    // are passed on untouched.
                    if (hotKeyId >= 256)
                    {
                        hotKeyId -= 256;
                        if (hotKeyId < hotKeyTargets.Count)
                        {
                            Keys targetKeyCode = hotKeyTargets[hotKeyId];
                            int keyFlags = 0;
                            // A release of the hot key becomes a release of the target key;
                            // otherwise keyFlags stays 0, which sends a key press.
                            if ((keyMod & Input.KeyModifiers.KEYUP) != 0)
                            {
                                keyFlags = (int)Input.KeyboardMessage.KEYEVENTF_KEYUP;
                            }
                            // Injects the target key with scan code 0, so the focused control
                            // receives the mapped key.
                            Input.keybd_event((byte)targetKeyCode, 00, keyFlags, 0);
                        }
                    }
                }
                // Every message, handled hot keys included, still reaches the base window
                // procedure.
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Initialises the display text from the global translator
        /// </summary>
        public static void InitialiseText()
        {
            ITranslator translator = TranslatorFactory.ForGlobal();

            // Uses the entry for the current handheld type, with the text of
            // BackKeyDisplay.Default passed as its default.
            BackKeyDisplay = translator.TextWithDefault("BackKeyDisplay." + AppGlobals.HHTType, translator.Text("BackKeyDisplay.Default"));
        }


        /// <summary>
        /// Keys which are treated as Up-only events.
        /// </summary>
        public static List<Keys> UpOnlyKeyValues
        {
            get { return upOnly; }
            private set { upOnly = value; }
        }

        /// <summary>
        /// Key which denotes an 'Ignore' event (soft back key usually).
        /// </summary>
        public static Keys IgnoreKeyValue
        {
            get { return ignoreKey; }
            private set { ignoreKey = value; }
        }

        /// <summary>
        /// Key which denotes the back key.
        /// </summary>
        public static Keys BackKeyValue
        {
            get { return backKey; }
            private set { backKey = value; }
        }

        /// <summary>
        /// Name of the back key, used for text in displayed forms to support Motorola/Intermec differences.
        /// </summary>
        public static string BackKeyDisplay
        {
            get { return backKeyDisplay; }
            private set { backKeyDisplay = value; }
        }


        /// <summary>
        /// Key which denotes a 'Green Phone' event
        /// </summary>
        public static Keys GreenPhoneKeyValue
        {
            get { return greenPhoneKey; }
            private set { greenPhoneKey = value; }
        }


        /// <summary>
        /// Key which denotes a 'Red Phone' event
        /// </summary>
        public static Keys RedPhoneKeyValue
        {
            get { return redPhoneKey; }
            private set { redPhoneKey = value; }
        }


        /// <summary>
        /// Key which denotes a 'Escape' event
        /// </summary>
        public static Keys EscapeKeyValue
        {
            get { return escapeKey; }
            private set { escapeKey = value; }
        }


        /// <summary>
        /// Key which denotes a 'Left Soft Key' event
        /// </summary>
        public static Keys LeftSoftKeyValue
        {
            get { return leftSoftKey; }
            private set { leftSoftKey = value; }
        }


        /// <summary>
        /// Key which denotes a 'Right Soft Key' event
        /// </summary>
        public static Keys RightSoftKeyValue
        {
            get { return rightSoftKey; }
            private set { rightSoftKey = value; }
        }

        /// <summary>
        /// Name of the generic Action 1 key, used for text in displayed forms to support Motorola/Intermec differences.
        /// </summary>
        public static string Action1KeyDisplay
        {
            get { return action1KeyDisplay; }
            private set { action1KeyDisplay = value; }
        }

        /// <summary>
        /// Key which denotes a generic Action 1 key.
        /// </summary>
        public static Keys Action1KeyValue
        {
            get { return action1Key; }
            private set { action1Key = value; }
        }

        /// <summary>
        /// Key which denotes an emergency
        /// </summary>
        public static Keys EmergencyKeyValue
        {
            get { return emergencyKey; }
            private set { emergencyKey = value; }
        }

        /// <summary>
        /// Key which denotes a down emergency
        /// </summary>
        public static Keys EmergencyKeyDownValue
        {
            get { return emergencyKeyDown; }
            private set { emergencyKeyDown = value; }
        }


        private static List<Keys> upOnly;
        private static Keys ignoreKey;
        private static Keys backKey;
        private static string backKeyDisplay;
        private static Keys greenPhoneKey;
        private static Keys redPhoneKey;
        private static Keys escapeKey;
        private static Keys leftSoftKey;
        private static Keys rightSoftKey;
        private static string action1KeyDisplay;
        private static Keys action1Key;
        private static Keys emergencyKey;
        private static Keys emergencyKeyDown;


        /// <summary>
        /// Sets the text first, then the key codes, then the hot keys. This runs once, before the
        /// first access to any AppKeys member.
        /// </summary>
        static AppKeys()
        {
            InitialiseText();

            // Read the system registry keys
            using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\EVVINIA\IM2"))
            {
                // When the registry key does not exist, reg is null; the readers handle that case,
                // so every property gets its default.
                EscapeKeyValue = ReadKeyValue(reg, "ESCAPEKEYVALUE", Keys.Escape);
                Action1KeyValue = ReadKeyValue(reg, "ACTION1KEYVALUE", Keys.F10);
                Action1KeyDisplay = ReadKeyDisplay(reg, "ACTION1KEYDISPLAY", "#");
                GreenPhoneKeyValue = ReadKeyValue(reg, "GREENPHONEKEYVALUE", Keys.F11);
                RedPhoneKeyValue = ReadKeyValue(reg, "REDPHONEKEYVALUE", Keys.F12);
                BackKeyValue = ReadKeyValue(reg, "BACKKEYVALUE", Keys.F13);
                LeftSoftKeyValue = ReadKeyValue(reg, "LEFTSOFTKEYVALUE", Keys.F14);
                RightSoftKeyValue = ReadKeyValue(reg, "RIGHTSOFTKEYVALUE", Keys.F15);
                // Shares the F11 default with GreenPhoneKeyValue unless the registry sets one of
                // them.
                EmergencyKeyValue = ReadKeyValue(reg, "EmergencyKeyValue", Keys.F11);
                // EmergencyKeyDownValue and IgnoreKeyValue default to Keys.None unless the
                // registry configures them.
                EmergencyKeyDownValue = ReadKeyValue(reg, "EmergencyKeyDownValue", Keys.None);
                IgnoreKeyValue = ReadKeyValue(reg, "IGNOREKEYVALUE", Keys.None); // none by default

                UpOnlyKeyValues = new List<Keys>();
                // ReadListKeyValue returns null when the key or value is absent, so
                // UpOnlyKeyValues can end up null and callers have to allow for that.
                UpOnlyKeyValues = ReadListKeyValue(reg, "UPONLYKEYVALUES");
            }

            // read the hotkey registrations
            using (RegistryKey hkeys = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\EVVINIA\IM2\HOTKEYS"))
            {
                // Without a HOTKEYS key or any subkeys, neither hotKeyTargets nor the message
                // window is created, and no hot keys are registered.
                if (hkeys != null)
                {
                    string[] subkeyNames = hkeys.GetSubKeyNames();
                    if (subkeyNames.Length > 0)
                    {
                        hotKeyTargets = new List<Keys>();
                        hotKeyMessageWindow = new HotKeyMessageWindow();
                        foreach (string subkeyName in subkeyNames)
                        {
                            using (RegistryKey eachHotKey = hkeys.OpenSubKey(subkeyName))
                            {
                                // Each subkey holds HotKeyCode, an optional Modifiers value that
                                // reads as 0 when absent, and TargetKeyCode.
                                Keys hotKeyCode = ReadKeyValue(eachHotKey, "HotKeyCode", Keys.None);
                                Input.KeyModifiers keyModifiers = (Input.KeyModifiers)eachHotKey.GetValue("Modifiers", 0);
                                Keys targetKeyCode = ReadKeyValue(eachHotKey, "TargetKeyCode", Keys.None);

                                // Missing codes are only logged; the entry still takes an id and a
                                // list slot and is still registered.
                                if (hotKeyCode == Keys.None)
                                {
                                    log.ErrorFormat("Error in hot key mapping: hot key code for {0} not set", subkeyName);
                                }

                                if (targetKeyCode == Keys.None)
                                {
                                    log.ErrorFormat("Error in hot key mapping: target key code for {0} not set", subkeyName);
                                }

                                if (hotKeyMessageWindow == null)
                                {
                                    hotKeyMessageWindow = new HotKeyMessageWindow();
                                }

                                // The id is 256 plus the list length before the add, so the first
                                // subkey gets 256 and the second 257. This matches the index that
                                // WndProc derives.
                                int hotkeyId = 256 + hotKeyTargets.Count;
                                hotKeyTargets.Add(targetKeyCode);

                                // Calls UnregisterFunc1, which on Windows CE frees a key held by
                                // the system so that RegisterHotKey can claim it. It must run
                                // first and uses the modifiers before KEYUP is added.
                                Input.UnregisterFunc1(keyModifiers, (int)hotKeyCode);
                                // KEYUP is added for the registration so that WM_HOTKEY also
                                // arrives on release, which lets WndProc forward the release.
                                keyModifiers |= Input.KeyModifiers.KEYUP;
                                // Messages for this id go to the hidden window's handle, so the
                                // window must already exist at this point.
                                Input.RegisterHotKey(hotKeyMessageWindow.Hwnd, hotkeyId, keyModifiers, (int)hotKeyCode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses a semicolon-separated list of integer key codes; for example, "112;113" gives F1
        /// and F2. int.Parse throws on any empty or non-numeric part, such as one left by a
        /// trailing semicolon. A missing key or value returns null.
        /// </summary>
        private static List<Keys> ReadListKeyValue(RegistryKey hklm, string keyValue)
        {
            if (hklm != null)
            {
                object value = hklm.GetValue(keyValue);
                if (value != null)
                {
                    List<Keys> list = new List<Keys>();
                    string[] keys = value.ToString().Split(new char[] { ';' });
                    foreach (string key in keys)
                    {
                        list.Add((Keys)int.Parse(key));
                    }
                    return list;
                }
            }
            return null;
        }

        /// <summary>
        /// A value that is present is unboxed straight to Keys, so it must be stored as an integer
        /// (DWORD); a string value throws InvalidCastException. A missing key or value returns
        /// defaultKey.
        /// </summary>
        private static Keys ReadKeyValue(RegistryKey hklm, string keyValue, Keys defaultKey)
        {
            if (hklm != null)
            {
                object value = hklm.GetValue(keyValue);
                if (value != null)
                {
                    return (Keys)value;
                }
            }
            return defaultKey;
        }


        /// <summary>
        /// GetValue supplies the default when the value is missing; a value that is not a string
        /// makes the cast throw.
        /// </summary>
        private static string ReadKeyDisplay(RegistryKey hklm, string keyValue, string defaultDisplay)
        {
            if (hklm != null)
            {
                return (string)hklm.GetValue(keyValue, defaultDisplay);
            }
            return defaultDisplay;
        }
    }
}
