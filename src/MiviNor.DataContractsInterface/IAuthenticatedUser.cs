/*
 * Outcome of authenticating a user: the operation result, new user and session tokens, the user's
 * info, partner name, authentication level, privileges, subscription state, session brands and a
 * GDPR consent flag.
 */
using System.Collections.Generic;

using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContractsInterface
{
    public interface IAuthenticatedUser
    {
        UserOperationResult UserOperationResult { get; }
        string NewUserToken { get; }
        string NewSessionToken { get; }
        IUserInfo UserInformation { get; }
        string PartnerName { get; }
        UserAuthenticationLevel UserAuthenticationLevel { get; }
        /// <summary>
        /// Exposed as IEnumerable, so a caller that enumerates more than once may re-run a lazy
        /// sequence.
        /// </summary>
        IEnumerable<IUserPrivilege> Privileges { get; }
        string OtherUserEmailAddress { get; }
        /// <summary>
        /// Read alongside EnableSubscriptionsForSession and AvailableSubscriptionProductInfos,
        /// which together carry the subscription state.
        /// </summary>
        bool SessionIsDegraded_NoValidSubscription { get; }
        bool EnableSubscriptionsForSession { get; }
        IList<ZalveRoProductDetailInfo> AvailableSubscriptionProductInfos { get; }
        List<Brand> SessionBrands { get; }
        bool IsGdprConsentRequired { get; }
    }
}
