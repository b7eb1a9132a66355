using Evvinia.Controls;

namespace Evvinia.CEApp.DataSources
{
    /// <summary>
    /// Different types of handler results
    /// </summary>
    public enum HandlerResult
    {
        /// <summary>
        /// OK is returned when the response has been handled and requires no further processing
        /// </summary>
        OK,

        /// <summary>
        /// Unexplained problem is returned when a problem arose which the user does not need to be informed
        /// of.  Its use is primarily for reporting non-user initiated problems (such as from the web service)
        /// </summary>
        UnexplainedProblem,

        /// <summary>
        /// Explained problem is returned when there was a problem and the user has been informed of the problem.
        /// </summary>
        ExplainedProblem,

        /// <summary>
        /// The response needs to be confirmed with the user
        /// </summary>
        RequireUserVerification,

        /// <summary>
        /// A warning the user must confirm (another name of RequireUserVerification)
        /// </summary>
        Warn = RequireUserVerification
    }
    /// <summary>
    /// Interface for the answer handlers.
    /// </summary>
    public interface IDataInterchange
    {
        /// <summary>
        /// Must return a static string that describes the type.
        /// </summary>
        string TypeName { get; }

        
        string GetValue(string key, string path);
        
        ValidatorResult ValidateValue(string checkType, string value);
        
        bool SetValue(string key, string path, object value);
    }
}
