namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Form supports entry of name.
    /// </summary>
    public interface INameEntryForm {
        string NameScreenTitle { get; set; }
        SigNameEntry MandatoryName { get; set; }
        string MandatoryNameError { get; set; }
        ISigneeData SigneeData { get; }
        string EnteredName { get; set; }
        bool NameEntrySkipped { get; set; }
    }

    /// <summary>
    /// Name entry options for a signature.
    /// </summary>
    public enum SigNameEntry
    {
        Y = 0,
        O = 1,
        S = 2,

        MandatoryName = Y,
        Mandatory = Y,
        True = Y,
        OptionalName = O,
        Optional = O,
        StaffId = S,
        Prompt = O
    }

}
