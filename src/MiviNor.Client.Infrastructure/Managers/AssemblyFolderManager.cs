/*
 * Builds a tree of folder and assembly view models from flat folder records and a flat assembly
 * list, and returns its top level as an observable collection. GetAssembliesCollection has to run
 * first: it rebuilds the folder tree through CreateFolderViewModel and ProcessFolder, hangs each
 * assembly under its folder and keeps the root collection that AddNewFolderViewModel and
 * GetAssembliesInFolder later read. FlatFolderViewModels holds folders of every depth and serves
 * as the lookup by folder id, while FolderViewModels holds only folders whose parent id is zero.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.Enumerations.Shop;

namespace MiviNor.Client.Infrastructure.Managers
{
    public class AssemblyFolderManager
    {
        private readonly IList<AssemblyViewModel> _toolAssemblyViewModels;

        private readonly IList<IFolderInfo> _folderInfos;

        private readonly IContext _context;

        private readonly ItemOriginType _itemOriginType;

        /// <summary>
        /// Top-level folders only, refilled on each GetAssembliesCollection call.
        /// </summary>
        public readonly List<AssemblyFolderViewModel> FolderViewModels;

        /// <summary>
        /// Every folder built from the folder infos, at any depth, plus child folders added later
        /// through AddNewFolderViewModel; used to resolve parent ids.
        /// </summary>
        public readonly List<AssemblyFolderViewModel> FlatFolderViewModels;

        /// <summary>
        /// Root of the displayed tree; stays null until GetAssembliesCollection is called.
        /// </summary>
        private ObservableCollection<AssemblyNodeViewModel> _assemblyFolderCollection;

        public AssemblyFolderManager(IContext context, IList<AssemblyViewModel> toolAssemblies,
            IList<IFolderInfo> folderInfos, ItemOriginType itemOriginType)
        {
            _context = context;
            _toolAssemblyViewModels = toolAssemblies;
            _folderInfos = folderInfos;
            FolderViewModels = new List<AssemblyFolderViewModel>();
            FlatFolderViewModels = new List<AssemblyFolderViewModel>();
            _itemOriginType = itemOriginType;
        }

        public ObservableCollection<AssemblyNodeViewModel> GetAssembliesCollection()
        {
            _assemblyFolderCollection = new ObservableCollection<AssemblyNodeViewModel>();
            CreateFolderViewModel();

            // Root order is top-level folders by newest ModifiedDate first, then root assemblies
            // appended after them in their list order.
            FolderViewModels.OrderByDescending(p => p.ModifiedDate).ForEach(x => _assemblyFolderCollection.Add(x));

            _toolAssemblyViewModels.ForEach(tavm =>
                                            {
                                                if (tavm.ParentFolderId == 0)
                                                {
                                                    _assemblyFolderCollection.Add(tavm);
                                                }
                                                else
                                                {
                                                    // An assembly whose parent id matches no folder is
                                                    // added nowhere, so it does not appear in the tree.
                                                    var folder = FlatFolderViewModels.FirstOrDefault(x => x.FolderInfo.FolderId == tavm.ParentFolderId);
                                                    if (folder != null)
                                                    {
                                                        folder.Items.Add(tavm);
                                                        tavm.ParentFolder = folder;
                                                    }
                                                }
                                            });

            return _assemblyFolderCollection;
        }

        public void AddNewFolderViewModel(IFolderInfo newFolderInfo, AssemblyFolderViewModel parentFolderViewModel)
        {
            var folderViewModel = new AssemblyFolderViewModel(_context, newFolderInfo, _itemOriginType);
            if (parentFolderViewModel == null)
            {
                // Index 0 puts the new root folder at the top of the list.
                _assemblyFolderCollection.Insert(0, folderViewModel);
            }
            else
            {
                folderViewModel.ParentFolder = parentFolderViewModel;
                // A new child folder is registered in the flat list so assemblies or folders can
                // later be found under it by id.
                parentFolderViewModel.InsertChildAt(folderViewModel, 0);
                FlatFolderViewModels.Add(folderViewModel);
            }
        }

        private void CreateFolderViewModel()
        {
            FlatFolderViewModels.Clear();
            FolderViewModels.Clear();

            if (!_folderInfos.AnyOpt()) return;

            // Every folder is created in a first pass so the parent lookup in the second pass
            // works whatever order the folder infos come in.
            foreach (var folderInfo in _folderInfos)
            {
                var folder = new AssemblyFolderViewModel(_context, folderInfo, _itemOriginType);
                FlatFolderViewModels.Add(folder);
            }
                

            foreach (var folderViewModel in FlatFolderViewModels)
            {
                if (folderViewModel.FolderInfo.ParentFolderId != 0)
                {
                    // A folder whose parent id matches no folder is neither attached nor added to
                    // FolderViewModels, so it is left out of the tree.
                    ProcessFolder(folderViewModel);
                }
                else
                {
                    FolderViewModels.Add(folderViewModel);
                }
            }
        }
        public static string GetNextSuggestedFolderName(List<AssemblyFolderViewModel> siblingFolders)
        {
            var baseName = Resource.NewFolder;
            var suggestedFolderName = baseName;
            if (!siblingFolders.AnyOpt()) return baseName;

            var nameOccurrence = 1;
            // Matching uses Contains, not equality: with base name B and siblings named B and B
            // (1), the loop tries B, then B (1), both found, and returns B (2).
            while (siblingFolders.FirstOrDefault(x => x.Name.Contains(suggestedFolderName)) != null)
            {
                suggestedFolderName = baseName + " (" + nameOccurrence++ + ")";
            }
            return suggestedFolderName;
        }

        private void ProcessFolder(AssemblyFolderViewModel folderViewModel)
        {
            if (folderViewModel == null)
            {
                return;
            }
            var folderToProcess = folderViewModel;
            var parentFolder = FlatFolderViewModels.FirstOrDefault(x => x.FolderInfo.FolderId == folderToProcess.FolderInfo.ParentFolderId);
            // The Items check stops the same folder being added to its parent twice.
            if (parentFolder != null && !parentFolder.Items.Contains(folderToProcess))
            {
                folderToProcess.ParentFolder = parentFolder;
                parentFolder.AddChild(folderToProcess);
            }
        }
        public List<AssemblyViewModel> GetAssembliesInFolder(AssemblyFolderViewModel folderViewModel)
        {
            var assemblies = new List<AssemblyViewModel>();
            // A null folder means search from the root collection, so GetAssembliesCollection must
            // have run beforehand.
            FindAssembliesRecursively(folderViewModel == null ? _assemblyFolderCollection : folderViewModel.Items, assemblies);
            return assemblies;
        }

        /// <summary>
        /// Depth-first walk that collects assemblies in the order they are met and descends into
        /// each folder's Items; nodes of other types are skipped.
        /// </summary>
        private void FindAssembliesRecursively(ObservableCollection<AssemblyNodeViewModel> children, List<AssemblyViewModel> assemblies)
        {
            foreach (var child in children)
            {
                var assemblyViewModel = child as AssemblyViewModel;
                var folderViewModel = child as AssemblyFolderViewModel;
                if (assemblyViewModel != null)
                {
                    assemblies.Add(assemblyViewModel);
                }
                else if (folderViewModel != null)
                {
                    FindAssembliesRecursively(folderViewModel.Items, assemblies);
                }
            }
        }
    }
}
