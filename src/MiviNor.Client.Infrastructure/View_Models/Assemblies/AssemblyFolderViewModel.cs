/*
 * Represents a folder row in an assembly tree. It takes its name, audit fields and starting expand
 * state from an IFolderInfo and keeps child node view models in the inherited Items collection. A
 * user toggle goes through the IsExpanded setter, which saves the state through the folder data
 * provider and raises OnRowExpandStateChanged. UpdateExpandState pushes a state down the subtree
 * without either step at this level.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using Microsoft.Practices.ObjectBuilder2;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies
{
    public class AssemblyFolderViewModel : ParentViewModel
    {
        private readonly IContext _context;
        private bool _isExpanded;

        public AssemblyFolderViewModel(IContext context, IFolderInfo folderInfo, ItemOriginType targetType) : base(targetType)
        {
            _context = context;
            FolderInfo = folderInfo;
            Name = folderInfo.Name;
            // The folder stores a collapsed flag, so expanded is its negation: IsCollapsed true
            // starts the row closed.
            _isExpanded = !folderInfo.IsCollapsed;
            ImageName = "pack://application:8/MiviNorClientImageResources;component/BlackFolder.png";
        }

        public override event EventHandler OnRowExpandStateChanged;

        public IFolderInfo FolderInfo { get; private set; }

        public override string CreatedBy => FolderInfo?.CreatedBy;

        public override string ModifiedBy => FolderInfo?.ModifiedBy;

        public override DateTime? ModifiedDate => FolderInfo?.DateModified;

        public override Uri ItemImage => new Uri(ImageName);

        public override bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // The save and the event happen only when SetProperty reports an actual change.
                if (SetProperty(ref _isExpanded, value, () => IsExpanded))
                {
                    // The save runs on a background task, and provider exceptions are caught and
                    // ignored, so the UI keeps the new state either way.
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            var folderProvider = _context.GetProvider<IFolderDataProvider>();
                            // The collapsed flag is read from _isExpanded when the task runs, not
                            // when it is scheduled.
                            folderProvider?.UpdateFolder(FolderInfo.FolderId, FolderInfo.Name, !_isExpanded);
                        }
                        catch (Exception)
                        {
                        }
                    });
                    // BeginInvoke lets the setter return without waiting for handlers.
                    OnRowExpandStateChanged?.BeginInvoke(this, EventArgs.Empty, null, null);
                }
            }
        }

        public void UpdateFolderInfo(IFolderInfo folderInfo)
        {
            // Audit properties and later saves use this object; Name is left unchanged.
            FolderInfo = folderInfo;
        }

        public void AddChild(AssemblyNodeViewModel childToAdd)
        {
            if (childToAdd != null)
            {
                Items.Add(childToAdd);
            }
        }

        public void InsertChildAt(AssemblyNodeViewModel childToAdd, int insertAt)
        {
            if (childToAdd != null)
            {
                // A null child is ignored; insertAt goes straight to Insert.
                Items.Insert(insertAt, childToAdd);
            }
        }

        public void RemoveChild(AssemblyNodeViewModel childToRemove)
        {
            if (childToRemove != null)
            {
                Items.Remove(childToRemove);
            }
        }

        public override void UpdateExpandState(bool value)
        {
            Items.ForEach(i => i.UpdateExpandState(value));
            // Setting the field directly skips the setter, so nothing is saved and no row event
            // fires.
            _isExpanded = value;
            RaisePropertyChanged(() => IsExpanded);
        }

        public void RefreshName(string newName)
        {
            // Only the displayed name changes; saves still use FolderInfo.Name.
            Name = newName;
        }
    }
}
