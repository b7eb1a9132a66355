using Renvaren.Controls.AdvancedComboBox;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    /// <summary>
    /// Defines the templates to apply to a SelectControl when the specified state has been set.
    /// </summary>
    public interface ISelectTemplate
    {
        /// <summary>
        /// Gets the template that defines the layout of the listed area. 
        /// </summary>
        ItemTemplate Listed{get;}


        /// <summary>
        /// Gets the template that defines the layout of the selection area.
        /// </summary>
        /// <remarks>
        /// If no selected template is defined the list template is used instead.
        /// If a Selected template is defined, it is used instead of the control selected template value.
        /// </remarks>
        ItemTemplate Selected { get;}
    }

}
