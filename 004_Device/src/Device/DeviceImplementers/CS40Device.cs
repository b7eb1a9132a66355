/*
 * Device model that keeps the base class's camera and version reporting but uses the layout-aware
 * keyboard, and puts a modem package version ahead of the base version entries.
 */
using System;
using Evvinia.DeviceFactory.Interfaces;
using System.Collections.Generic;

namespace Evvinia.Device.DeviceImplementers
{
    public class CS40Device : IntermecDevice
    {
        public override String ToString()
        {
            return String.Format("CS40Device");
        }

        public override IKeyboard Keyboard
        {
            get { return new Device.IntermecCS40CN50Keyboard(); }
        }

        /// <summary>
        /// Wraps base.OtherVersions in an ordinary method, so the iterator below reaches the base
        /// implementation without using the base keyword inside the iterator block.
        /// </summary>
        private IEnumerable<KeyValuePair<String, String>> GetBaseEnumerator()
        {
            return base.OtherVersions;
        }
        public override IEnumerable<KeyValuePair<String, String>> OtherVersions
        {
            get
            {
                yield return new KeyValuePair<String, String>("MODEM", GetPackageVersion(ModemPackageGuid));
                foreach (var baseVersion in GetBaseEnumerator())
                    yield return baseVersion;
            }
        }
    }
}
