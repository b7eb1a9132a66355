/*
 * Keeps a keyed set of icons, each with visibility and a global flag, and raises two events.
 * IconsChanged fires after every effective add, replace, show/hide or removal. IconMouseDown fires
 * when a caller forwards a click through OnIconMouseDown. Subscribers read Icons to repaint; the
 * strip itself draws nothing.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Evvinia.Controls
{
    public class IconStrip
    {

        /// <summary>
        /// Keyed by icon name, which is also stored as IconState.Name, so there is one entry per
        /// key.
        /// </summary>
        private readonly Dictionary<string, IconState> iconList = new Dictionary<string, IconState>();
        public delegate void IconChangeEvent();
        private IconChangeEvent iconsChanged;
        public delegate void IconClicked(object source, IconMouseEventArgs e);
        private IconClicked iconClickEvent;

        public event IconChangeEvent IconsChanged {
            add
            {
                iconsChanged += value;
            }
            remove
            {
                iconsChanged -= value;
            }
        }

        public event IconClicked IconMouseDown
        {
            add
            {
                iconClickEvent += value;
            }
            remove
            {
                iconClickEvent -= value;
            }
        }

        public class IconState
        {
			public string Name { get; private set; }
            public Icon Icon { get; private set; }
            public bool Visible { get; internal set; }
            /// <summary>
            /// Global icons are drawn by every consumer; non-global ones are filtered by each
            /// consumer's own key list.
            /// </summary>
            public bool Global { get; internal set; }

			internal IconState(string name, Icon icon)
            {
                Name = name;
                Icon = icon;
                Visible = true;
            }
           
        }

		/// <summary>
		/// Icons added through this overload are global.
		/// </summary>
		public void SetIcon(string key, Icon icon)
        {
            SetIcon(key, icon, true);
        }

        public void SetIcon(string key, Icon icon, bool global)
        {
            // Replacing an existing key builds a fresh IconState, so a previously hidden icon
            // becomes visible again.
            iconList[key] = new IconState(key, icon) {Global = global};

            if (iconsChanged != null)
                iconsChanged();
        }

        public void ShowIcon(string key, bool visible)
        {
            IconState iconState;
            // Unknown keys are ignored and raise no event.
            if (iconList.TryGetValue(key, out iconState))
            {
				iconState.Visible = visible;
				if (iconsChanged != null)
					iconsChanged();
			}
        }

		public void RemoveIcon(string key)
        {
            // Removing an absent key does nothing and sends no notification.
            if (iconList.ContainsKey(key))
            {
                iconList.Remove(key);
                if (iconsChanged != null)
                    iconsChanged();
            }
		}

		public IEnumerable<IconState> Icons
        {
            // Returns the dictionary's live value view, so enumerating it while another call
            // changes the strip throws.
            get { return iconList.Values; }
        }

        /// <summary>
        /// Wraps the raw mouse event with the icon name; an empty name marks the click as being on
        /// the form's own icon.
        /// </summary>
        public void OnIconMouseDown(object source, MouseEventArgs e, string iconName)
        {
            if (iconClickEvent != null)
                iconClickEvent(source, new IconMouseEventArgs(e,iconName));
        }
    }

}
