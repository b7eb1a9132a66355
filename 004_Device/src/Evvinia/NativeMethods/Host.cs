using System;
using System.Reflection;
using System.Windows.Forms;

namespace Evvinia.NativeMethods
{
    /// <summary>
    /// What the Windows CE calls come down to on this machine: the window system of Mono's Windows Forms
    /// (messages, focus) and the end of the process where the device would restart or switch off.
    /// </summary>
    internal static class Host
    {
        /// <summary>Exit code of the process when the device is asked to restart; a supervisor starts the program again.</summary>
        public const int RebootExitCode = 3;

        /// <summary>Exit code of the process when the device is asked to switch off.</summary>
        public const int PowerOffExitCode = 4;

        private static readonly Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
        private static readonly Type msgType = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");

        public static void Reboot()
        {
            System.Environment.Exit(RebootExitCode);
        }

        public static void PowerOff()
        {
            System.Environment.Exit(PowerOffExitCode);
        }

        private static object Call(string name, Type[] types, object[] args)
        {
            if (xplatUI == null) return null;
            MethodInfo method = xplatUI.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
            return method == null ? null : method.Invoke(null, args);
        }

        /// <summary>Queues a message for the window <paramref name="hwnd"/>, to be handled by its WndProc on its own thread.</summary>
        public static bool PostMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (hwnd == IntPtr.Zero || msgType == null) return false;
            object result = Call("PostMessage", new[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) },
                new object[] { hwnd, Enum.ToObject(msgType, msg), wParam, lParam });
            return result is bool && (bool)result;
        }

        /// <summary>Hands a message to the WndProc of the window <paramref name="hwnd"/> and returns its result.</summary>
        public static IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (hwnd == IntPtr.Zero || msgType == null) return IntPtr.Zero;
            object result = Call("SendMessage", new[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) },
                new object[] { hwnd, Enum.ToObject(msgType, msg), wParam, lParam });
            return result is IntPtr ? (IntPtr)result : IntPtr.Zero;
        }

        /// <summary>The window that has the keyboard focus.</summary>
        public static IntPtr GetFocus()
        {
            object result = Call("GetFocus", Type.EmptyTypes, null);
            if (result is IntPtr && (IntPtr)result != IntPtr.Zero) return (IntPtr)result;

            Form form = Form.ActiveForm;
            // With no window manager (a bare X server) no form is active: the newest shown form is the one on top.
            if (form == null) foreach (Form open in Application.OpenForms) if (open.Visible) form = open;
            Control focused = form;
            while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
            {
                focused = ((ContainerControl)focused).ActiveControl;
            }
            return focused == null ? IntPtr.Zero : focused.Handle;
        }

        /// <summary>The active top-level window.</summary>
        public static IntPtr GetActive()
        {
            object result = Call("GetActive", Type.EmptyTypes, null);
            if (result is IntPtr && (IntPtr)result != IntPtr.Zero) return (IntPtr)result;

            Form form = Form.ActiveForm;
            return form == null ? IntPtr.Zero : form.Handle;
        }

        /// <summary>Runs <paramref name="action"/> on the thread of the control <paramref name="control"/>.</summary>
        public static void OnThreadOf(Control control, MethodInvoker action)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
