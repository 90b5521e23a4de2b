/*
 * Gives a read-only view of one export job settings record: its ids and owning user, plain and
 * language-specific names, new, recent, coming-soon and custom flags with optional UTC times, and
 * its option list.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.ExportJob
{
    /// <summary>
    /// Represents user-configurable settings of an export job.
    /// </summary>
    public interface IExportJobSettings
    {
        string Name { get; }
        string LanguageSpecificName { get; }
        bool IsNew { get; }
        bool IsRecent { get; }
        DateTime? RecentUtc { get; }
        bool IsComingSoon { get; }
        DateTime? ComingSoonUtc { get; }
        bool IsCustom { get; }
        long SettingsId { get; }
        int ImageId { get; }
        long UserId { get; }

        IList<IExportJobOption> Options { get; }
    }
}
