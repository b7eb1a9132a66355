using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Evvinia.NativeMethods
{
    /// <summary>
    /// Keys and the soft input panel. Hardware keys arrive here as ordinary key messages, so keys registered for a
    /// window need no more than the form's own key handling; hot keys are turned into WM_HOTKEY messages.
    /// </summary>
    public static class Input
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_HOTKEY = 0x0312;

        [Flags]
        public enum KeyModifiers
        {
            None = 0,
            Alt = 0x0001,
            Control = 0x0002,
            Shift = 0x0004,
            Windows = 0x0008,
            KEYUP = 0x1000
        }

        public enum KeyboardMessage
        {
            KEYEVENTF_KEYDOWN = 0x0000,
            KEYEVENTF_KEYUP = 0x0002
        }

        public enum SipState
        {
            SIPF_OFF = 0x0000,
            SIPF_ON = 0x0001
        }

        public enum SIPF
        {
            OFF = 0x0000,
            ON = 0x0001
        }

        public enum InputModeStyle
        {
            HIDDEN = 0x0000,
            SHOWN = 0x0001
        }

        private static bool sipVisible;

        private class HotKey
        {
            public IntPtr Window;
            public int Id;
            public KeyModifiers Modifiers;
            public int VirtualKey;
        }

        private static readonly List<HotKey> hotKeys = new List<HotKey>();
        private static HotKeyFilter hotKeyFilter;

        /// <summary>
        /// Turns key presses of registered hot keys into WM_HOTKEY messages for the registering window, as the
        /// device's window manager does: wParam = id, lParam = modifiers (KEYUP on release) | key &lt;&lt; 16.
        /// </summary>
        private class HotKeyFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg != WM_KEYDOWN && m.Msg != WM_KEYUP)
                {
                    return false;
                }

                int key = (int)m.WParam & 0xFF;
                bool keyUp = m.Msg == WM_KEYUP;
                Keys held = System.Windows.Forms.Control.ModifierKeys;
                KeyModifiers heldModifiers = ((held & Keys.Alt) != 0 ? KeyModifiers.Alt : KeyModifiers.None)
                    | ((held & Keys.Control) != 0 ? KeyModifiers.Control : KeyModifiers.None)
                    | ((held & Keys.Shift) != 0 ? KeyModifiers.Shift : KeyModifiers.None);
                foreach (HotKey hotKey in hotKeys.ToArray())
                {
                    if (hotKey.VirtualKey == key && (!keyUp || (hotKey.Modifiers & KeyModifiers.KEYUP) != 0)
                        && (hotKey.Modifiers & (KeyModifiers.Alt | KeyModifiers.Control | KeyModifiers.Shift)) == heldModifiers)
                    {
                        int modifiers = (int)(hotKey.Modifiers & ~KeyModifiers.KEYUP) | (keyUp ? (int)KeyModifiers.KEYUP : 0);
                        Host.PostMessage(hotKey.Window, WM_HOTKEY, new IntPtr(hotKey.Id), new IntPtr(modifiers | (key << 16)));
                        return true;
                    }
                }
                return false;
            }
        }

        public static bool SipShowIM(int flags)
        {
            sipVisible = (flags & (int)SIPF.ON) != 0;
            return true;
        }

        public static bool SipShowIM(SIPF flags)
        {
            return SipShowIM((int)flags);
        }

        public static bool SipShowIM(InputModeStyle style)
        {
            return SipShowIM((int)style);
        }

        /// <summary>
        /// Lets <paramref name="virtualKey"/> reach the window <paramref name="hWnd"/> instead of the shell. Here every
        /// key reaches the focused form already.
        /// </summary>
        public static bool RegisterKey(IntPtr hWnd, KeyModifiers modifiers, int virtualKey)
        {
            return hWnd != IntPtr.Zero;
        }

        public static bool RegisterHotKey(IntPtr hWnd, int id, KeyModifiers modifiers, int virtualKey)
        {
            if (hWnd == IntPtr.Zero)
            {
                return false;
            }

            lock (hotKeys)
            {
                hotKeys.RemoveAll(h => h.Window == hWnd && h.Id == id);
                hotKeys.Add(new HotKey { Window = hWnd, Id = id, Modifiers = modifiers, VirtualKey = virtualKey & 0xFF });
                if (hotKeyFilter == null)
                {
                    hotKeyFilter = new HotKeyFilter();
                    Application.AddMessageFilter(hotKeyFilter);
                }
            }
            return true;
        }

        /// <summary>
        /// Takes <paramref name="virtualKey"/> away from whoever has registered it as a hot key.
        /// </summary>
        public static bool UnregisterFunc1(KeyModifiers modifiers, int virtualKey)
        {
            lock (hotKeys)
            {
                hotKeys.RemoveAll(h => h.VirtualKey == (virtualKey & 0xFF));
            }
            return true;
        }

        /// <summary>
        /// Synthesises a key press or release for the window that has the focus.
        /// </summary>
        public static void keybd_event(byte virtualKey, byte scanCode, int flags, int extraInfo)
        {
            bool keyUp = (flags & (int)KeyboardMessage.KEYEVENTF_KEYUP) != 0;
            IntPtr lParam = new IntPtr(keyUp ? unchecked((int)0xC0000001) : 1);
            Host.PostMessage(Host.GetFocus(), keyUp ? WM_KEYUP : WM_KEYDOWN, new IntPtr(virtualKey), lParam);
        }

        public static void SendKey(Keys key)
        {
            SendKeyDown(key);
            SendKeyUp(key);
        }

        public static void SendKeyDown(Keys key)
        {
            keybd_event((byte)key, 0, (int)KeyboardMessage.KEYEVENTF_KEYDOWN, 0);
        }

        public static void SendKeyUp(Keys key)
        {
            keybd_event((byte)key, 0, (int)KeyboardMessage.KEYEVENTF_KEYUP, 0);
        }

        /// <summary>
        /// Asks for every hardware key, including those the shell keeps; here the program gets them all anyway.
        /// </summary>
        public static bool AllKeys(bool allKeys)
        {
            return true;
        }

        /// <summary>
        /// Discards the key presses and taps that are waiting to be handled.
        /// </summary>
        public static void ClearInputQueue()
        {
        }

        /// <summary>
        /// Keyboard driver of Motorola devices; there is none here.
        /// </summary>
        public static void SetAlphaMode(int alphaMode)
        {
        }

        public static void SetKeyState(uint keyState, uint reserved, uint flags)
        {
        }

        /// <summary>
        /// Calibrates the touch screen; a mouse needs none.
        /// </summary>
        public static bool TouchCalibrate()
        {
            return true;
        }
    }
}
