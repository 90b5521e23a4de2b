/*
 * Client-side proxy for the remote NC machine service, whose relative path "/NcMachine.svc" is
 * handed to the base ServiceClient. Most methods build a query string from the settings' current
 * query context, append their own parameters, and call a named operation through WebAccessor with
 * GET. They then return the result as deserialized by WebAccessor. Upsert, add and update send a
 * context object as a POST body instead. Two read operations share one lock object, and image
 * upload goes through the client's file service rather than this service.
 */
using System;
using System.IO;
using System.Collections.Generic;
using MiviNor.Common.DrateDex;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.DataContracts.NcMachine;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Doc;
using MiviNor.Common.Core;

namespace MiviNor.Client.Services.Remote
{
    public class NcMachineServiceClient : ServiceClient, INcMachineServiceClient
    {
        /// <summary>
        /// The endpoint path is fixed here, and every call below passes the inherited ServiceName
        /// together with an operation name string.
        /// </summary>
        public NcMachineServiceClient(IMiviNorClient miviNorClient) : base(miviNorClient, "/NcMachine.svc") { }

        /// <summary>
        /// Only the current query context is sent; the new machine's id comes back as the long
        /// result.
        /// </summary>
        public long CreateUserNcMachineForCurrentUser(IApplicationSettings applicationSettings)
        {
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext);

            return WebAccessor.Get<long>(ServiceName, "CreateUserNcMachineForCurrentUser", queryStringBuilder.ToString());
        }

        /// <summary>
        /// The context travels as the POST body with a null query string, and the optional callback
        /// is passed straight to WebAccessor.
        /// </summary>
        public long UpsertMachine(IApplicationSettings applicationSettings, NcMachineContext context, OnResult<long> cb = null)
        {
            return WebAccessor.Post<NcMachineContext, long>(ServiceName, "UpsertMachine", null, context, cb);
        }

        public long AddUserNcMachinePropertyGroupInstance(NcMachineDataUpdateContext ncMachineDataUpdateContext, OnResult<long> cb = null)
        {
            return WebAccessor.Post<NcMachineDataUpdateContext, long>(ServiceName, "AddUserNcMachinePropertyGroupInstance", null, ncMachineDataUpdateContext, cb);
        }

        /// <summary>
        /// Same POST shape as the add call, but the server answers with a generic response rather
        /// than an id.
        /// </summary>
        public IGenericResponse UpdateUserNcMachinePropertyGroupInstance(NcMachineDataUpdateContext ncMachineDataUpdateContext, OnResult<IGenericResponse> cb = null)
        {
            return WebAccessor.Post<NcMachineDataUpdateContext, IGenericResponse>(ServiceName, "UpdateUserNcMachinePropertyGroupInstance", null, ncMachineDataUpdateContext, cb);
        }

        /// <summary>
        /// Unlocked variant: the optional ids default to 0 and go to the "Opt" builder methods
        /// unchanged. The remote operation name carries no trailing underscore.
        /// </summary>
        public IUserNcMachineData GetUserNcMachineData_(IApplicationSettings applicationSettings, long userNcMachineId, long ncPropGroupInstIdOpt = 0, int ncPropGroupIdOpt = 0)
        {
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddUserNcMachineId(userNcMachineId).AddNcPropGroupInstIdOpt(ncPropGroupInstIdOpt).AddNcPropGroupIdOpt(ncPropGroupIdOpt);

            return WebAccessor.Get<IUserNcMachineData>(ServiceName, "GetUserNcMachineData", queryStringBuilder.ToString());
        }

        /// <summary>
        /// Shared by GetUserNcMachineData and GetUserNcMachineImageId. At most one of those two
        /// calls runs at a time on a given instance, while the underscore variants bypass it.
        /// </summary>
        private object _getUserNcMachineDataLock = new Object();
        public IUserNcMachineData GetUserNcMachineData(IApplicationSettings applicationSettings, long userNcMachineId, long ncPropGroupInstIdOpt = 0, int ncPropGroupIdOpt = 0)
        {
            // The lock is held for the whole remote round trip, so a second caller waits for the
            // first response before its own request is built.
            lock (_getUserNcMachineDataLock)
            {
                return GetUserNcMachineData_(applicationSettings, userNcMachineId, ncPropGroupInstIdOpt, ncPropGroupIdOpt);
            }
        }

