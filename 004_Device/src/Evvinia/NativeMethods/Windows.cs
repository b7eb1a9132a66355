/*
 * Win32-style window, focus and message-loop calls implemented over Windows Forms instead of the
 * native API. Window handles are turned back into controls with Control.FromHandle. Changes to a
 * control are handed to Host.OnThreadOf together with that control, and message sends, focus and
 * active-window queries go to Host. PeekMessage never returns a message; it only paints or pumps
 * through Windows Forms, so a caller's Peek/Translate/Dispatch loop never reaches TranslateMessage
 * or DispatchMessage with one.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Evvinia.NativeMethods
{
    public static class Windows
    {
        /// <summary>
        /// These are the Win32 special insert-after handles. SetWindowPos compares hWndInsertAfter
        /// against them to switch Form.TopMost on or off.
        /// </summary>
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        private static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_SHOWWINDOW = 0x0040;
        private const int SWP_HIDEWINDOW = 0x0080;
        /// <summary>
        /// QS_PAINT (0x20) moved into the high word, where PeekMessage's remove flags carry the
        /// queue-status filter.
        /// </summary>
        private const uint PM_QS_PAINT = 0x0020 << 16;

        [StructLayout(LayoutKind.Sequential)]
        public struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }

        /// <summary>
        /// Lets the waiting messages of this thread be handled: only the paint requests when asked for those
        /// (PM_QS_PAINT), else all. Windows Forms dispatches them itself, so no message is handed back.
        /// </summary>
        public static bool PeekMessage(ref MSG msg, IntPtr hWnd, uint filterMin, uint filterMax, uint removeMsg)
        {
            // The high word must equal PM_QS_PAINT exactly. For example, 0x00200001 (remove plus
            // paint) paints only, 1 pumps everything, and a paint flag combined with another queue
            // flag also falls through to DoEvents.
            if ((removeMsg & 0xFFFF0000) == PM_QS_PAINT)
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Forms owned by another thread are skipped, because Control.Update must run
                    // on the thread that created the handle.
                    if (!form.InvokeRequired) Paint(form);
                }
            }
            else
            {
                Application.DoEvents();
            }
            // The result is always false and msg is never written, so callers see an empty queue.
            return false;
        }

        private static void Paint(Control control)
        {
            // A hidden control, or one without a handle, is skipped together with all its
            // children. Update synchronously repaints only regions already invalidated.
            if (!control.IsHandleCreated || !control.Visible) return;
            control.Update();
            foreach (Control child in control.Controls)
            {
                Paint(child);
            }
        }

        /// <summary>
        /// This does nothing and produces no character messages.
        /// </summary>
        public static bool TranslateMessage(ref MSG msg)
        {
            return false;
        }

        public static IntPtr DispatchMessage(ref MSG msg)
        {
            return Host.SendMessage(msg.hwnd, msg.message, msg.wParam, msg.lParam);
        }

        public static IntPtr GetActiveWindow()
        {
            return Host.GetActive();
        }

        public static IntPtr GetFocus()
        {
            return Host.GetFocus();
        }

        public static IntPtr SetFocus(IntPtr hWnd)
        {
            // The focus is read before any change, so the previous holder is returned even when
            // hWnd is zero or maps to no control and nothing changes.
            IntPtr previous = Host.GetFocus();
            Control control = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
            if (control != null)
            {
                Host.OnThreadOf(control, delegate { control.Focus(); });
            }
            return previous;
        }

        public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags)
        {
            // A zero or unknown handle returns false, and no work is queued.
            Control control = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
            if (control == null)
            {
                return false;
            }

            Host.OnThreadOf(control, delegate
            {
                Form form = control as Form;
                if (form != null && hWndInsertAfter == HWND_TOPMOST) form.TopMost = true;
                if (form != null && hWndInsertAfter == HWND_NOTOPMOST) form.TopMost = false;
                // For example, flags 3 (SWP_NOSIZE | SWP_NOMOVE) change neither Location nor Size.
                if ((flags & SWP_NOMOVE) == 0) control.Location = new System.Drawing.Point(x, y);
                if ((flags & SWP_NOSIZE) == 0) control.Size = new System.Drawing.Size(cx, cy);
                // a form not shown yet is shown by its own Show/ShowDialog, as on the device
                if ((flags & SWP_SHOWWINDOW) != 0 && (form == null || form.Created)) control.Visible = true;
                // Hide runs after show, so a call carrying both flags leaves the control hidden.
                if ((flags & SWP_HIDEWINDOW) != 0) control.Visible = false;
                // HWND_TOPMOST and zero (HWND_TOP) raise the control in its parent's z-order.
                // HWND_NOTOPMOST, HWND_BOTTOM or a sibling handle leave the order alone.
                if (hWndInsertAfter == HWND_TOPMOST || hWndInsertAfter == IntPtr.Zero) control.BringToFront();
            });
            return true;
        }

        /// <summary>
        /// A top-level window of this program with the caption <paramref name="windowName"/> (any, when null).
        /// </summary>
        public static IntPtr FindWindow(string className, string windowName)
        {
            foreach (Form form in Application.OpenForms)
            {
                // The class name is compared with the form's .NET type name. The first open form
                // that matches wins, and with both arguments null that is the first open form.
                if ((windowName == null || form.Text == windowName) && (className == null || form.GetType().Name == className))
                {
                    return form.Handle;
                }
            }
            return IntPtr.Zero;
        }

        public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            // The int arguments are widened to IntPtr and the result is narrowed back with
            // ToInt32.
            return Host.SendMessage(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam)).ToInt32();
        }
    }
}
