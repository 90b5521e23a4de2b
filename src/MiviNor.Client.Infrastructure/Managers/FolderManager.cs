/*
 * Builds a folder tree of view models from a flat list of folder records, and suggests an unused
 * name for a new folder. GetFolderViewModels first wraps every record in FlatFolderViewModels,
 * then links each non-root entry to its parent found in that same flat list. Root folders are
 * collected in FolderViewModels, which the method returns. Both lists are cleared and refilled on
 * each call, so they hold fresh view model instances afterwards.
 */
#region

using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.Interface;

#endregion

namespace MiviNor.Client.Infrastructure.Managers
{
    public class FolderManager
    {
		#region Private

		/// <summary>
		/// Source records for the tree; the same list is read again on each rebuild.
		/// </summary>
		private readonly List<IFolderInfo> _folderInfos;

		protected readonly IContext Context;

		#endregion

		#region Public Properties

		/// <summary>
		/// Root folders only; nested folders are reachable through their parents' children.
		/// </summary>
		public readonly List<FolderViewModel> FolderViewModels;

		/// <summary>
		/// Every folder view model from the last rebuild, used for parent lookups by folder id.
		/// </summary>
		public readonly List<FolderViewModel> FlatFolderViewModels;

		#endregion

		#region Constructors and Destructors

		public FolderManager(IContext context, List<IFolderInfo> folderInfos)
        {
            _folderInfos = folderInfos;
            Context = context;
            FlatFolderViewModels = new List<FolderViewModel>();
            FolderViewModels = new List<FolderViewModel>();
        }

        #endregion

        #region Public Methods and Operators

        public List<FolderViewModel> GetFolderViewModels()
        {
            // Empty the list before adding anything new to it. 
            FlatFolderViewModels.Clear();

            FolderViewModels.Clear();

            // Both passes are needed: all view models must exist before linking, so a child listed
            // ahead of its parent still finds it.
            if (_folderInfos.AnyOpt())
            {
                foreach (IFolderInfo folderInfo in _folderInfos)
                {
                    var folderViewModel = new FolderViewModel(Context, folderInfo);
                    FlatFolderViewModels.Add(folderViewModel);
                }

                foreach (FolderViewModel model in FlatFolderViewModels)
                {
                    // A parent id of 0 marks a root folder.
                    if (model.FolderInfo.ParentFolderId == 0)
                    {
                        // Folder has no parent, it must be a root folder.
                        FolderViewModels.Add(model);
                    }
                    else
                    {
                        ProcessFolder(model);
                    }
                }
            }

            return FolderViewModels;
        }

        /// <summary>
        /// Substring matching counts any sibling whose title contains the candidate, and the
        /// counter climbs until nothing matches. With siblings titled NewFolder and NewFolder (1),
        /// the result is NewFolder (2).
        /// </summary>
        public static string GetNextSuggestedFolderName(List<FolderViewModel> siblingFolders)
        {
            string newFolderName = Resource.NewFolder;
            var suggestedFolderName = newFolderName;

            if (siblingFolders.AnyOpt())
            {
                // Manually adding the suffix here since its just text and shouldn't be included in the localizable resources.
                int counter = 1;
                while (siblingFolders.FirstOrDefault(x => x.Title.Contains(suggestedFolderName)) != null)
                {
                    suggestedFolderName = newFolderName + " (" + counter++ + ")";
                }
            }

            return suggestedFolderName;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A folder whose parent id matches no folder in the flat list is left unattached, so it is
        /// neither a root nor reachable in the tree.
        /// </summary>
        private void ProcessFolder(FolderViewModel folderViewModel)
        {
            if (folderViewModel == null)
            {
                return;
            }

            FolderViewModel folderToProcess = folderViewModel;

            var parentFolderViewModel =
                FlatFolderViewModels.FirstOrDefault(x => x.FolderInfo.FolderId == folderToProcess.FolderInfo.ParentFolderId);

            // The Contains check keeps the same child from being added twice to one parent.
            if (parentFolderViewModel != null && 
                !parentFolderViewModel.GetChildrenCollection().Contains(folderToProcess))
            {
                folderToProcess.ParentFolder = parentFolderViewModel;
                parentFolderViewModel.AddChild(folderToProcess);
            }
        }

        #endregion
    }
}
