/*
 * AlphaKeyboard reuses EmptyKeyboard unchanged except that AlphaMode is overridden to return true.
 */
using Renvaren.Controls.AdvancedList;
using System.Windows.Forms;
using Evvinia.Controls;
using Evvinia.NativeMethods;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class AlphaKeyboard : EmptyKeyboard
    { 
        public override bool AlphaMode
        {
            get { return true; }
        }

    }

}
