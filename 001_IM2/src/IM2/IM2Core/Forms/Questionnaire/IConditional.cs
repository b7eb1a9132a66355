
namespace Evvinia.CEApp.Forms.Questionnaire
{
    /// <summary>
    /// Interface for items with conditional properties. e.g. Questions and Q.Nodes. 
    /// Note that due to the structure of the package XmlData nodes cannot implement this
    /// interface and can only implement condition checking in specific derived classes.
    /// </summary>
    public interface IConditional
    {
        string Condition { get;}
    }
}
