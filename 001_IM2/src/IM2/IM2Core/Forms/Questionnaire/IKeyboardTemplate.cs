using System.Windows.Forms;
using System.Collections.Generic;

using Renvaren.Controls.AdvancedList;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    /// <summary>
    /// Defines an enhanced soft key item to be displayed on an AdvancedList
    /// </summary>
    public interface IKeyboardTemplate
    {
        /// <summary>
        /// When selected this will calculate the value to be edited on key entry
        /// </summary>
        /// <param name="CellIndex">Selected cell</param>
        void CellPressed(int CellIndex);
        
        /// <summary>
        /// The display part of the template
        /// </summary>
        RowTemplate Template{get;}
        
        /// <summary>
        /// The list of keys expected
        /// </summary>
        List<Keys> ExpectedKeys { get; }
        
        /// <summary>
        /// When a key is hit the edit value is updated. This method returns the edit text 
        /// the response should be set to.
        /// </summary>
        /// <param name="KeyPressed">The key that was pressed</param>
        /// <returns>The edit text to set the response to. Null if no action is to be taken.</returns>
        string CalculateResponse(Keys KeyPressed);
        
        /// <summary>
        /// True if responose mode is alpha
        /// </summary>
        bool AlphaMode{get;}
    }
}
