/*
 * Flattens an exception and its InnerException chain, outermost first, into one string of a
 * type-and-message header line followed by that exception's stack trace.
 */
using System;
using System.Text;
namespace Evvinia.Utils
{
    public static class ExceptionExtensions
    {
        public static string AllStackTraces(this Exception ex)
        {
            StringBuilder o = new StringBuilder();
            for (Exception x = ex; x != null; x = x.InnerException)
            {
                o.Append("===");
                o.Append(x.GetType());
                o.Append(": ");
                o.Append(x.Message);
                o.Append(" ====\r\n");
                o.Append(x.StackTrace);
            }
            return o.ToString();
        }
    }
}
