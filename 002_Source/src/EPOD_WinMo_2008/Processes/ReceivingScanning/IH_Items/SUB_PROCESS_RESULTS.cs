namespace Evvinia.CEApp.Processes.Scanning.ItemStates
{
    /// <summary>
    /// Branch ids of the item scanning signature capture (ItemScanningSignatureProcess): what is still to be
    /// captured, or how the capture ends.
    /// </summary>
    public enum SUB_PROCESS_RESULTS
    {
        SIGNATURE_REQUIRED = 0,
        CHOICE_REQUIRED = 0,
        NAME_REQUIRED = 1,
        COMPLETE = 2,
        END_CAPTURE = 3,
        DATA_CAPTURED = 4
    }
}
