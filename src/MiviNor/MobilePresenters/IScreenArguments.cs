namespace MiviNor.MobilePresenters
{
    /// <summary>
    /// Describes the screen about to be shown; ScreenSwitchManager decides on its type.
    /// </summary>
    public interface IScreenArguments
    {
    }
}
