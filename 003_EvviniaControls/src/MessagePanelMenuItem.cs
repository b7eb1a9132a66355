/*
 * Describes one menu entry of a message panel: its text, an optional image, an enabled flag and
 * the result object it stands for.
 */
using System.Drawing;

namespace Evvinia.Controls
{
    public class MessagePanelMenuItem
    {
        private bool _Enabled;
        private Bitmap _Image;
        private object _Result;
        private string _Text;

        public MessagePanelMenuItem(string text, object result)
        {
            Text = text;
            // Result can only be set here; Enabled starts false and Image null until assigned.
            Result = result;
        }

        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }

        public Bitmap Image
        {
            get { return _Image; }
            set { _Image = value; }
        }

        public object Result
        {
            get { return _Result; }
            private set { _Result = value; }
        }

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
    }
}
