using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.DetailView;
using Evvinia.Utils;

namespace Evvinia.Controls
{
    /// <summary>
    /// Interface for all object that can provide a template to be used
    /// in a templatable form/screen
    /// </summary>
    public interface ITemplate
    {
        #region Public methods

        RowTemplate GenerateTemplate(TemplateParameters parameters);
        #endregion

    }
}
