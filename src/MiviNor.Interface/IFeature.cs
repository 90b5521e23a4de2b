/*
 * A job feature that exposes its info, owning job, assembly collection and a settable index.
 * LinkToolAssemblies takes tool assembly ids, and optionally operation ids (null by default), and
 * returns a bool.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.PurchasingAccount;

namespace MiviNor.Interface
{
    public interface IFeature
    {
        IJobFeatureInfoExt Info { get; }
        IJob Job { get; }
        IAssemblyCollection AssemblyCollection { get; }
        int Index { get; set; }

        bool LinkToolAssemblies(IList<long> toolAssemblyIdCollection, IList<long> operationIds = null);
    }
}
