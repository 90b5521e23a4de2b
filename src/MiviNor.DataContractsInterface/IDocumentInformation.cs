/*
 * Metadata of one stored document: publisher and file database type, id, virtual path, Md5 string,
 * size, and UTC creation and modification stamps with who made each.
 */
using System;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface
{
    public interface IDocumentInformation
    {
        PublisherId PublisherId { get; }
        FileDatabaseType FileDatabaseType { get; }
        int DocumentId { get; }
        string VirtualPath { get; }
        string Md5 { get; }
        long Size { get; }
        DateTime CreatedUtc { get; }
        string CreatedBy { get; }
        DateTime ModifiedUtc { get; }
        string ModifiedBy { get; }
    }
}
