using System.Collections.Generic;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Called any time a Name needs to be checked for previous signee names
    /// </summary>
    public interface ISigneeData
    {
        void AddSignee(string signee);
        IEnumerable<string> Signees { get;}
    }
}
