/*
 * Names how a user was authenticated; None is another name for NotAuthenticated (0).
 */
namespace MiviNor.Enumerations.Constants
{
    public enum UserAuthenticationLevel
    {
        NotAuthenticated    = 0,
        KeptMeSignedIn      = 1,
        PasswordWasEntered  = 2,
        TempPasswordWasEntered  = 3,
        Impersonated        = 4,
        Basic = 5,
        None = NotAuthenticated,
    }
}
