/*
 * Serializable description of a saved export settings set. It holds the display and
 * language-specific names, an image id, the owner user id and settings id, flags for new, recent,
 * coming soon and custom with optional UTC times for recent and coming soon, and the export option
 * list. Options is typed by interface, and ExportJobOption and FileTypeOption are the
 * implementations declared as known types for it.
 */
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.ExportJob;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.ExportJob
{
    [DataContract(Namespace = "MiviNor.DataContracts.ExportJob")]
    [KnownType(typeof(ExportJobOption))]
    [KnownType(typeof(FileTypeOption))]
    public class ExportJobSettings : IExportJobSettings
    {
        /// <summary>
        /// Only assigns values. The options list is neither copied nor checked, so the caller's
        /// list instance is shared with this object.
        /// </summary>
        public ExportJobSettings(
            string name,
            string languageSpecificName,
            long settingsId,
            long userId,
            IList<IExportJobOption> options,
            bool isRecent,
            DateTime? recentUtc,
            bool isComingSoon,
            DateTime? comingSoonUtc,
            bool isCustom,
            bool isNew,
            int imageId
            )
        {
            this.Name = name;
            this.LanguageSpecificName = languageSpecificName;
            this.SettingsId = settingsId;
            this.UserId = userId;
            this.Options = options;
            this.IsRecent = isRecent;
            this.IsComingSoon = isComingSoon;
            this.IsCustom = isCustom;
            this.RecentUtc = recentUtc;
            this.ComingSoonUtc = comingSoonUtc;
            this.IsNew = isNew;
            this.ImageId = imageId;
        }
        [DataMember]
        public string Name { get; private set; }
        [DataMember]
        public int ImageId { get; private set; }
        [DataMember]
        public string LanguageSpecificName { get; private set; }
        [DataMember]
        public bool IsNew { get; private set; }
        /// <summary>
        /// IsRecent and RecentUtc keep public setters, so the recent status can change after
        /// construction while every other member stays fixed.
        /// </summary>
        [DataMember]
        public bool IsRecent { get; set; }
        [DataMember]
        public DateTime? RecentUtc { get; set; }
        [DataMember]
        public bool IsComingSoon { get; private set; }
        [DataMember]
        public DateTime? ComingSoonUtc { get; private set; }
        [DataMember]
        public bool IsCustom { get; private set; }
        [DataMember]
        public long UserId { get; private set; }
        [DataMember]
        public long SettingsId { get; private set; }
        [DataMember]
        public IList<IExportJobOption> Options { get; private set; }
    }
}
