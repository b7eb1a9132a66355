/*
 * Holds one translated text along with the control name, element name, optional element index and
 * control type it belongs to.
 */
namespace Evvinia.CEApp
{
    public sealed class Translation
    {
        public string ControlName;
        /// <summary>
        /// Position inside HelpElements or HeaderRow; left null for single-valued elements.
        /// </summary>
        public int? ControlElement;
        public string ElementName;
        public string ControlType;
        public string Text;

        internal Translation() { }

        public Translation(string controlName, int? controlElement, string elementName, string controlType, string text)
        {
            ControlName = controlName;
            ControlElement = controlElement;
            ElementName = elementName;
            ControlType = controlType;
            Text = text;
        }
    }
}
