using System;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Core
{
    /// <summary>A row of the job tree: a folder or a job, with the folder that holds it.</summary>
    public abstract class ItemBaseViewModel : NotifyObject
    {
        private bool _isExpanded;

        protected ItemBaseViewModel(IContext context, FolderViewModel parent)
        {
            Context = context;
            ParentFolder = parent;
        }

        protected IContext Context { get; }

        /// <summary>Null for a row at the root.</summary>
        public FolderViewModel ParentFolder { get; set; }

        /// <summary>0 for a row at the root, one more for each folder above it.</summary>
        public int HierarchyLevel => ParentFolder == null ? 0 : ParentFolder.HierarchyLevel + 1;

        /// <summary>Whether the tree shows the row's children.</summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { SetProperty(ref _isExpanded, value, nameof(IsExpanded)); }
        }

        public abstract string Title { get; }

        public virtual string CreatedBy => null;

        public virtual string LastModifiedBy => null;

        public virtual DateTime CreatedDate => default(DateTime);

        public virtual DateTime ModifiedDate => default(DateTime);

        public virtual Uri ImageUri => null;

        public virtual bool IsCurrent => false;

        public virtual bool IsShared => false;

        public virtual bool? IsLocked => null;

        public virtual string LockedByUserName => null;
    }
}
