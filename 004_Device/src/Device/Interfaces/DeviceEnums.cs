namespace Evvinia.DeviceFactory.Interfaces
{
    // Several releases of the layouts name the same screen shape differently.
    public enum AspectRatio
    {
        Standard,
        Normal = Standard,
        Portrait = Standard,
        Ratio_3_4 = Standard,
        Wide,
        _4By3 = Wide,
        Square
    }

    public enum PreferredKeyboardMode
    {
        AppDefault,
        Alpha,
        Numeric,
        Symbol,
        OneHanded,
        SCANNINGENABLED
    }

    public enum CameraOrientation
    {
        Portrait,
        Landscape
    }

    public enum DeviceImager
    {
        UseBest,
        Camera,
        BarcodeImager,
        Both,
        HardwareButtons
    }

    // What the camera shows first: its live preview (Camera) or the system capture dialog (SingleCapture).
    public enum ViewFinderMode
    {
        None,
        Camera,
        ShowCameraPreview = Camera,
        Browse,
        Both,
        SingleCapture,
        ShowCameraDialog = SingleCapture
    }
}
