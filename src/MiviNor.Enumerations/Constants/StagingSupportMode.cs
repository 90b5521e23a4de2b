/*
 * Names staging support modes; DefaultForWebServerMode is 0 and so the default, while None is 1.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum StagingSupportMode
    {
        DefaultForWebServerMode           = 0,
        None                              = 1,
        Supported                         = 2,
        Supported_UseStagingForBoth       = 3,
        NotSupported_UseStagingForNonStaging = 4,
    }
}
