using System;
using System.Text.RegularExpressions;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.Managers;

namespace Microsoft.Win32
{
    /// <summary>
    /// Represents a class to display a <see cref="Microsoft.Win32.SaveFileDialog"/>.
    /// </summary>
    public class SaveFileDialog 
    {
        #region Properties

        public string Title { get; set; }

        public string Filter { get; set; }

        public string FileName { get; set; }

        public string DefaultExt { get; set; }

        /// <summary>
        /// Must be set before ShowDialog, which resolves the save-as service from it.
        /// </summary>
        public static IApplicationContext Context { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <returns>True if the user clicks OK; false otherwise.</returns>
        public bool ShowDialog()
        {
            IFileSaveAsDialogService saveAsDialogService = Context.GetExportedService<IFileSaveAsDialogService>();
            var extension = "";

            // Any failure here, such as a null Filter, leaves the extension empty.
            try
            {
                // Takes the first pattern after a '|': "Text|*.txt|All|*.*" gives "txt".
                var pattern = @"\|\*\.(?<extension>.+?)($|\|)";
                Match match = Regex.Match(Filter, pattern);
                if (match.Success)
                {
                    extension = match.Groups["extension"].Value;
                }
                else
                {
                    // Without such a pattern, uses the text after the last dot: "*.csv" gives
                    // "csv".
                    extension = Filter.Substring(Filter.LastIndexOf(".") + 1);
                }
            }
            catch(Exception)
            { }

            // Appends a dash and a 14-digit yyyyMMddHHmmss local timestamp. The method returns
            // false when no path is chosen.
            var fn = saveAsDialogService.GetFilePath(String.Format(FileName + "-{0}", DateTime.Now.ToString("yyyyMMddHHmmss")), new[] {extension}, "");

            if (String.IsNullOrEmpty(fn)) return false;
            FileName = fn;

            return true;
        }

        #endregion
    }
}
