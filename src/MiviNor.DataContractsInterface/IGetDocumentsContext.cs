/*
 * Request for documents: whether to use the staging area, who is asking, and per brand a list of
 * virtual path names or ids.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.ReportMcud;

namespace MiviNor.DataContractsInterface
{
    public interface IGetDocumentsContext
    {
        bool UseStagingArea { get; set; }
        DocumentRequester DocumentRequester { get; set; }
        Dictionary<Brand, IEnumerable<string>> BrandVirtualPathNameOrIds { get; set; }
    }
}
