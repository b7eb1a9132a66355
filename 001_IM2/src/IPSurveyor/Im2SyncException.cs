using System;

namespace Evvinia.CEApp.Synchronisation.CeSyncProvider
{
    ///<summary>
    /// Generic exception for the SyncProvider.
    ///</summary>
    public class Im2SyncException : Exception
    {
        ///<summary>
        /// Constructor
        ///</summary>
        ///<param name="message">Message</param>
        public Im2SyncException(string message) : base(message) { }

        ///<summary>
        /// Constructor. Message built from format string and args
        ///</summary>
        ///<param name="format">String with place holders</param>
        ///<param name="args">Formatting arguments</param>
        public Im2SyncException(string format, params object[] args) : base(string.Format(format, args)) { }

        ///<summary>
        /// Constructor, chains source exception.
        ///</summary>
        ///<param name="message">Message</param>
        ///<param name="ex">Source exception</param>
        public Im2SyncException(string message, Exception ex) : base(message, ex) { }
    }

    ///<summary>
    /// A table expected by the dest database does not exist.
    ///</summary>
    public class Im2SyncTableDoesNotExistException : Im2SyncException
    {
        ///<summary>
        /// Constructor.
        ///</summary>
        ///<param name="tableName">Base table name that doesn't exist</param>
        public Im2SyncTableDoesNotExistException(string tableName) : base("Table does not exist {0}", tableName) { }
    }
}
