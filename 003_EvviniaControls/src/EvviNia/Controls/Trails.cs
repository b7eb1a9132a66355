using System.Drawing;

namespace Evvinia.ControlInterfaces
{
    /// <summary>
    /// One step of a breadcrumb trail.
    /// </summary>
    public interface ITrail
    {
        string Display { get; }
    }

    /// <summary>
    /// A trail step drawn on a box of its own colour.
    /// </summary>
    public interface IBoxedTrail : ITrail
    {
        Color BackColour { get; }
    }

    /// <summary>
    /// A trail step drawn in its own text colour.
    /// </summary>
    public interface IColourTrail : ITrail
    {
        Color ForeColour { get; }
    }

    /// <summary>
    /// A trail step that is just its text.
    /// </summary>
    public class SimpleTrail : ITrail
    {
        public SimpleTrail(string display)
        {
            Display = display;
        }

        public string Display { get; private set; }
    }
}
