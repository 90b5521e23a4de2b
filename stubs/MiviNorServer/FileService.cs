// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// File.svc — the documents catalogue.xml lists for its items ("documents": "file:description", comma-separated), and the
// files users upload (pictures), kept in ServerState. The stand-in holds no contents of the catalogue's documents: a
// document's bytes are a plain text it writes from the item's catalogue entry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using MiviNor.DataContracts;

namespace MiviNorServer
{
    public static class FileService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            // The documents asked for, by brand and path: one is sent as it is, more as one zip.
            router.Add("File", "GetDocuments", call =>
            {
                state.RequireSession(call);
                var asked = call.Read<GetDocumentsContext>().BrandVirtualPathNameOrIds ?? new Dictionary<MiviNor.Enumerations.Enum.Brand, IEnumerable<string>>();
                var documents = asked.SelectMany(b => (b.Value ?? Enumerable.Empty<string>()).Select(path => Documents(catalogue).FirstOrDefault(d => d.Item.Brand == b.Key && d.Path == path)
                    ?? throw new ServiceFault(HttpStatusCode.NotFound, new FileNotFoundException("No document " + path + " of brand " + b.Key + "."), "The document " + path + " is not known."))).ToList();
                if (documents.Count == 1)
                    return Content(documents[0]);
                using var zip = new MemoryStream();
                using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, leaveOpen: true))
                    foreach (var document in documents.DistinctBy(d => d.Path))
                    {
                        using var entry = archive.CreateEntry(document.Path).Open();
                        var bytes = Content(document);
                        entry.Write(bytes, 0, bytes.Length);
                    }
                return zip.ToArray();
            });
            // One document by the file id ToolProduct.svc/ListObjectFiles gives it, or a file a user uploaded by its document id:
            // "File.svc/{publisher}/{id}". A file posted (or put) to "File.svc/{publisher folder}/{name}" is kept under a new
            // document id, which the reply gives.
            router.Add("File", "*", call =>
            {
                if (call.HttpMethod == "POST" || call.HttpMethod == "PUT")
                    lock (state)
                    {
                        var owner = state.RequireUser(call);
                        var documentId = checked((int)state.NextId());
                        state.Files[documentId] = new UploadedFile(owner, call.WebMethod, call.Body);
                        var publisher = System.Enum.Parse<MiviNor.Enumerations.Config.PublisherId>(Regex.Replace(call.WebMethod.Split('/')[0], "Staging$", ""));
                        return new DocumentInformation(publisher, MiviNor.Enumerations.Constants.FileDatabaseType.Main, documentId, call.WebMethod,
                            Convert.ToHexString(System.Security.Cryptography.MD5.HashData(call.Body)), call.Body.Length, DateTime.UtcNow, DateTime.UtcNow);
                    }
                state.RequireSession(call);
                var id = call.WebMethod.Split('/').Last();
                lock (state)
                    if (int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out var uploaded) && state.Files.TryGetValue(uploaded, out var file))
                        return file.Content;
                var document = Documents(catalogue).FirstOrDefault(d => d.FileId.ToString(CultureInfo.InvariantCulture) == id)
                    ?? throw new ServiceFault(HttpStatusCode.NotFound, new FileNotFoundException("No file " + id + "."), "The file " + id + " is not known.");
                return Content(document);
            });
        }

        /// <summary>An item's document: its path and description, and its file id (the item's id and the document's place in its list).</summary>
        public sealed record Document(CatalogueEntry Item, int Index, string Path, string Description)
        {
            public int FileId => checked((int)(Item.Id * 10 + Index));
        }

        public static IEnumerable<Document> Documents(Catalogue catalogue)
        {
            return catalogue.Items.SelectMany(i => i.Values.GetValueOrDefault("documents", "").Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select((d, n) => new Document(i, n, d.Split(':')[0], d.Split(':').ElementAtOrDefault(1))));
        }

        /// <summary>The document as the stand-in writes it: its title, then the item's catalogue values, one a line.</summary>
        private static byte[] Content(Document document)
        {
            var text = new StringBuilder().AppendLine(document.Description + " (" + document.Path + ")").AppendLine(document.Item.Name);
            foreach (var value in document.Item.Values.Where(v => v.Key != "documents"))
                text.AppendLine(value.Key + ": " + value.Value);
            return Encoding.UTF8.GetBytes(text.ToString());
        }
    }
}
