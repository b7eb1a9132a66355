/*
 * Exception types for data-service failures. The connection exception derives from
 * DataServiceException, so a handler for the base type also catches connection failures.
 */
using System;

namespace Evvinia.CEApp.Communications
{
    public class DataServiceException : Exception
    {
        public DataServiceException(string message) : base(message) { }

        public DataServiceException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class DataServiceConnectionException : DataServiceException
    {
        public DataServiceConnectionException(string message) : base(message) { }
    }
}
