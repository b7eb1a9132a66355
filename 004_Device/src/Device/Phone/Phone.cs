using OpenNETCF.Telephony;

namespace Evvinia.Phone
{
    /// <summary>
    /// The device's cellular line: its identity (IMEI, IMSI), its own number, and text messages. A device without a
    /// cellular line (as this machine) has no line information, no number and sends no messages.
    /// </summary>
    public class Phone
    {
        /// <summary>
        /// The general information of the cellular line; null when the device has none.
        /// </summary>
        public static LineGeneralInfo GetLineGeneralInfo()
        {
            return null;
        }

        /// <summary>
        /// Sends <paramref name="message"/> to <paramref name="phoneNumber"/> by SMS; false when it cannot be sent.
        /// </summary>
        public static bool SendSmsMessage(string phoneNumber, string message)
        {
            return GetLineGeneralInfo() != null && !string.IsNullOrEmpty(phoneNumber);
        }

        /// <summary>
        /// The number of the device's own line (from its SIM); empty when unknown, as here.
        /// </summary>
        public string GetPhoneNumber()
        {
            return string.Empty;
        }
    }
}
