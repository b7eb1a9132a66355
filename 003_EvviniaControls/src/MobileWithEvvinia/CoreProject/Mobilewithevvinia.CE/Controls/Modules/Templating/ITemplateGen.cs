using System;

namespace Evvinia.Controls
{
    /// <summary>
    /// Useful for controls that display something that would be part of a template
    /// usually a value within a template. TemplateGen knows how to string a list
    /// of these controls together to build a template on the fly
    /// </summary>
    public interface ITemplateGen
    {
        #region Public properties

        /// <summary>
        /// Template that will be displayed by this control
        /// </summary>
        String DisplayTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets whether the element should be visible
        /// </summary>
        Nullable<Boolean> ElementsVisible
        {
            get;
            set;
        }
        #endregion
    }
}
