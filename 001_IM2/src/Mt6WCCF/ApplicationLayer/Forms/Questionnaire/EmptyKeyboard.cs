/*
 * Supplies a keyboard template that has no keys, only a single blank, themed row 63 units high and
 * scaled through ScaleTemplate. Its expected-key list is empty, cell presses are ignored, every
 * key yields an empty response, and alpha mode is reported as off.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Evvinia.Controls;
using Renvaren.Controls.AdvancedList;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    /// <summary>
    /// This keyboard description has nothing in it but blank spaces.
    /// </summary>
    public class EmptyKeyboard : IKeyboardTemplate
    {
        #region Member Variables

        RowTemplate _Template;
        List<Keys> _ExpectedKeys;

        #endregion

        #region Public Methods

        public EmptyKeyboard()
        {
            // The list starts empty and nothing in this class adds to it.
            this.ExpectedKeys = new List<Keys>();
            this.Template = new RowTemplate()
            {
                Name = "Empty",
                BackColor = Program.ThemeColours.QuestionKeyEnvironment,
                Height = 63
            };

            this.Template.ScaleTemplate();

        }

        public void CellPressed(int CellIndex)
        {
            // Noop
        }

        #endregion

        #region Public Properties

        public RowTemplate Template 
        { 
            get
            {
                return _Template;
            }
            private set
            {
                _Template = value;
            }
        }
        public List<Keys> ExpectedKeys 
        {
            get
            {
                return _ExpectedKeys;
            }
            private set
            {
                _ExpectedKeys = value;
            }
        }

        /// <summary>
        /// Returns an empty string whatever key is pressed.
        /// </summary>
        public string CalculateResponse(Keys KeyPressed)
        {
            return "";
        }

        /// <summary>
        /// Virtual so a derived keyboard can report alpha mode; this one always returns false.
        /// </summary>
        public virtual bool AlphaMode
        {
            get { return false; }
        }

        #endregion
    }
}
