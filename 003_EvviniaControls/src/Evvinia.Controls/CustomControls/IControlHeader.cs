/*
 * Contract for screen header controls: colours, main and secondary text, casing, orientation and
 * click callbacks, so different header classes can be used through one reference.
 */
using System;
using System.Drawing;

namespace Evvinia.Controls
{
    /// <summary>
    /// Allows multiple classes with different function implentations
    /// to be assigned to the same object reference
    /// </summary>
    public interface IScreenHeader
    {
        #region Public properties
        Color BackColor
        {
            get;
            set;
        }
        Color ForeColor
        {
            get;
            set;
        }
        String Text
        {
            get;
            set;
        }
        String SecondaryText
        {
            get;
            set;
        }

        Boolean AllowMixedCase
        {
            get;
            set;
        }

        Boolean UpSideDown
        {
            get;
            set;
        }

        /// <summary>
        /// A settable delegate property rather than an event, so assigning replaces any earlier
        /// handler and the current one can be read back.
        /// </summary>
        EventHandler OnTextClicked
        {
            get;
            set;

        }

        EventHandler OnSecondaryTextClicked
        {
            get;
            set;

        }

        Boolean ForceSecondaryText
        {
            get;
            set;
        }
        #endregion
    }
}
