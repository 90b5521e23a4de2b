using System;
using System.Windows.Media;
using MiviNor.Client.ImageResources;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies
{
    /// <summary>A tool assembly row of an assembly list, at its place in the list.</summary>
    public class AssemblyViewModel : ParentViewModel
    {
        private readonly IContext _context;
        private ImageSource _dragDropImage;

        public AssemblyViewModel(IToolAssembly toolAssembly, IContext context, ItemOriginType targetType, int index)
            : base(targetType)
        {
            ToolAssembly = toolAssembly;
            _context = context;
            Index = index;
            Name = toolAssembly.Info.Title;
            Brands = toolAssembly.Info.Brands;
        }

        public IToolAssembly ToolAssembly { get; }

        public int Index { get; }

        /// <summary>The number the list shows for the assembly: its place in the list, from 1.</summary>
        public int SequenceForDisplay => Index;

        public int ParentFolderId => ToolAssembly.Info.ParentFolderId;

        public override string CreatedBy => ToolAssembly.Info.CreatedBy;

        public override string ModifiedBy => ToolAssembly.Info.ModifiedBy;

        public override DateTime? ModifiedDate => ToolAssembly.Info.DateModified;

        public override string LastModifiedBy => ModifiedBy;

        public bool IsShared => ToolAssembly.Info.IsShared == true;

        public bool HasObsoleteTools => ToolAssembly.HasObsoleteTools;

        /// <summary>
        /// True when another user, or the same user in another session, holds the lock.
        /// </summary>
        public bool? IsLocked
        {
            get
            {
                var lockInfo = ToolAssembly.Info.LockInfo;
                if (lockInfo == null || lockInfo.LockedBy == null)
                    return false;

                var sessionUser = _context.GetUser();
                return !(sessionUser != null && lockInfo.LockedBy.UserId == sessionUser.Info.Id && lockInfo.IsLockedByCurrentSession == true);
            }
        }

        public string LockedByUserName => ToolAssembly.Info.LockInfo?.LockedBy?.DisplayName;

        public ImageSource LockImageUri => StaticImageResource.PadLockIcon;

        /// <summary>The image the mouse holds while the row is dragged.</summary>
        public ImageSource DragDropImage
        {
            get { return _dragDropImage; }
            set { SetProperty(ref _dragDropImage, value, () => DragDropImage); }
        }

        /// <summary>Raised after the row has been moved to another place in its list.</summary>
        public event EventHandler AssemblyMoved;

        public void NotifyAssemblyMoved()
        {
            AssemblyMoved?.Invoke(this, EventArgs.Empty);
        }
    }
}
