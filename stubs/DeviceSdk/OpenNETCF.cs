// Stand-in for OpenNETCF.Telephony: the general information of a telephone line (TAPI lineGetGeneralInfo).
namespace OpenNETCF.Telephony
{
    public class LineGeneralInfo
    {
        public LineGeneralInfo(string serialNumber, string subscriberNumber)
        {
            SerialNumber = serialNumber;
            SubscriberNumber = subscriberNumber;
        }

        /// <summary>The IMEI of the line's device.</summary>
        public string SerialNumber { get; private set; }

        /// <summary>The IMSI of the line's SIM.</summary>
        public string SubscriberNumber { get; private set; }
    }
}
