/*
 * Names session states; Active is another name for Open (0), and value 2 has no name.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum SessionStatus
    {
        Open            = 0,
        Closed          = 1,
        Active = Open,
        LoggedOff = 3,
        UserBanned = 4,
        Logged_Out = 5,
        Expired = 6,
        SignedIn = 7,
        Unknown = 8,
    }
}
