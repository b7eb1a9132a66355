// Stand-in for Microsoft.WindowsMobile.Telephony: placing a voice call. This machine has no phone.
using System;

namespace Microsoft.WindowsMobile.Telephony
{
    public class Phone
    {
        /// <summary>Dials <paramref name="phoneNumber"/>; there is no phone to dial with, so no call is placed.</summary>
        public void Talk(string phoneNumber, bool showPrompt)
        {
            if (phoneNumber == null) throw new ArgumentNullException("phoneNumber");
        }
    }
}
