/*
 * Holds the job name and export setting name for one export job file and formats them into a
 * progress message. A static helper returns the directory of the running assembly.
 */
using System;
using System.IO;
using System.Reflection;

namespace MiviNor.Client.Infrastructure.ViewModels.Export
{
    internal sealed class ExportJobFileInfo
    {
        public static string AssemblyDirectory
        {
            get
            {
                // CodeBase is a file URI, so the path is unescaped before its directory is taken;
                // a %20 in a folder name becomes a space.
                var codeBase = Assembly.GetExecutingAssembly().CodeBase;
                var uri = new UriBuilder(codeBase);
                var path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }

        public string Extension => "zip";

        /// <summary>
        /// Extension has no leading dot, and FileName carries no extension.
        /// </summary>
        public string FileName => _jobName;

        private readonly string _jobName;
        private readonly string _exportSettingName;

        public ExportJobFileInfo(
            string jobName,
            string exportSettingName)
        {
            _jobName = jobName;
            _exportSettingName = exportSettingName;
        }

        public override string ToString()
        {
            return $"Exporting to '{_jobName}' as '{_exportSettingName}' format";
        }
    }
}
