/*
 * Implements ISatNav as an absent device: nothing reports installed, and every start attempt
 * fails.
 */
namespace Evvinia.CEApp.SatNavHAL
{
    public class NoSatNavHAL : ISatNav
    {
        #region ISatNav Members

        public bool Start(string postCode)
        {
            // The postcode is ignored, so any input, including null, returns false.
            return false;
        }

        public bool IsInstalled
        {
            get { return false; }
        }

        #endregion
    }
}
