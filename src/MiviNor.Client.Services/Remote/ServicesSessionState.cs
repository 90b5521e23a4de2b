/*
 * Holds one client session's state: start and end times, token and trace id, plus the user and
 * server status fetched lazily through the cloud client's base service and cached.
 */
using System;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.Services.Remote
{
    public class ServicesSessionState : IServicesSessionState
    {
        private ServerStatus _webServicesStatus;
        private IMiviNorUser _miviNorUser;

        public bool IsInProgress
        {
            // A start with no end, or with an end earlier than the start, counts as running, so a
            // session started again after ending counts; EndSession clears the start, which makes
            // this false.
            get { return SessionStartedAt.HasValue && (!SessionEndedAt.HasValue || SessionEndedAt.Value < SessionStartedAt.Value); }
        }

        public DateTime? SessionStartedAt { get; set; }
        public DateTime? SessionEndedAt { get; set; }

        public string SessionToken { get; set; }

        public int ClientTraceId { get; set; }

        public IMiviNorUser MiviNorUser
        {
            // Fetched once on first read and cached; EndSession clears the cache, so the next read
            // fetches again.
            get { return _miviNorUser ?? (_miviNorUser = ((IBaseServiceClient)CloudClient.BaseServiceClient).GetMiviNorUser(null)); }
        }

        public IMiviNorClient CloudClient { get; private set; }

        public ServerStatus WebServicesStatus
        {
            // Cached the same way as MiviNorUser, but EndSession does not clear it.
            get { return _webServicesStatus ?? (_webServicesStatus = ((IBaseServiceClient)CloudClient.BaseServiceClient).GetServerStatus(null)); }
        }

        public IServicesSessionState ImpersonatedFrom { get; set; }

        public ServicesSessionState(IMiviNorClient miviNorClient)
        {
            CloudClient = miviNorClient;
            ClientTraceId = 1;
        }

        public void EndSession()
        {
            SessionEndedAt = DateTime.UtcNow;
            SessionStartedAt = null;
            _miviNorUser = null;
            SessionToken = null;
        }
    }
}
