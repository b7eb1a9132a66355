
namespace Evvinia.CEApp.Forms.Questionnaire
{
    /// <summary>
    /// Identify the item is part of a group of related items.
    /// This is primarily used to distinguish photo items that
    /// are attached to an ImageGroup from those that are free 
    /// standing images.
    /// </summary>
    public interface IRecordedGroup
    {
        string Group { get;}
    }
}
