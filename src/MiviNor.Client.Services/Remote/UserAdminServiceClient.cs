/*
 * Client for the /UserAdmin.svc endpoint: each method turns its arguments into either a query
 * string built by QueryStringBuilder or a posted contract, then hands the call to WebAccessor with
 * ServiceName and the optional OnResult callback. All calls but ImpersonateUser pass the 16000
 * timeout constant, and ImpersonateUser is also the only method that reads the injected
 * application settings.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.DrateDex;
using MiviNor.DataContracts;
using MiviNor.DataContracts.NcMachine;
using MiviNor.DataContracts.UserAdmin;
using MiviNor.DataContractsInterface;
using System.Collections.Generic;

namespace MiviNor.Client.Services.Remote
{
    public class UserAdminServiceClient : ServiceClient, IUserAdminServiceClient
    {
        /// <summary>
        /// Passed as the timeout argument to every WebAccessor call in this class except the one in
        /// ImpersonateUser.
        /// </summary>
        private const int _initializationWebServiceApiTimeout = 16000;

        /// <summary>
        /// Read only by ImpersonateUser, to fill in a query context the caller left null.
        /// </summary>
        private readonly IApplicationSettings _appSettings;

        public UserAdminServiceClient(IApplicationSettings settings, IMiviNorClient miviNorClient) : base(miviNorClient, "/UserAdmin.svc")
        {
            _appSettings = settings;
        }

        public IEnumerable<UserFound> GetSearchUsers(SearchUser searchUser, OnResult<IEnumerable<UserFound>> cb = null)
        {
            // The search contract goes as the posted body and the query string argument is null,
            // so no query context is sent with it.
            return WebAccessor.Post<SearchUser, IEnumerable<UserFound>>(ServiceName, "SearchUsers", null, searchUser, cb, _initializationWebServiceApiTimeout);
        }

        public UserAdminDataOverviewInfo GetUserAdminDataOverviewInfo(long userId, OnResult<UserAdminDataOverviewInfo> cb = null)
        {
            // The userId argument is put into the query string, so the request selects that user.
            var queryStringBuilder = new QueryStringBuilder((IQueryContextFields)null).AddUserId(userId);
            return WebAccessor.Get<UserAdminDataOverviewInfo>(ServiceName, "GetUserAdminDataOverviewInfo", queryStringBuilder.ToString(), cb, null, _initializationWebServiceApiTimeout);
        }

        public IVersionInformation GetVersion(OnResult<IVersionInformation> cb = null)
        {
            return WebAccessor.Get<IVersionInformation>(ServiceName, "Version", null, cb, null, _initializationWebServiceApiTimeout);
        }

        public IEnumerable<JobInfo> ListUserJobInfos(long userId, OnResult<IList<JobInfo>> cb = null)
        {
            // The null is cast so that the QueryStringBuilder overload taking IQueryContextFields
            // is chosen; no query context is supplied, only the user id.
            var queryStringBuilder = new QueryStringBuilder((IQueryContextFields)null).AddUserId(userId);
            // The callback is typed on IList<JobInfo> while the method returns
            // IEnumerable<JobInfo>; keep both in step if the element type changes.
            return WebAccessor.GetEnumerable<JobInfo>(ServiceName, "ListUserJobInfos", queryStringBuilder.ToString(), cb, _initializationWebServiceApiTimeout);
        }

        public IEnumerable<UserNcMachine> ListUserNcMachines(string brandList, string useStagingArea, string units, long userId, OnResult<IList<UserNcMachine>> cb = null)
        {
            // QueryContext receives brandList, null, units, useStagingArea in that order, which
            // differs from this method's parameter order; keep that mapping when changing either
            // signature.
            var queryStringBuilder = new QueryStringBuilder(new QueryContext(brandList, null, units, useStagingArea)).AddUserId(userId);
            return WebAccessor.GetEnumerable<UserNcMachine>(ServiceName, "ListUserNcMachines", queryStringBuilder.ToString(), cb, _initializationWebServiceApiTimeout);
        }

        public IEnumerable<UserNcMachineData> ListUserNcMachineData(string brandList, string useStagingArea, string units, long userId, long ncPropGroupInstIdOpt, int ncPropGroupIdOpt, OnResult<IList<UserNcMachineData>> cb = null)
        {
            // Same context and user id as ListUserNcMachines, with the two optional property-group
            // ids appended after the user id.
            var queryStringBuilder = new QueryStringBuilder(new QueryContext(brandList, null, units, useStagingArea)).AddUserId(userId)
                .AddNcPropGroupInstIdOpt(ncPropGroupInstIdOpt).AddNcPropGroupIdOpt(ncPropGroupIdOpt);
            return WebAccessor.GetEnumerable<UserNcMachineData>(ServiceName, "ListUserNcMachineData", queryStringBuilder.ToString(), cb, _initializationWebServiceApiTimeout);
        }

        public ImpersonatedUser ImpersonateUser(ImpersonateUser impersonateUserContract, OnResult<ImpersonatedUser> cb = null)
        {
            // A missing QueryContext is filled from the settings' current context by writing into
            // the caller's contract object, so the caller sees the field set after the call; a
            // context already set is sent unchanged.
            if (impersonateUserContract.QueryContext == null)
                impersonateUserContract.QueryContext = new QueryContextFields(_appSettings.CurrentQueryContext);

            // No timeout argument is given here, unlike the other calls in this class.
            return WebAccessor.Post<ImpersonateUser, ImpersonatedUser>(ServiceName, "ImpersonateUser", null, impersonateUserContract, cb);

        }
    }
}
