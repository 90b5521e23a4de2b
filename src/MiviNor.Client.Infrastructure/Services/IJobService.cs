/*
 * Provides job information, either a single IJobInfo or an enumerable of them.
 */
using MiviNor.DataContractsInterface;
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Services
{
    public interface IJobService
    {
        IJobInfo GetJobInfoById();
        IEnumerable<IJobInfo> GetJobInfos();
    }
}
