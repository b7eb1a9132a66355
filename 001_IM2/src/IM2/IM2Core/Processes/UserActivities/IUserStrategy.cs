using BraneRio;
using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.Processes.UserActivities
{
    /// <summary>
    /// Interface that provides unified access to the 
    /// current user context.
    /// </summary>
    public interface IUserStrategy {

        void RecoverContext();

        /// <summary>
        /// Indicates whether the current strategy requires multiple users (and all their context) or only one user.
        /// </summary>
        bool MultiUser { get; }

        /// <summary>
        /// True where the next user option is supported and available for users
        /// </summary>
        bool NextUserContextEnabled { get; }

        /// <summary>
        /// True where the previous user option is supported and available for users
        /// </summary>
        bool PreviousUserContextEnabled { get; }

        /// <summary>
        /// Reset the language
        /// </summary>
        void ResetLanguage();

        /// <summary>
        /// The LogOff screen title format to use
        /// </summary>
        string HeaderTextFormat { get;}

        /// <summary>
        /// The Confirm Break screen title to use to identify all the required information to the user
        /// </summary>
        string ConfirmBreakHeaderTextFormat { get; }
        
        /// <summary>
        /// The POA Confirmation screen title to use to identify all the required information to the user
        /// </summary>
        string ConfirmPOAHeaderTextFormat { get; }

        /// <summary>
        /// Text format for ViewTimeLog screen
        /// </summary>
        string ViewTimeLogHeaderTextFormat { get; }

        /// <summary>
        /// The current user context.
        /// </summary>
        UserContext CurrentUserContext{get;}
        
        /// <summary>
        /// Switch to the next user
        /// </summary>
        void NextUserContext();
        
        /// <summary>
        /// Switch to the previous user
        /// </summary>
        void PreviousUserContext();

    }
}
