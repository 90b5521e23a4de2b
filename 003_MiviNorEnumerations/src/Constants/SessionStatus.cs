namespace MiviNor.Enumerations.Constants
{
    /// <summary>
    /// Open is zero, so a new session with no status set reads as Open.
    /// </summary>
    public enum SessionStatus
    {
        Open            = 0,
        Closed          = 1,
    }
}
