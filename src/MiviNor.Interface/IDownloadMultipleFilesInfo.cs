/*
 * Read-only list of object ids for a download that covers several objects at once.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;

namespace MiviNor.Interface
{
    public interface IDownloadMultipleFilesInfo
    {
        IList<long> ObjectIds { get; }
    }
}
