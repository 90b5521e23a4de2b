/*
 * Declares the client session lifecycle. A session can be begun from parameters or a contract,
 * begun or reverted as an impersonated session, ended or signed out, and given a new token. The
 * interface exposes the session token, start and end times, progress state, the user, version
 * info, a settable client trace id and the owning CloudClient. ImpersonatedFrom holds the session
 * state that an impersonated session came from.
 */
using MiviNor.DataContracts;
using MiviNor.DataContracts.UserAdmin;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.User;
using System;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IServicesSession
    {
        /// <summary>
        /// One impersonation overload takes an email address, the requester's password and the
        /// client's brands and returns IImpersonatedUser. The other takes a contract and returns
        /// the concrete ImpersonatedUser.
        /// </summary>
        IImpersonatedUser BeginImpersonatedSession(string emailAddress, string requesterPassword, List<Brand> clientAvailableBrands);
        ImpersonatedUser BeginImpersonatedSession(ImpersonateUser impersonateUserContract);
        /// <summary>
        /// Defaults are the Renvator private label, the Manufacturing application type, English and
        /// no rule database override; the callback is the non-generic OnResult.
        /// </summary>
        BeginWebSessionResponse BeginWebSession(string machineTokenOpt = null, List<string> userTokensOpt = null, DatabaseSourceOverride ruleDatabaseSourceOverride = DatabaseSourceOverride.None, ClientAppPrivateLabel privateLabel = ClientAppPrivateLabel.Renvator, ApplicationType applicationType = ApplicationType.Manufacturing, LanguageId defaultLanguage = LanguageId.English, OnResult cb = null);
        BeginWebSessionResponse BeginWebSession(BeginWebSession beginWebSessionContract, OnResult cb = null);
        int ClientTraceId { get; set; }
        IMiviNorClient CloudClient { get; }
        /// <summary>
        /// EndSession and SignOutUserAndEndSession return void here, so their bool reaches the
        /// caller only through the callback.
        /// </summary>
        void EndSession(OnResult<bool> cb = null);
        IServicesSessionState ImpersonatedFrom { get; }
        bool IsInProgress { get; }
        IMiviNorUser MiviNorUser { get; }
        /// <summary>
        /// serverSideSessionAlreadyEnded defaults to false.
        /// </summary>
        void RevertImpersonatedSession(bool serverSideSessionAlreadyEnded = false);
        DateTime? SessionEndedAt { get; }
        DateTime? SessionStartedAt { get; }
        string SessionToken { get; }
        void SignOutUserAndEndSession(OnResult<bool> cb = null);
        /// <summary>
        /// Takes the new token string in place of the current SessionToken.
        /// </summary>
        void UpdateSessionState(string newSessionToken);
        IVersionInformation VersionInformation { get; }
    }
}
