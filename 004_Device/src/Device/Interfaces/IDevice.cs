/*
 * The device as the app sees it: screen shape, keyboard, camera, feedback and battery, along with
 * identity and version strings.
 */
using System;
using System.Collections.Generic;

namespace Evvinia.DeviceFactory.Interfaces
{
    public interface IDevice
    {
        AspectRatio ScreenAspectRatio { get; }

        IKeyboard Keyboard { get; }

        string ESN { get; }

        string FirmwareVersion { get; }

        IEnumerable<KeyValuePair<String, String>> OtherVersions { get; }

        IEvviniaCamera Camera { get; }

        IFeedback Feedback { get; }

        string IMEI { get; }

        string IMSI { get; }

        IBattery Battery { get; }
    }
}
