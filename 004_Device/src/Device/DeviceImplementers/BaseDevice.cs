namespace Evvinia.Device.DeviceImplementers
{
    using System.Collections.Generic;
    using DeviceFactory.Interfaces;
    using Evvinia.Device.BatteryImplementers;
    using OpenNETCF.Telephony;
    using Phone = Evvinia.Phone.Phone;

    /// <summary>
    /// Base class for any device
    /// </summary>
    public abstract class BaseDevice : IDevice
    {
        private string imei;
        private string imsi;
        

        #region Constructors

        protected BaseDevice()
        {
            UpdateFromLineGeneralInfo();
        }

        #endregion

        #region IDevice Members

        private void UpdateFromLineGeneralInfo()
        {
            LineGeneralInfo generalInfo = Phone.GetLineGeneralInfo();
            if (generalInfo != null)
            {
                imei = generalInfo.SerialNumber;
                imsi = generalInfo.SubscriberNumber;
            }
        }

        /// <summary>
        /// Gets the electronic serial number.
        /// </summary>
        /// <value>The ESN.</value>
        public abstract string ESN { get; }

        /// <summary>
        /// Gets the IMEI.
        /// </summary>
        public virtual string IMEI
        {
            get { return imei; }
        }

        /// <summary>
        /// Gets the IMSI.
        /// </summary>
        /// <value>The IMSI.</value>
        public virtual string IMSI
        {
            get { return imsi; }
        }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        public abstract string FirmwareVersion { get; }

        /// <summary>
        /// Gets the keyboard. 
        /// </summary>
        public abstract IKeyboard Keyboard { get; }

        /// <summary>
        /// Gets the camera.
        /// </summary>
        public abstract IEvviniaCamera Camera { get; }

        /// <summary>
        /// Gets the battery.
        /// </summary>
        public virtual IBattery Battery
        {
            get { return new GenericBattery(); }
        }

        /// <summary>
        /// Gets the screen's aspect ratio
        /// </summary>
        public abstract AspectRatio ScreenAspectRatio { get; }

        /// <summary>
        /// Gets the feedback.
        /// </summary>
        public abstract IFeedback Feedback { get; }

        /// <summary>
        /// Gets the other versions of the product
        /// </summary>
        public abstract IEnumerable<KeyValuePair<string,string>> OtherVersions { get; }

        #endregion
    }
}
