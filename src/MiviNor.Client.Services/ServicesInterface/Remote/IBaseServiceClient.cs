/*
 * Declares client calls for starting a web session from a contract and creating a subscription
 * from a product pricing id. It also covers ending the session or signing out, and reading the
 * user, server status, subscription info, version and analytics settings. Every member except
 * OnLogMessage and ThrowErrorTest returns its result directly and also takes an optional callback
 * that defaults to null.
 */
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.Constants;
using System;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IBaseServiceClient : IServiceClient
    {
        MiviNor.DataContracts.BeginWebSessionResponse BeginWebSession(BeginWebSession beginWebSessionContract, OnResult<BeginWebSessionResponse> cb = null);
        IClientMcOrganizationProductInfo CreateSubscription(int productPricingId, OnResult<IClientMcOrganizationProductInfo> cb = null);
        bool EndSession(OnResult<bool> cb = null);
        IAnalyticsSettings GetAnalyticsSettings(string clientAppPrivateLabel, OnResult<IAnalyticsSettings> onResult = null);
        IMiviNorUser GetMiviNorUser(OnResult<IMiviNorUser> cb = null);
        ServerStatus GetServerStatus(OnResult<ServerStatus> cb = null);
        ZalveRoUserSubscriptionInfo GetUserSubscriptionInfo(OnResult<ZalveRoUserSubscriptionInfo> cb = null);
        IVersionInformation GetVersion(OnResult<IVersionInformation> cb = null);
        /// <summary>
        /// OnLogMessage is the only member with no callback; clientTraceIdOpt is nullable, so a
        /// caller without a trace id passes null.
        /// </summary>
        void OnLogMessage(int logId, LogMessageType type, int level, string context, string subContext, string userContext, string msg, string result, string className, string methodName, int? clientTraceIdOpt, Exception ex, bool alsoLogToServer);
        bool SignOutUserAndEndSession(OnResult<bool> cb = null);
        /// <summary>
        /// ThrowErrorTest returns void, so its IGenericResponse reaches the caller only through
        /// onResult.
        /// </summary>
        void ThrowErrorTest(Type exceptionType, bool layeredFlag, OnResult<IGenericResponse> onResult = null);
    }
}
