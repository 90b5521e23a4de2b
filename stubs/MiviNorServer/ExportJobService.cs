// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// ExportJob.svc — the export partners of catalogue.xml (those the user exported with lately marked recent) and a
// job's export queued as one of the user's server tasks (its progress: ReportService); library tools exported as a zip.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using MiviNor.Common.Core;
using MiviNor.DataContracts;
using MiviNor.DataContracts.ExportJob;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;

namespace MiviNorServer
{
    public static class ExportJobService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("ExportJob", "GetExportJobSettings", call => JobService.Locked(state, call, user => Settings(catalogue, user)));
            router.Add("ExportJob", "QueueExportJob", call => JobService.Locked(state, call, user =>
            {
                var request = call.Read<ExportJobRequest>();
                var job = JobService.FindJob(state, user, request.JobId);
                var settings = Settings(catalogue, user).FirstOrDefault(s => s.SettingsId == request.ExportJobSettingsId)
                               ?? throw ServiceFault.Argument(ArgumentNames.ExportJobSettingsId, "There is no export setting " + request.ExportJobSettingsId + ".");
                user.ExportSettingsUsedUtc[settings.SettingsId] = DateTime.UtcNow;
                var assemblies = state.ToolAssemblies.Count(a => a.JobId == job.Info.Id && !a.IsTemp && !a.Purged);
                var task = new TaskInformation
                {
                    TaskId = (int)state.NextId(),
                    TaskTitle = job.Info.Title,
                    TaskMessage = settings.Name + ": " + assemblies + " tool assemblies, " + Format(request, settings),
                    TaskType = McTaskType.ExportJob,
                    TaskStatus = McTaskStatus.Queued,
                    CreatedUtc = DateTime.UtcNow,
                    SubmittedUtc = DateTime.UtcNow,
                    Filename = job.Info.Title + ".zip"
                };
                user.Tasks.Add(task);
                return ServerState.Copy(task);
            }));
            // Library tools exported as one zip: a file per tool (named by its title) with the package's format and its items' catalogue numbers.
            router.Add("ExportJob", "ExportLibraryToolAssembliesAsStream", call => JobService.Locked(state, call, user =>
            {
                var request = call.Read<ExportJobRequest>();
                var settings = Settings(catalogue, user).FirstOrDefault(s => s.SettingsId == request.ExportJobSettingsId)
                               ?? throw ServiceFault.Argument(ArgumentNames.ExportJobSettingsId, "There is no export setting " + request.ExportJobSettingsId + ".");
                var tools = (request.ToolAssemblyIds ?? new List<long>()).Select(id => state.ToolAssemblies.FirstOrDefault(a => a.Info.Id == id && a.Owner == user && a.Library != null && !a.Purged)
                    ?? throw ServiceFault.Argument("ToolAssemblyIds", "There is no tool " + id + " in your libraries.")).ToList();
                user.ExportSettingsUsedUtc[settings.SettingsId] = DateTime.UtcNow;
                using var package = new MemoryStream();
                using (var zip = new ZipArchive(package, ZipArchiveMode.Create, true))
                    foreach (var tool in tools)
                        using (var file = new StreamWriter(zip.CreateEntry(tool.Info.Title + ".txt").Open()))
                            file.Write(settings.Name + ": " + Format(request, settings) + "\n" + string.Join("\n", tool.Items.Select(i => i.ProductInfo.CatalogNumber)) + "\n");
                return package.ToArray();
            }));
            router.Add("ExportJob", "GetExportLibraryToolAssembliesWarnings", call => JobService.Locked(state, call, user =>
                new ExportJobWarnings { ToolAssemblyWarnings = new List<IToolAssemblyWarnings>() }));
        }

        /// <summary>
        /// What the package holds, as the request asks: its format and the files of each assembly (named as the settings name them);
        /// a file type the settings do not offer (a partner's settings offer few) is not packed.
        /// </summary>
        private static string Format(ExportJobRequest request, ExportJobSettings settings)
        {
            var files = new[] { request.AntiCollisionModel3D, request.RenderedModel3D, request.EngineeringDrawing }.Where(f => f != null)
                .Select(f => settings.Options.SelectMany(o => o.FileTypes ?? new List<IFileTypeOption>()).FirstOrDefault(t => t.FileType == (int)f)?.Name).Where(n => n != null);
            return request.ExportPackageFormat + (files.Any() ? " (" + string.Join(", ", files) + ")" : "");
        }

        /// <summary>The export settings of catalogue.xml; the ones the user exported with are recent, latest first.</summary>
        private static List<ExportJobSettings> Settings(Catalogue catalogue, UserAccount user)
        {
            return catalogue.Root.Element("exportJobSettings").Elements("settings").Select(s =>
            {
                var id = (long)s.Attribute("id");
                var used = user.ExportSettingsUsedUtc.TryGetValue(id, out var utc) ? utc : (DateTime?)null;
                return new ExportJobSettings((string)s.Attribute("name"), (string)s.Attribute("name"), id, user.Info.Id,
                    s.Elements("option").Select(Option).ToList(), used != null, used, false, null,
                    (bool?)s.Attribute("custom") ?? false, (bool?)s.Attribute("new") ?? false, (int)s.Attribute("image"));
            }).ToList();
        }

        private static IExportJobOption Option(XElement o)
        {
            var fileTypes = ((string)o.Attribute("fileTypes"))?.Split(',').Select((f, i) =>
                (IFileTypeOption)new FileTypeOption((int)Enum.Parse<MiviNor.Enumerations.Enum.FileType>(f), f, i == 0)).ToList();
            var values = ((string)o.Attribute("values"))?.Split(',').Select(v => v.Split('=')).Select((v, i) =>
                (IEnumValueOption)new EnumValueOption(Enum.Parse<ExportJobOptionEnumValueDefinition>(v[0]), v[1], i == 0)).ToList();
            return new MiviNor.DataContracts.ExportJob.ExportJobOption((string)o.Attribute("name"), (long)o.Attribute("id"), Enum.Parse<ExportJobOptionGroup>((string)o.Attribute("group")),
                (bool?)o.Attribute("selected") ?? true, fileTypes, values);
        }
    }
}
