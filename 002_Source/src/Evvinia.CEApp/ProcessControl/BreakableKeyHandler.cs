namespace Evvinia.Controls.Keyboard
{
    /// <summary>
    /// A key handler table (key to handler) for a form's extra keys.
    /// </summary>
    public class BreakableKeyHandler : EvviNiaKeyHandler
    {
    }
}
