/*
 * Device profile for the D70E: a wide screen, no keyboard, and the HoneywellDevice version list
 * preceded by the modem package version.
 */
namespace Evvinia.Device.DeviceImplementers
{
    using System.Collections.Generic;
    using DeviceFactory.Interfaces;
    using Evvinia.Device.Device;

    public class D70EDevice : HoneywellDevice
    {
        public override string ToString()
        {
            return string.Format("D70EDevice");
        }

        /// <summary>
        /// Gets the screen's aspect ratio
        /// </summary>
        public override AspectRatio ScreenAspectRatio
        {
            get { return AspectRatio.Wide; }
        }

        public override IKeyboard Keyboard
        {
            get { return new NullKeyboard(); }
        }

        /// <summary>
        /// Yields MODEM first, then every HoneywellDevice entry in its own order.
        /// </summary>
        public override IEnumerable<KeyValuePair<string, string>> OtherVersions
        {
            get
            {
                yield return new KeyValuePair<string, string>("MODEM", GetPackageVersion(ModemPackageGuid));

                foreach (KeyValuePair<string, string> baseVersion in GetBaseEnumerator())
                    yield return baseVersion;
            }
        }

        /// <summary>
        /// Gives the iterator above access to the HoneywellDevice list without using base inside
        /// the iterator body.
        /// </summary>
        private IEnumerable<KeyValuePair<string, string>> GetBaseEnumerator()
        {
            return base.OtherVersions;
        }
    }
}
