/*
 * Names the fields of a user profile, numbered 0 to 12 without gaps, with FirstName as the default
 * 0.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum UserProfileField
    {
        FirstName       = 0,
        LastName        = 1,
        EmailAddress    = 2,
        JobTitle        = 3,
        CompanyName     = 4,
        Industry        = 5,
        StreetAddress   = 6,
        City            = 7,
        State           = 8,
        Zip             = 9,
        Country         = 10,
        PhoneNumber     = 11,
        FaxNumber       = 12,
    }
}
