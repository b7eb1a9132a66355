// Stand-in for Microsoft.WindowsMobile.Telephony: placing a voice call. This machine has no phone line.
using System;
using Microsoft.WindowsMobile.Status;

namespace Microsoft.WindowsMobile.Telephony
{
    public class Phone
    {
        /// <summary>
        /// Dials <paramref name="phoneNumber"/>: the call placed is in progress (SystemState counts it); with no line to
        /// carry it and no call screen to hold the driver, it ends when the dialling returns.
        /// </summary>
        public void Talk(string phoneNumber, bool showPrompt)
        {
            if (phoneNumber == null) throw new ArgumentNullException("phoneNumber");
            SystemState.PhoneActiveCallCount++;
            SystemState.PhoneActiveCallCount--;
        }
    }
}
