/*
 * Packs an error kind and its context text into an ICommunicable record with data type "E" and a
 * comma-separated payload.
 */
using System;

namespace Evvinia.CEApp.Communications
{
    class HHTError : ICommunicable
    {
        public enum ErrorTypes
        {
            SyncStorageError, SyncTransactionError, StopReasonRecordingFailed, StorageCardMissing,
        }

        private ErrorTypes ErrorType;
        private string ErrorContext;

        public HHTError(ErrorTypes errorType, string errorContext)
        {
            ErrorType = errorType;
            ErrorContext = errorContext;
        }

        #region ICommunicable Members

        public string DataType
        {
            get { return "E"; }
        }

        public string Payload
        {
            get
            {
                // The timestamp comes from Clock.UtcNow each time Payload is read, not when the
                // error is built. The enum prints by name, so the payload is 14 digits of time,
                // then for example StorageCardMissing, then the context.
                return String.Format("{0:yyyyMMddHHmmss},{1},{2}", Clock.UtcNow, ErrorType, ErrorContext);
            }
        }

        #endregion
    }
}
