/*
 * Server reply when a web session starts: session token, machine authentication level, a new
 * machine token, user info keyed by token string, and a subscriptions flag.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContractsInterface
{
    public interface IBeginWebSessionResponse
    {
        string SessionToken { get; }
        MachineAuthenticationLevel MachineAuthenticationLevel { get; }
        string NewMachineToken { get; }
        Dictionary<string, IUserInfo> UserInformationByTokenOpt { get; }
        bool EnableSubscriptions { get; }
    }
}
