/*
 * Holds a menu entry's label, enabled flag and click handler; text and handler are fixed at
 * construction, while Enabled stays publicly settable so the entry can be toggled later.
 */
using System;

namespace Evvinia.CEApp.Forms
{
    public class MenuItemDefinition
    {
        private string _text;
        private bool _enabled;
        private EventHandler _handler;

        public string Text
        {
            get { return _text; }
            private set { _text = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public EventHandler Handler
        {
            get { return _handler; }
            private set { _handler = value; }
        }

   
        /// <summary>
        /// Stores the arguments as given, without null checks.
        /// </summary>
        public MenuItemDefinition(string text, bool enabled, EventHandler menuAction)
        {
            this.Text = text;
            this.Enabled = enabled;
            this.Handler = menuAction;
        }
    }
}
