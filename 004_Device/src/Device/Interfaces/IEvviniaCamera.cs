/*
 * Disposable camera of a device: a view finder control, switches for enabling it and its lamp, and
 * photo capture at a given size. It also reports its orientation, resolution, pixel format and
 * first view.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Evvinia.DeviceFactory.Interfaces
{
    public interface IEvviniaCamera : IDisposable
    {
        Control ViewFinderControl { get; }

        bool Enabled { get; set; }

        void PreInitialise();

        Photo TakePhoto(int width, int height);

        DeviceImager CameraType { get; set; }

        bool Illuminate { get; set; }

        bool HasLampHardware { get; }

        CameraOrientation CameraOrientation { get; }

        int CameraXResolution { get; }

        int CameraYResolution { get; }

        PixelFormat ImagePixelFormat { get; }

        ViewFinderMode ShowCameraType { get; }
    }
}