        public IList<IUserNcMachineData> ListUserNcMachineDataForCurrentUser(IApplicationSettings applicationSettings, long ncPropGroupInstIdOpt = 0, int ncPropGroupIdOpt = 0)
        {
            // Same optional parameters as the per-machine read, but with no machine id, so the
            // list covers the current user's machines.
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddNcPropGroupInstIdOpt(ncPropGroupInstIdOpt).AddNcPropGroupIdOpt(ncPropGroupIdOpt);

            return WebAccessor.GetEnumerable<IUserNcMachineData>(ServiceName, "ListUserNcMachineDataForCurrentUser", queryStringBuilder.ToString());
        }

        public IList<IUserNcMachine> ListUserNcMachinesForCurrentUser(IApplicationSettings applicationSettings)
        {
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext);

            return WebAccessor.GetEnumerable<IUserNcMachine>(ServiceName, "ListUserNcMachinesForCurrentUser", queryStringBuilder.ToString());
        }
        /// <summary>
        /// This update is sent as a GET, carrying the machine id and the new image id in the query
        /// string.
        /// </summary>
        public IGenericResponse UpdateUserNcMachineImageId(IApplicationSettings applicationSettings, long userNcMachineId, int imageId)
        {
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddUserNcMachineId(userNcMachineId).AddImageId(imageId);

            return WebAccessor.Get<IGenericResponse>(ServiceName, "UpdateUserNcMachineImageId", queryStringBuilder.ToString());
        }

        public int GetUserNcMachineImageId_(IApplicationSettings applicationSettings, long userNcMachineId)
        {
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddUserNcMachineId(userNcMachineId);

            return WebAccessor.Get<int>(ServiceName, "GetUserNcMachineImageId", queryStringBuilder.ToString());
        }

        public int GetUserNcMachineImageId(IApplicationSettings applicationSettings, long userNcMachineId)
        {
            // Uses the data lock rather than a separate one, so image id reads and machine data
            // reads are serialized against each other.
            lock (_getUserNcMachineDataLock)
            {
                return GetUserNcMachineImageId_(applicationSettings, userNcMachineId);
            }
        }

        public long CloneUserNcMachineInst(IApplicationSettings applicationSettings, long userNcMachineIdToClone, long userIdToReceiveTheClone)
        {
            // The id of the user who receives the clone goes into the query through
            // AddUserNcMachineIdToReceiveTheClone; the new clone's id is returned as a long.
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddUserNcMachineIdToClone(userNcMachineIdToClone).AddUserNcMachineIdToReceiveTheClone(userIdToReceiveTheClone);

            return WebAccessor.Get<long>(ServiceName, "CloneUserNcMachineInst", queryStringBuilder.ToString());
        }

        public IList<ISendUserNcMachineResult> SendUserNcMachine(IApplicationSettings applicationSettings, long userNcMachineIdToSend, IList<string> emailAddressesList, string userMessage, OnResult<List<ISendUserNcMachineResult>> onResult)
        {
            // The address list is flattened by ToCsvOpt into a single CSV parameter, and the
            // free-text message is added alongside it. The callback is typed for a List, while the
            // method returns an IList.
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddUserNcMachineIdToSend(userNcMachineIdToSend).AddEmailAddressesCsv(emailAddressesList.ToCsvOpt()).AddUserMessage(userMessage);

            return WebAccessor.Get<List<ISendUserNcMachineResult>>(ServiceName, "SendUserNcMachine", queryStringBuilder.ToString(), onResult);
        }

        public IGenericResponse LinkUserNcMachineToJobForCurrentUser(IApplicationSettings applicationSettings, long userNcMachineId, long jobId)
        {
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddUserNcMachineId(userNcMachineId).AddJobId(jobId);

            return WebAccessor.Get<IGenericResponse>(ServiceName, "LinkUserNcMachineToJobForCurrentUser", queryStringBuilder.ToString());
        }

        /// <summary>
        /// Unlinking needs only the job id, not the machine id used when linking.
        /// </summary>
        public IGenericResponse UnLinkUserNcMachineFromJobForCurrentUser(IApplicationSettings applicationSettings, long jobId)
        {
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddJobId(jobId);

            return WebAccessor.Get<IGenericResponse>(ServiceName, "UnLinkUserNcMachineFromJobForCurrentUser", queryStringBuilder.ToString());
        }

        public IList<long> ListJobIdsLinkToUserNcMachineId(IApplicationSettings applicationSettings, long userNcMachineId)
        {
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddUserNcMachineId(userNcMachineId);

            return WebAccessor.GetEnumerable<long>(ServiceName, "ListJobIdsLinkToUserNcMachineId", queryStringBuilder.ToString());
        }

        public IGenericResponse LinkToolAssembliesToNcMachParameters(IApplicationSettings applicationSettings, IList<long> toolAssemblyIdsInOrder, long jobId, long userNcMachineId, long ncPropGroupInstId, decimal machineEfficiency)
        {
            // The tool assembly ids are added in the order given, followed by the job, machine,
            // property group instance and decimal machine efficiency.
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddToolAssemblyIdsInOrder(toolAssemblyIdsInOrder).AddJobId(jobId).AddUserNcMachineId(userNcMachineId).AddNcPropGroupInstId(ncPropGroupInstId).AddMachineEfficiency(machineEfficiency);

            return WebAccessor.Get<IGenericResponse>(ServiceName, "LinkToolAssembliesToNcMachParameters", queryStringBuilder.ToString());
        }

        public IFeedAndSpeedCalculationUserNcMachineInfo GetSavedUserNcMachineInfoGivenToolAssembly(IApplicationSettings applicationSettings, long toolAssemblyId)
        {
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddToolAssemblyId(toolAssemblyId);

            // The lookup goes by tool assembly alone, returning the machine info previously saved
            // through the link call above.
            return WebAccessor.Get<IFeedAndSpeedCalculationUserNcMachineInfo>(ServiceName, "GetSavedUserNcMachineInfoGivenToolAssembly", queryStringBuilder.ToString());
        }

        public IGenericResponse UnLinkToolAssembliesFromNcMachParameters(IApplicationSettings applicationSettings, IList<long> toolAssemblyIdsInOrder)
        {
            // Takes only the ordered tool assembly id list, with no job or machine id.
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddToolAssemblyIdsInOrder(toolAssemblyIdsInOrder);

            return WebAccessor.Get<IGenericResponse>(ServiceName, "UnLinkToolAssembliesFromNcMachParameters", queryStringBuilder.ToString());
        }

        public long FindUserNcMachineIdLinkToJobId(IApplicationSettings applicationSettings, long jobId)
        {
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddJobId(jobId);

            // The machine linked to the job comes back as a plain long id.
            return WebAccessor.Get<long>(ServiceName, "FindUserNcMachineIdLinkToJobId", queryStringBuilder.ToString());
        }
        public IGenericResponse DeleteUserNcMachinePropGroupInst(IApplicationSettings applicationSettings, long userNcMachineId, long ncMachPropGroupInstId)
        {
            // The property group instance id is required here, yet it is added through the same
            // optional builder method that the reads use.
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddUserNcMachineId(userNcMachineId).AddNcPropGroupInstIdOpt(ncMachPropGroupInstId);

            return WebAccessor.Get<IGenericResponse>(ServiceName, "DeleteUserNcMachinePropGroupInst", queryStringBuilder.ToString());
        }

        public ICollaborationServiceResult DeleteUserNcMachineForCurrentUser(IApplicationSettings applicationSettings, long userNcMachineId)
        {
            QueryStringBuilder queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddUserNcMachineId(userNcMachineId);

            // Unlike the other deletes, the result comes back as a collaboration service result
            // rather than a generic response.
            return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "DeleteUserNcMachineForCurrentUser", queryStringBuilder.ToString());
        }

        public int UploadMachineImage(string localAbsolutePathName, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            try
            {
                // The remote name inserts an 18-digit local timestamp (year through
                // ten-thousandths of a second) before the extension. For example, "mill.png"
                // becomes "mill_" plus those 18 digits plus ".png". Repeated uploads of one file
                // therefore get distinct names unless they fall within the same ten-thousandth of
                // a second.
                var remoteFileName = Path.GetFileNameWithoutExtension(localAbsolutePathName) + "_" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + Path.GetExtension(localAbsolutePathName);

                // Uploaded as a private non-mobile image with private storage and owner access.
                // The returned int is the new document's id, not a success flag.
                return _miviNorClient.FileServiceClient.UploadDoc(localAbsolutePathName, PublisherId.Us, remoteFileName, UploadMode.PrivateNonMobileImage, StorageMode.Private, Access.Owner).DocumentId;
            }
            catch (Exception e) { throw MiviNorClient.WrapException(e); }
        }
    }
}
