/*
 * Registers the device with an SMS gateway by texting it the device ESN and the current UTC time,
 * wrapped in a configured template. A message is sent only when the C_HHT table exists, the device
 * reports an IMSI and, if checking is requested, that IMSI differs from the one stored on the HHT
 * record. A successful send stores the new IMSI and the gateway settings used, and its result is
 * returned.
 */
using System;

using Evvinia.Phone ;
using Evvinia.CEApp.HHT;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.SMS
{
    public class SMSGateway
    {
        #region Methods
        public static bool RegisterPhoneNumber(BraneRio.CHht hht, bool checkIMSIChanged)
        {
            bool result = false;

            bool sendSMSGatewayMessage = false;

            if (SyncSchema.TableExists("C_HHT") && !string.IsNullOrEmpty(Hardware.Instance.Device.IMSI))
            {
                if (checkIMSIChanged)
                    sendSMSGatewayMessage = !string.IsNullOrEmpty(Hardware.Instance.Device.IMSI) && hht.GetAttribute("IMSI") != Hardware.Instance.Device.IMSI;
                else
                    sendSMSGatewayMessage = true;
            }

            if (sendSMSGatewayMessage)
            {
                //load config
                ConfigurationLoader config = new ConfigurationLoader(ConfigurationLoader.GroupName.Config);
                string smsGatewayNumber = config.Get("SMSGatewayNumber", string.Empty);
                string smsMsgTemplate = config.Get("SMSGatewayMessageTemplate", string.Empty);
                // If either the number or the template is missing, nothing is sent and false is
                // returned.
                if (!string.IsNullOrEmpty(smsGatewayNumber) && !string.IsNullOrEmpty(smsMsgTemplate))
                {
                    // The template's {0} receives text of the form <ESN>…</ESN><DATE>yyyy-MM-dd
                    // HH:mm:ss</DATE>.
                    string dataMsg = "<ESN>" + Hardware.Instance.Device.ESN + "</ESN><DATE>" + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss") + "</DATE>";
                    string msgBody = string.Format(smsMsgTemplate, dataMsg);
                    result = Evvinia.Phone.Phone.SendSmsMessage(smsGatewayNumber, msgBody);

                    if (result)
                    {
                        // The IMSI is stored only after a successful send, so after a failed send
                        // the next IMSI check still sees a difference and tries again.
                        hht.SetAttribute("IMSI", Hardware.Instance.Device.IMSI);

                        BraneRio.CHht.CurrentSMSGatewayNumber = smsGatewayNumber;
                        BraneRio.CHht.CurrentSMSGatewayMessageTemplate = smsMsgTemplate;
                    }
                }
            }

            return result;
        }

        
        #endregion
    }

}
