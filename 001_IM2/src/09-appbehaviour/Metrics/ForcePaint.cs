using System;
using System.Windows.Forms;
using Evvinia.NativeMethods;

namespace Evvinia.CEApp
{
    //-----------------------------------------------------------------------------------
    // Purpose: This is a quick and nasty hack to get labels to repaint immediately
    //          without scheduling them for a delayed paint because the standard
    //          CF2 label makes a call to TextOut with each character.  You must make
    //          sure that this method is called after each character is entered
    //          otherwise you will see no updates to the labels until they are
    //          refreshed by the OS which it, of course, won't do because we are
    //          still painting...
    //-----------------------------------------------------------------------------------
    public static class ForcePaint
    {
        [Flags]
        public enum PeekMessageParams : uint
        {
            PM_NOREMOVE = (0x0000),
            PM_REMOVE = (0x0001),
            PM_NOYIELD = (0x0002),
            PM_QS_INPUT = 458752,
            PM_QS_POSTMESSAGE = 9961472,
            PM_QS_PAINT = 2097152,
            PM_QS_SENDMESSAGE = 4194304
        }

        [Flags]
        public enum QueueStatusFlags : uint
        {
            QS_KEY = 0x01,
            QS_MOUSEMOVE = 0x02,
            QS_MOUSEBUTTON = 0x04,
            QS_MOUSE = (QS_MOUSEMOVE | QS_MOUSEBUTTON),
            QS_INPUT = (QS_MOUSE | QS_KEY),
            QS_POSTMESSAGE = 0x08,
            QS_TIMER = 0x10,
            QS_PAINT = 0x20,
            QS_SENDMESSAGE = 0x40,
            QS_HOTKEY = 0x80,
            QS_REFRESH = ( QS_HOTKEY | QS_KEY | QS_MOUSEBUTTON | QS_PAINT ),
            QS_ALLEVENTS = (QS_INPUT | QS_POSTMESSAGE | QS_TIMER | QS_PAINT | QS_HOTKEY),
            QS_ALLINPUT = (QS_INPUT | QS_POSTMESSAGE | QS_TIMER | QS_PAINT | QS_HOTKEY | QS_SENDMESSAGE),
            QS_ALLPOSTMESSAGE = 0x100,
            QS_RAWINPUT = 0x400
        }

        //Only Updates UI and Paint request.
        public static void MyDoEvents()
        {
            Windows.MSG msg = new Windows.MSG();
            bool go = true;
            while (go)
            {
                if (Windows.PeekMessage(ref msg, IntPtr.Zero, 0, 0, (uint)(PeekMessageParams.PM_REMOVE | PeekMessageParams.PM_QS_PAINT)))
                {
                    Windows.TranslateMessage(ref msg);
                    Windows.DispatchMessage(ref msg);
                }
                else go = false;
            }
        }
    }
}
