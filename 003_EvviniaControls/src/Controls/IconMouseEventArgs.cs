/*
 * Mouse event arguments for icon clicks, carrying either an icon name or a flag marking the form's
 * own icon. Button and position are copied from the original event, with the click count fixed at
 * 1 and the wheel delta at 0.
 */
using System;
using System.Windows.Forms;

namespace Evvinia.Controls
{
    public class IconMouseEventArgs : MouseEventArgs
    {
        private bool formIcon;
        private String iconName;

        public bool FormIcon
        {
            get { return formIcon; }
            set { formIcon = value; }
        }

        public String IconName
        {
            get { return iconName; }
            set { iconName = value; }
        }

        public IconMouseEventArgs(MouseEventArgs originalEvent,String iconKey) : base(originalEvent.Button,1,originalEvent.X,originalEvent.Y,0)
        {
            // An empty key sets FormIcon and leaves IconName null; a null key is stored as is,
            // with FormIcon false.
            if (iconKey == String.Empty)
            {
                FormIcon = true;
                return;
            }

            formIcon = false;
            IconName = iconKey;

        }
    }
}
