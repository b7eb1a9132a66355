namespace Evvinia.CEApp.Processes {
    
    /// <summary>
    /// Process provides information on various options that it supports - and the screen should implement these.
    /// </summary>
    public interface ISignatureCaptureConfiguration
    {
        bool AllowEnterName { get; }
        bool AllowSkip { get; }
        bool AllowDisputed { get; }
        bool AllowConfirmed { get; }
        bool PresentUpSideDown { get; }
    }
}
