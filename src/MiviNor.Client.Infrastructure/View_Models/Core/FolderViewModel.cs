/*
 * Presents a folder of the job tree. Title, authors and dates are read from the folder info on
 * every get, so they follow changes to that object. The child rows live in one observable
 * collection that both ChildrenModels and GetChildrenCollection return. Changes go through Add,
 * Insert and Remove so that bound trees see each one.
 */
using System;
using System.Collections.ObjectModel;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Core
{
    /// <summary>A folder row of the job tree, holding folders and jobs.</summary>
    public class FolderViewModel : ItemBaseViewModel
    {
        private readonly ObservableCollection<ItemBaseViewModel> _children = new ObservableCollection<ItemBaseViewModel>();

        public FolderViewModel(IContext context, IFolderInfo folderInfo)
            : base(context, null)
        {
            FolderInfo = folderInfo;
        }

        public IFolderInfo FolderInfo { get; }

        public override string Title => FolderInfo.Name;

        public override string CreatedBy => FolderInfo.CreatedBy;

        public override string LastModifiedBy => FolderInfo.ModifiedBy;

        public override DateTime CreatedDate => FolderInfo.DateCreated;

        public override DateTime ModifiedDate => FolderInfo.DateModified;

        /// <summary>
        /// The folders and jobs inside this folder, as the tree rows show them.
        /// </summary>
        public ObservableCollection<ItemBaseViewModel> ChildrenModels => _children;

        /// <summary>
        /// Returns the live collection rather than a copy, so edits made through it reach the bound
        /// tree as well.
        /// </summary>
        public ObservableCollection<ItemBaseViewModel> GetChildrenCollection()
        {
            return _children;
        }

        public void AddChild(ItemBaseViewModel child)
        {
            // The child's ParentFolder is not set here; the caller must set it for HierarchyLevel
            // to come out right.
            _children.Add(child);
        }

        public void InsertChildAt(ItemBaseViewModel child, int index)
        {
            // The index must lie between 0 and Count; outside that range the collection throws
            // ArgumentOutOfRangeException.
            _children.Insert(index, child);
        }

        public void RemoveChild(ItemBaseViewModel child)
        {
            // Only the first occurrence is removed, and a child that is not present is ignored
            // without error.
            _children.Remove(child);
        }
    }
}
