/*
 * Request to start a web session: user tokens, a machine token and machine attributes, a rule
 * database source override, a private label code and enum value, and a default language. It also
 * carries a nullable test override for enabling subscriptions.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts
{
    public interface IBeginWebSession
    {
        List<string> UserTokensOpt { get; }
        string MachineTokenOpt { get; }
        Dictionary<string, string> MachineAttributes { get; }
        DatabaseSourceOverride RuleDatabaseSourceOverride { get; set; }
        string ClientPrivateLabelCode { get; set; }
        ClientAppPrivateLabel ClientPrivateLabel { get; }
        LanguageId DefaultLanguage { get; set; }
        bool? EnableSubscriptionsForTestOverride { get; set; }

    }
}
