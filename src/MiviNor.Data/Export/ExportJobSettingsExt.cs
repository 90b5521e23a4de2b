/*
 * Wraps an export-job settings object and forwards every read-only property to it, adding a
 * virtual hook that subclasses can override for a partner-tool step. Nothing is copied at
 * construction, so each property read reflects the current state of the wrapped settings. The
 * hook's base version does no work and reports success, which means a subclass that leaves it
 * alone still passes that step.
 */
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Interface.Export;

namespace MiviNor.Data.Export
{
    public class ExportJobSettingsExt : IExportJobSettingsExt
    {
        #region Properties

        #region IExportJobSettingsExt

        public string Name
        {
            get
            {
                return this.ParentExportJobSettings.Name;
            }
        }
        public string LanguageSpecificName
        {
            get
            {
                return this.ParentExportJobSettings.LanguageSpecificName;
            }
        }

        public Boolean IsNew
        {
            get
            {
                return this.ParentExportJobSettings.IsNew;
            }
        }

        public Boolean IsRecent
        {
            get
            {
                return this.ParentExportJobSettings.IsRecent;
            }
        }

        public DateTime? RecentUtc
        {
            get
            {
                return this.ParentExportJobSettings.RecentUtc;
            }
        }

        public Boolean IsComingSoon
        {
            get
            {
                return this.ParentExportJobSettings.IsComingSoon;
            }
        }

        public DateTime? ComingSoonUtc
        {
            get
            {
                return this.ParentExportJobSettings.ComingSoonUtc;
            }
        }

        public Boolean IsCustom
        {
            get
            {
                return this.ParentExportJobSettings.IsCustom;
            }
        }

        public long SettingsId
        {
            get
            {
                return this.ParentExportJobSettings.SettingsId;
            }
        }

        public int ImageId
        {
            get
            {
                return this.ParentExportJobSettings.ImageId;
            }
        }

        public long UserId
        {
            get
            {
                return this.ParentExportJobSettings.UserId;
            }
        }

        public IList<IExportJobOption> Options
        {
            get
            {
                // The list instance belongs to the wrapped settings, so adding or removing options
                // through this property changes the parent's options too.
                return this.ParentExportJobSettings.Options;
            }
        }

        /// <summary>
        /// This is the single source for every forwarding property above. Since the constructor
        /// does not check for null, a null parent makes every one of those getters throw
        /// NullReferenceException.
        /// </summary>
        public IExportJobSettings ParentExportJobSettings { get; }

        #endregion

        #endregion

        #region Virtual Methods
        /// <summary>
        /// The base version ignores the zip path and returns true, so callers see success unless a
        /// subclass overrides this method.
        /// </summary>
        public virtual Boolean ExportJobToPartnerTool(string exportedJobZipFilePath)
        {
            return true;
        }
        #endregion
        #region Constructors and Destructors

        public ExportJobSettingsExt(IExportJobSettings parentExportJobSettings)
        {
            this.ParentExportJobSettings = parentExportJobSettings;
        }


        #endregion

    }
}
