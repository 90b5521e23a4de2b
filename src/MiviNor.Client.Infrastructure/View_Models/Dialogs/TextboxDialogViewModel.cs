/*
 * Holds a title and a block of text for a read-only dialog. The text is either given as is or
 * built from export warnings. For warnings, each tool assembly's name is followed by an indented
 * line for each non-empty category: missing MC types, missing render models and missing
 * anti-collision models. Blank lines separate the blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContractsInterface.ExportJob;

namespace MiviNor.Client.Infrastructure.View_Models.Dialogs
{
    /// <summary>
    /// A read-only text shown in a dialog, such as the warnings of a job export.
    /// </summary>
    public class TextboxDialogViewModel : OkCancelDialogViewModel
    {
        public TextboxDialogViewModel(string content, string title)
        {
            Content = content;
            Title = title;
        }

        /// <summary>One block per tool assembly: its name, then one line per kind of missing model.</summary>
        public TextboxDialogViewModel(List<IToolAssemblyWarnings> warnings, string title)
            : this(FormatWarnings(warnings), title)
        {
        }

        public string Content { get; private set; }

        public string Title { get; private set; }

        private static string FormatWarnings(List<IToolAssemblyWarnings> warnings)
        {
            var text = new StringBuilder();
            // A null warnings list gives empty content instead of failing.
            foreach (var warning in warnings ?? new List<IToolAssemblyWarnings>())
            {
                text.AppendLine(warning.ToolName);
                AppendLine(text, Resource.ExportJobWarningMcTypeMissing, warning.MissingMcTypes);
                // Each component is named by its catalog number, or by its material number when
                // the catalog number is null. An empty catalog number is kept, and AppendLine then
                // drops it.
                AppendLine(text, Resource.ExportJobWarningRenderModelMissing, warning.MissingGtmComponents?.Select(c => c.CatalogNumber ?? c.MaterialNumber));
                AppendLine(text, Resource.ExportJobWarningAntiCollisionModelMissing, warning.MissingLwmComponents?.Select(c => c.CatalogNumber ?? c.MaterialNumber));
                text.AppendLine();
            }
            // TrimEnd removes the blank line after the last block. For example, one tool "T1"
            // missing MC types "A" and "B" becomes "T1", a newline, then "  caption: A, B".
            return text.ToString().TrimEnd();
        }

        private static void AppendLine(StringBuilder text, string caption, IEnumerable<string> items)
        {
            // Null and empty entries are dropped. If none remain, no line is written, so a tool
            // with no missing items shows only its name.
            var list = items?.Where(i => !string.IsNullOrEmpty(i)).ToList();
            if (list != null && list.Any())
                text.AppendLine("  " + caption + ": " + string.Join(", ", list));
        }
    }
}
