/*
 * Singleton ISigneeData that discards added signees and always reports an empty list; the private
 * constructor keeps Instance the only object.
 */
using System.Collections.Generic;
using System.Linq;

namespace Evvinia.CEApp.Processes.SignatureCapture
{
    public class NoSigneeData : ISigneeData
    {
        public static readonly NoSigneeData Instance = new NoSigneeData();

        private NoSigneeData()
        {}

        #region ISigneeData Members

        public void AddSignee(string signee)
        {
            // no-op
        }
        
        public IEnumerable<string> Signees { get { return Enumerable.Empty<string>(); } }

        #endregion
    }
}
