namespace Evvinia.Bluetooth.Printing.Labels
{
    /// <summary>
    /// The data of a label to print: serialised to XML and laid out by the label's stylesheet.
    /// </summary>
    public interface ILabel
    {
    }
}
