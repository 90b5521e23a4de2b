/*
 * Read-only creation and modification stamps, each a time plus who made it.
 */
using System;

namespace MiviNor.DataContractsInterface
{
    public interface IActivityInfo
    {
        DateTime DateCreated { get; }
        DateTime DateModified { get; }

        string CreatedBy { get; }
        string ModifiedBy { get; }
    }
}
