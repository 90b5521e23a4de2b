/*
 * Pairs a tool assembly's data with the job and tool package that own it. Most copy constructors
 * chain to the three-argument one, which runs CopyFrom to take every data value, Id included, from
 * another assembly info and then sets both owners. UpdateAssemblyInfo reuses CopyFrom to refresh
 * the data later, leaving both owners unchanged. One constructor can also move the copied creation
 * and modification dates into the local time zone.
 */
using System;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Tool assembly data contract together with the job or tool package that owns it.
    /// </summary>
    public class ToolAssemblyInfoExtended : ToolAssemblyInfo, IToolAssemblyInfoExtended
    {
        /// <summary>
        /// Set only by constructors; the IJob, title and default constructors leave it null.
        /// </summary>
        public IToolPackage ToolPackageOwner { get; private set; }

        /// <summary>
        /// Set only by constructors; only the IJob constructor and the copy constructors fill it.
        /// </summary>
        public IJob JobOwner { get; private set; }

        public ToolAssemblyInfoExtended()
        {
        }

        /// <summary>
        /// Because it is marked obsolete, each use is flagged at build time; only Title is set, and
        /// both owners stay null.
        /// </summary>
        [Obsolete("Builds an assembly info holding a title only.")]
        public ToolAssemblyInfoExtended(string title)
        {
            Title = title;
        }

        public ToolAssemblyInfoExtended(string title, string description, long id)
        {
            Title = title;
            Description = description;
            Id = id;
        }

        /// <summary>
        /// A new, not yet stored assembly of the job.
        /// </summary>
        public ToolAssemblyInfoExtended(IJob job)
        {
            // Only the owner is set; Id and the data values stay at their defaults until
            // UpdateAssemblyInfo fills them.
            JobOwner = job;
        }

        /// <summary>
        /// Copy of the given info, owners included, under another id.
        /// </summary>
        public ToolAssemblyInfoExtended(IToolAssemblyInfoExtended info, long id)
            : this(info, info.ToolPackageOwner, info.JobOwner)
        {
            // Runs after the chained copy has already taken info.Id, so it replaces that value;
            // for example, info with Id 7 and id 12 gives Id 12.
            Id = id;
        }

        public ToolAssemblyInfoExtended(IToolAssemblyInfoExtended info, IToolPackage toolPackageOwner)
            : this(info, toolPackageOwner, info.JobOwner)
        {
        }

        public ToolAssemblyInfoExtended(IToolAssemblyInfo info, IToolPackage toolPackageOwner, IJob jobOwner)
        {
            // CopyFrom runs before the owners are assigned and never touches them. It reads info
            // with no null check, so info must not be null.
            CopyFrom(info);
            ToolPackageOwner = toolPackageOwner;
            JobOwner = jobOwner;
        }

        public ToolAssemblyInfoExtended(IToolAssemblyInfo info, IJob jobOwner, bool convertDateTimeToLocal)
            : this(info, null, jobOwner)
        {
            // When false, the dates keep whatever kind and offset the source supplied.
            if (!convertDateTimeToLocal)
            {
                return;
            }

            // Overwrites the dates that CopyFrom just copied with the same instants converted to
            // the machine's local zone.
            DateCreated = TimeZoneInfo.ConvertTime(info.DateCreated, TimeZoneInfo.Local);
            DateModified = TimeZoneInfo.ConvertTime(info.DateModified, TimeZoneInfo.Local);
        }

        public void UpdateAssemblyInfo(IToolAssemblyInfo updatedAssemblyInfo)
        {
            // A null update is ignored, so every value stays as it was instead of CopyFrom
            // failing.
            if (updatedAssemblyInfo == null)
            {
                return;
            }

            // This also replaces Id with the update's Id.
            CopyFrom(updatedAssemblyInfo);
        }

        /// <summary>
        /// Assigns each listed value of info to this instance; a value not listed here is copied by
        /// no constructor and not by UpdateAssemblyInfo.
        /// </summary>
        private void CopyFrom(IToolAssemblyInfo info)
        {
            Id = info.Id;
            Title = info.Title;
            Description = info.Description;
            ImageId = info.ImageId;
            IsActive = info.IsActive;
            Sequence = info.Sequence;
            IsCollapsed = info.IsCollapsed;
            CreatedBy = info.CreatedBy;
            DateCreated = info.DateCreated;
            ModifiedBy = info.ModifiedBy;
            DateModified = info.DateModified;
            ToolAssemblyItems = info.ToolAssemblyItems;
            WarningsAndErrors = info.WarningsAndErrors;
            MaxPortSortOrderIndexValue = info.MaxPortSortOrderIndexValue;
            Brands = info.Brands;
            ModelComplexities = info.ModelComplexities;
            FeedAndSpeedCalculationInfo = info.FeedAndSpeedCalculationInfo;
            MachineConnectableItemsInfo = info.MachineConnectableItemsInfo;
            WorkpieceConnectableItemsInfo = info.WorkpieceConnectableItemsInfo;
            IsShared = info.IsShared;
            LockInfo = info.LockInfo;
            IsOwnedByCurrentUser = info.IsOwnedByCurrentUser;
            CompatibilityVersion = info.CompatibilityVersion;
            ParentFolderId = info.ParentFolderId;
            ToolItemTreeState = info.ToolItemTreeState;
            DefaultToolItemConnectionMode = info.DefaultToolItemConnectionMode;
            TargetLibraryType = info.TargetLibraryType;
            IsLastAssemblyInstanceOfCustomTool = info.IsLastAssemblyInstanceOfCustomTool;
            IsRestricted = info.IsRestricted;
            GlobalId = info.GlobalId;
            UnitSystem = info.UnitSystem;
            RankingEngineUsed = info.RankingEngineUsed;
            ToolBrand = info.ToolBrand;
            CloudMcCatalogGenerated = info.CloudMcCatalogGenerated;
            CatalogImageId = info.CatalogImageId;
            CatalogShortDescription = info.CatalogShortDescription;
            CatalogLongDescription = info.CatalogLongDescription;
            ToolPartNumberType = info.ToolPartNumberType;
            PublicationState = info.PublicationState;
            ECatalogPublicationSequenceNo = info.ECatalogPublicationSequenceNo;
            RuleFeatureId = info.RuleFeatureId;
            TaperDescription = info.TaperDescription;
            ExternalId = info.ExternalId;
            Notes = info.Notes;
            Classifications = info.Classifications;
            ToolAssemblyItemInfos = info.ToolAssemblyItemInfos;
            ToolAssemblyAttributes = info.ToolAssemblyAttributes;
        }
    }
}
