/*
 * Holds one line of debrief output: its text, an indent level and a status, all settable through
 * properties. The shorter constructors default the indent to 0 and the status to Unspecified.
 * ToString returns only the text, without the indent or status.
 */
namespace Evvinia.CEApp.Processes
{
    public class DebriefItem
    {
        private string _text;
        private int _indentLevel;
        private DebriefItemStatus _status;

        public DebriefItem(string text, int indentLevel, DebriefItemStatus status)
        {
            Text = text;
            IndentLevel = indentLevel;
            Status = status;
        }

        public DebriefItem(string text, int indentLevel)
            : this(text, indentLevel, DebriefItemStatus.Unspecified)
        {
        }

        public DebriefItem(string text)
            : this(text, 0, DebriefItemStatus.Unspecified)
        {
        }

        public override string ToString()
        {
            return Text;
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public int IndentLevel
        {
            get { return _indentLevel; }
            set { _indentLevel = value; }
        }

        public DebriefItemStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
