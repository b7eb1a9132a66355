namespace Evvinia.CEApp
{
    /// <summary>
    /// The theme the application runs with: the standard colours of DesignTimeThemeColourData.
    /// </summary>
    public class ThemeColourData : DesignTimeThemeColourData
    {
    }
}
