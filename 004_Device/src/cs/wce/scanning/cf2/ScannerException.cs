/*
 * ScanHALException adds its error code to the message: a description "Init failed" with code "E1"
 * reads "Init failed, code E1". ScannerException is what Scanner wraps unexpected errors in,
 * keeping the original as the inner exception.
 */
using System;

namespace Evvinia.WindowsCE.ScanningCF2
{
    public class ScanHALException : Exception
    {
        string errorCode;
        public ScanHALException(string errorCode, string description)
            : base(description)
        {
            this.errorCode = errorCode;
        }

        public override string Message
        {
            get
            {
                return base.Message + ", code " + errorCode;
            }
        }

    }

    public class ScannerException : Exception
    {
        public ScannerException(string description)
            : base(description)
        {
        }

        public ScannerException(string description, Exception e)
            : base(description, e)
        {
        }
    }

}
