/*
 * The files of one object, identified by ObjectId, under a product group.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Pub;


namespace MiviNor.DataContractsInterface
{
    public interface IObjectFilesInfo
    {
        long ObjectId { get; set; }
        ProductGroup ProductGroup { get; set; }
        List<IObjectFileInformation> FilesInformation { get; set; }
    }
}
