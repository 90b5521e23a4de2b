namespace MiviNor.Data
{
    using System;
    using System.Collections.Generic;

    using MiviNor.DataContractsInterface;
    using MiviNor.Interface;

    using Enum = MiviNor.Enumerations.Enum;

    /// <summary>
    /// All of the information about a specific job.
    /// </summary>
    public class JobInfo : IJobInfoExtended
    {
        /// <summary>
        /// Gets  Job ID value.
        /// </summary>
        public long Id { get; private set; }

        /// <summary>
        /// Gets Image ID value.
        /// </summary>
        public int ImageId { get; private set; }

        /// <summary>
        /// Gets title as it appears in user's library.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Gets Job number.
        /// </summary>
        public string Number { get; private set; }
    
        /// <summary>
        /// Gets Description of Job.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets all the brands used in this job.
        /// </summary>
        public List<Enum.Brand> Brands { get; private set; } 

        /// <summary>
        /// Gets ToolsuiteCAD backwards compatibility information.
        /// </summary>
        public string CompatibilityVersion { get; private set; }
        
        /// <summary>
        /// Gets job's Folder ID.
        /// </summary>
        public int ParentFolderId { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this job is active.
        /// </summary>
        public bool? IsActive { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this job is shared.
        /// </summary>
        public bool? IsShared { get; private set; }

        /// <summary>
        /// Gets a lock on this document.
        /// </summary>
        public ILockInfo LockInfo { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the current user
        /// is the owner of this document.
        /// </summary>
        public bool? IsOwnedByCurrentUser { get; private set; }

        /// <summary>
        /// Gets the date that this job was created.
        /// </summary>
        public DateTime DateCreated { get; private set; }

        /// <summary>
        /// Gets the date that this job was modified.
        /// </summary>
        public DateTime DateModified { get; private set; }

        /// <summary>
        /// Gets the user who created this job.
        /// </summary>
        public string CreatedBy { get; private set; }

        /// <summary>
        /// Gets the last user to modify this job.
        /// </summary>
        public string ModifiedBy { get; private set; }

        /// <summary>
        /// Gets the owner of this document.
        /// </summary>
        public IUser Owner { get; private set; }

        /// <summary>
        /// Gets this job's machine of record.
        /// </summary>
        public IMachine Machine { get; private set; }

        /// <summary>
        /// Gets this job's material.
        /// </summary>
        public IMaterial Material { get; private set; }

        /// <summary>
        /// Gets the material group of this job or empty string.
        /// </summary>
        public string MaterialGroup => Material == null ? string.Empty : Material.Info.GroupName;

        /// <summary>
        /// Gets the material description of this job or empty string.
        /// </summary>
        public string MaterialDescription => Material == null ? string.Empty : Material.Info.Description;

        /// <summary>
        /// Gets the material id or null.
        /// </summary>
        public int? MaterialId => Material?.Info.Id;

        /// <summary>
        /// Gets the material standard or empty.
        /// </summary>
        public string MaterialStandard => Material == null ? string.Empty : Material.Info.Standard;

        /// <summary>
        /// Gets the material name or empty.
        /// </summary>
        public string MaterialName => Material == null ? string.Empty : Material.Info.Name;

        /// <summary>
        /// Gets the job's material brand or null.
        /// </summary>
        public Enum.Brand? MaterialBrand => Material?.Info.Brand;

        /// <summary>
        /// Gets All of the machines for which this job has been shared.
        /// </summary>
        public List<ISendJobMessage> SendJobMessages { get; private set; }

        /// <summary>
        /// Initializes a new instance of the JobInfo class.
        /// </summary>
        public JobInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the JobInfo class.
        /// </summary>
        /// <param name="parentFolderId">
        /// The Parent Folder Id.
        /// </param>
        public JobInfo(int parentFolderId)
        {
            // Only the folder is set; every other property keeps its default, so Title and
            // Material are null, Id is 0 and both dates are DateTime.MinValue.
            ParentFolderId = parentFolderId;
        }

        /// <summary>
        /// Initializes a new instance of the JobInfo class.
        /// </summary>
        /// <param name="title">
        /// The job title.
        /// </param>
        /// <param name="number">
        /// The job number.
        /// </param>
        /// <param name="description">
        /// The job description.
        /// </param>
        /// <param name="user">
        /// The user to store as the owner.
        /// </param>
        /// <param name="machine">
        /// The machine to load on this job's computer.
        /// </param>
        /// <param name="material">
        /// The material to use.
        /// </param>
        /// <param name="id">
        /// Unique identifier for this Job.
        /// </param>
        /// <param name="imageId">
        /// Unique identifier for this Image in the Database.
        /// </param>
        /// <param name="dateCreated">
        /// The date that this job was created.
        /// </param>
        /// <param name="dateModified">
        /// The date that this job was modified.
        /// </param>
        /// <param name="createdBy">
        /// The user who created this job.
        /// </param>
        /// <param name="modifiedBy">
        /// The last user to modify this job.
        /// </param>
        /// <param name="isActive">
        /// A value indicating whether this job is active.
        /// </param>
        /// <param name="brands">
        /// The brands.
        /// </param>
        /// <param name="compatibilityVersion">
        /// The compatibility version.
        /// </param>
        /// <param name="isShared">
        /// A value indicating whether this job is shared with others.
        /// </param>
        /// <param name="lockInfo">
        /// The lock Info.
        /// </param>
        /// <param name="isOwnedByCurrentUser">
        /// A value indicating whether the current user is the owner of this job.
        /// </param>
        /// <param name="parentFolderId">
        /// The folder that contains this job.
        /// </param>
        /// <param name="sendJobMessages">
        /// The machines for which this job has been shared.
        /// </param>
        public JobInfo(
            string title,
            string number,
            string description,
            IUser user,
            IMachine machine,
            IMaterial material,
            long id,
            int imageId,
            DateTime dateCreated,
            DateTime dateModified,
            string createdBy,
            string modifiedBy,
            bool? isActive,
            List<Enum.Brand> brands,
            string compatibilityVersion,
            bool? isShared = null,
            ILockInfo lockInfo = null,
            bool? isOwnedByCurrentUser = null,
            int parentFolderId = 0,
            List<ISendJobMessage> sendJobMessages = null)
        {
            // Every value is stored as given, with no null checks or copies; Brands and
            // SendJobMessages keep the caller's list instances, so later changes to those lists
            // show up here.
            IsActive = isActive;
            IsShared = isShared;
            LockInfo = lockInfo;
            IsOwnedByCurrentUser = isOwnedByCurrentUser;
            DateModified = dateModified;
            CreatedBy = createdBy;
            ModifiedBy = modifiedBy;
            DateCreated = dateCreated;
            ImageId = imageId;
            Id = id;
            Title = title;
            Number = number;
            Description = description;
            Owner = user;
            Machine = machine;
            // A null material is allowed: the Material-derived properties then return empty
            // strings, or null for MaterialId and MaterialBrand.
            Material = material;
            Brands = brands;
            CompatibilityVersion = compatibilityVersion;
            ParentFolderId = parentFolderId;
            SendJobMessages = sendJobMessages;
        }

        /// <summary>
        /// Initializes a new instance of the JobInfo class.
        /// </summary>
        /// <param name="title">
        /// The job title.
        /// </param>
        /// <param name="number">
        /// The job number.
        /// </param>
        /// <param name="description">
        /// The job description.
        /// </param>
        /// <param name="user">
        /// The user to store as the owner.
        /// </param>
        /// <param name="machine">
        /// The machine to use.
        /// </param>
        /// <param name="material">
        /// The material to use.
        /// </param>
        /// <param name="dateCreated">
        /// The date that this job was created.
        /// </param>
        /// <param name="dateModified">
        /// The date that this job was modified.
        /// </param>
        /// <param name="createdBy">
        /// The user who created this job.
        /// </param>
        /// <param name="modifiedBy">
        /// The last user to modify this job.
        /// </param>
        /// <param name="isActive">
        /// A value indicating whether this job is active.
        /// </param>
        /// <param name="brands">
        /// The brands.
        /// </param>
        /// <param name="compatibilityVersion">
        /// The compatibility version.
        /// </param>
        /// <param name="isShared">
        /// A value indicating whether this job is shared with others.
        /// </param>
        /// <param name="lockInfo">
        /// The lock Info.
        /// </param>
        /// <param name="isOwnedByCurrentUser">
        /// A value indicating whether the current user is the owner of this job.
        /// </param>
        /// <param name="parentFolderId">
        /// The folder that contains this job.
        /// </param>
        /// <param name="sendJobMessages">
        /// The machines for which this job has been shared.
        /// </param>
        protected JobInfo(
            string title,
            string number,
            string description,
            IUser user,
            IMachine machine,
            IMaterial material,
            DateTime dateCreated,
            DateTime dateModified,
            string createdBy,
            string modifiedBy,
            bool? isActive,
            List<Enum.Brand> brands,
            string compatibilityVersion,
            bool? isShared = null,
            ILockInfo lockInfo = null,
            bool? isOwnedByCurrentUser = null,
            int parentFolderId = 0,
            List<ISendJobMessage> sendJobMessages = null)
            : this(title, number, description, user, machine, material, 0, 0, dateCreated, dateModified, createdBy, modifiedBy, isActive, brands, compatibilityVersion, isShared, lockInfo, isOwnedByCurrentUser, parentFolderId, sendJobMessages)
        {
        }

        /// <summary>
        /// Initializes a new instance of the JobInfo class.
        /// Lets database set the dateTimes and report user/owner names.
        /// </summary>
        /// <param name="title">
        /// The job title.
        /// </param>
        /// <param name="number">
        /// The job number.
        /// </param>
        /// <param name="description">
        /// The job description.
        /// </param>
        /// <param name="material">
        /// The material to use.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        public JobInfo(string title, string number, string description, IMaterial material, IUser user = null)
            : this(title, number, description, user, null, material, DateTime.Now, DateTime.Now, null, null, true, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the JobInfo class.
        /// </summary>
        /// <param name="jobInfoExtended">
        /// The JobInfoExtended.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        public JobInfo(IJobInfoExtended jobInfoExtended, IUser user)
            : this(
                jobInfoExtended.Title,
                jobInfoExtended.Number,
                jobInfoExtended.Description,
                user,
                jobInfoExtended.Machine,
                jobInfoExtended.Material,
                jobInfoExtended.DateCreated,
                jobInfoExtended.DateModified,
                jobInfoExtended.CreatedBy,
                jobInfoExtended.ModifiedBy,
                jobInfoExtended.IsActive,
                jobInfoExtended.Brands,
                jobInfoExtended.CompatibilityVersion,
                jobInfoExtended.IsShared,
                jobInfoExtended.LockInfo,
                jobInfoExtended.IsOwnedByCurrentUser,
                jobInfoExtended.ParentFolderId,
                jobInfoExtended.SendJobMessages)
        {
        }

        /// <summary>
        /// Initializes a new instance of the JobInfo class.
        /// The user is the owner of the jobInfoExtended.
        /// </summary>
        /// <param name="jobInfoExtended">
        /// The JobInfoExtended.
        /// </param>
        /// <param name="id">
        /// The unique value.
        /// </param>
        public JobInfo(IJobInfoExtended jobInfoExtended, long id)
            : this(
                jobInfoExtended.Title,
                jobInfoExtended.Number,
                jobInfoExtended.Description,
                jobInfoExtended.Owner,
                jobInfoExtended.Machine,
                jobInfoExtended.Material,
                id,
                jobInfoExtended.ImageId,
                jobInfoExtended.DateCreated,
                jobInfoExtended.DateModified,
                jobInfoExtended.CreatedBy,
                jobInfoExtended.ModifiedBy,
                jobInfoExtended.IsActive,
                jobInfoExtended.Brands,
                jobInfoExtended.CompatibilityVersion,
                jobInfoExtended.IsShared,
                jobInfoExtended.LockInfo,
                jobInfoExtended.IsOwnedByCurrentUser,
                jobInfoExtended.ParentFolderId,
                jobInfoExtended.SendJobMessages)
        {
        }

        /// <summary>
        /// Initializes a new instance of the JobInfo class.
        /// </summary>
        /// <param name="jobInfo">
        /// The JobInfo.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        /// <param name="convertDateTimeToLocal">
        /// The convert Date Time To Local.
        /// </param>
        public JobInfo(IJobInfo jobInfo, IUser user, bool convertDateTimeToLocal)
            : this(jobInfo, user)
        {
            // When false, the dates keep whatever kind and offset the source supplied.
            if (!convertDateTimeToLocal)
            {
                return;
            }

            // Each date is converted on its own, with the offset of the current machine's time
            // zone; a date already local is returned unchanged by ToLocalTime, so a second
            // conversion does not shift it again.
            DateCreated = TimeZone.CurrentTimeZone.ToLocalTime(jobInfo.DateCreated);
            DateModified = TimeZone.CurrentTimeZone.ToLocalTime(jobInfo.DateModified);
        }

        /// <summary>
        /// The source exposes only flattened material fields, so a new Material is rebuilt from
        /// them and the machine is left null. A Material object is always created, even when every
        /// material field is empty, so MaterialId and MaterialBrand then come from the rebuilt info
        /// rather than being null.
        /// </summary>
        private JobInfo(IJobInfo jobInfo, IUser user)
            : this(
                jobInfo.Title,
                jobInfo.Number,
                jobInfo.Description,
                user,
                null,
                new Material(
                    new MaterialInfo(
                        jobInfo.MaterialGroup,
                        jobInfo.MaterialDescription,
                        jobInfo.MaterialId,
                        jobInfo.MaterialStandard,
                        jobInfo.MaterialName,
                        jobInfo.MaterialBrand)),
                jobInfo.Id,
                jobInfo.ImageId,
                jobInfo.DateCreated,
                jobInfo.DateModified,
                jobInfo.CreatedBy,
                jobInfo.ModifiedBy,
                jobInfo.IsActive,
                jobInfo.Brands,
                jobInfo.CompatibilityVersion,
                jobInfo.IsShared,
                jobInfo.LockInfo,
                jobInfo.IsOwnedByCurrentUser,
                jobInfo.ParentFolderId,
                jobInfo.SendJobMessages)
        {
        }

        /// <summary>
        /// Initializes a new instance of the JobInfo class.
        /// </summary>
        /// <param name="jobInfoExtended">
        /// The JobInfoExtended.
        /// </param>
        /// <param name="imageId">
        /// The description of the value being added.
        /// </param>
        public JobInfo(IJobInfoExtended jobInfoExtended, int imageId)
            : this(jobInfoExtended.Title, jobInfoExtended.Number, jobInfoExtended.Description, jobInfoExtended.Owner, jobInfoExtended.Machine, jobInfoExtended.Material, jobInfoExtended.Id, imageId, jobInfoExtended.DateCreated, jobInfoExtended.DateModified, jobInfoExtended.CreatedBy, jobInfoExtended.ModifiedBy, jobInfoExtended.IsActive, jobInfoExtended.Brands, jobInfoExtended.CompatibilityVersion, jobInfoExtended.IsShared, jobInfoExtended.LockInfo, jobInfoExtended.IsOwnedByCurrentUser)
        {
        }
    }
}
