namespace Evvinia.CEApp.SatNavHAL
{
    /// <summary>
    /// Interface to be implemented by SatNav API Adapter to start navigation
    /// </summary>
    public interface ISatNav
    {
        /// <summary>
        /// Method that starts & forcibly navigates to the destination, overwriting any current global 
        /// destination that the application may be tracking
        /// </summary>
        /// <remarks>
        /// Passed the point number if available.  The implementation must work out the postcode.  Note that there is
        /// a task that alters the postcode if required.  This will always alter it when invoking the native application.
        /// </remarks>
        /// <param name="postCode">Post code of the destination</param>
        bool Start(string postCode);

        /// <summary>
        /// Important to do this test before navigation to prevent the workflow falling apart with
        /// missing DLL references
        /// </summary>
        bool IsInstalled { get;}

    }
}
