namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Process sets up the screen with certain display options only known by the process.
    /// </summary>
    public interface ISignatureCaptureFormSetup {
        string SignatureScreenTitle { get; set; }
        string SignatureInstruction { get; set; }
        string PostSignatureInstruction { get; set; }
        bool MandatorySignature { get; set; }
        string MandatorySignatureError { get; set; }
        string DisputeInstruction { get; set; }
    }
}
