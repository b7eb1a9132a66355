// Stand-in for Microsoft.WindowsCE.Forms: MessageWindow (a window that only receives messages, with a real window
// handle of this machine's window system), Message, and InputPanel (the soft keyboard, which this machine has not).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        public IntPtr HWnd { get; set; }

        public int Msg { get; set; }

        public IntPtr WParam { get; set; }

        public IntPtr LParam { get; set; }

        public IntPtr Result { get; set; }

        public static Message Create(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            return new Message { HWnd = hWnd, Msg = msg, WParam = wparam, LParam = lparam };
        }
    }

    /// <summary>
    /// A hidden window whose messages (WM_HOTKEY and from WM_USER up) reach <see cref="WndProc"/>, on the thread
    /// that created it.
    /// </summary>
    public class MessageWindow : IDisposable
    {
        private const int WM_HOTKEY = 0x0312;
        private const int WM_USER = 0x0400;

        private static readonly Dictionary<IntPtr, MessageWindow> windows = new Dictionary<IntPtr, MessageWindow>();
        private readonly Receiver receiver;

        private sealed class Receiver : System.Windows.Forms.Control
        {
            private readonly MessageWindow owner;

            public Receiver(MessageWindow owner)
            {
                this.owner = owner;
                Visible = false;
                CreateHandle();
            }

            public void Deliver(ref Message message)
            {
                owner.WndProc(ref message);
            }

            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                if (m.Msg == WM_HOTKEY || m.Msg >= WM_USER)
                {
                    Message message = Message.Create(m.HWnd, m.Msg, m.WParam, m.LParam);
                    owner.WndProc(ref message);
                    m.Result = message.Result;
                }
                else
                {
                    base.WndProc(ref m);
                }
            }
        }

        public MessageWindow()
        {
            receiver = new Receiver(this);
            lock (windows)
            {
                windows[receiver.Handle] = this;
            }
        }

        public IntPtr Hwnd
        {
            get { return receiver.Handle; }
        }

        protected virtual void WndProc(ref Message m)
        {
        }

        private static Receiver Find(IntPtr hWnd)
        {
            lock (windows)
            {
                MessageWindow window;
                return windows.TryGetValue(hWnd, out window) ? window.receiver : null;
            }
        }

        /// <summary>
        /// Queues <paramref name="m"/> for the message window m.HWnd; it is handled on that window's thread.
        /// </summary>
        public static void PostMessage(ref Message m)
        {
            Receiver target = Find(m.HWnd);
            if (target == null || target.IsDisposed) return;
            Message message = m;
            target.BeginInvoke((System.Windows.Forms.MethodInvoker)delegate { target.Deliver(ref message); });
        }

        /// <summary>
        /// Hands <paramref name="m"/> to the message window m.HWnd and waits until it has been handled.
        /// </summary>
        public static void SendMessage(ref Message m)
        {
            Receiver target = Find(m.HWnd);
            if (target == null || target.IsDisposed) return;
            Message message = m;
            if (target.InvokeRequired)
            {
                target.Invoke((System.Windows.Forms.MethodInvoker)delegate { target.Deliver(ref message); });
            }
            else
            {
                target.Deliver(ref message);
            }
            m.Result = message.Result;
        }

        public void Dispose()
        {
            lock (windows)
            {
                windows.Remove(receiver.Handle);
            }
            receiver.Dispose();
        }
    }

    /// <summary>
    /// The soft input panel. This machine has a keyboard and no panel: it covers nothing, whether enabled or not.
    /// </summary>
    public class InputPanel : IDisposable
    {
        private bool enabled;

        public event EventHandler EnabledChanged;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (value == enabled) return;
                enabled = value;
                EventHandler handler = EnabledChanged;
                if (handler != null) handler(this, EventArgs.Empty);
            }
        }

        public Rectangle Bounds
        {
            get { return Rectangle.Empty; }
        }

        public void Dispose()
        {
        }
    }
}
