/*
 * Names the registration dialog's two modes; CreateAccount is implicitly 0 and so the default.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum RegistrationDialogMode
    {
        CreateAccount,
        VerifyDetails,
    }
}
