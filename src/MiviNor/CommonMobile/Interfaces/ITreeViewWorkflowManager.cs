/*
 * Navigation contract for tree and product screens. It opens a tree by source info or by node id,
 * and a product view by leaf info or by view model. It can also open a screen from a tool assembly
 * or a history page, and download an image by URL into a cache.
 */
namespace MiviNor.CommonMobile.Interfaces
{
    using Client.Infrastructure.ViewModels;
    using Presenters.TreeView;
    using MiviNor.Data;
    using MiviNor.Interface;
    using System.Threading.Tasks;

    public interface ITreeViewWorkflowManager
    {
        Task ShowTree(TreeItemsNodeSourceInfo treeItemsNodeSourceInfo, bool resetNavigation = false);

        void ShowTree(long treeNodeId);

        void ShowProductView(TreeItemsLeafSourceInfo treeItemsLeafSourceInfo);

        void ShowProductView(ToolItemArtworkPageViewModel viewModel);

        Task ShowScreenFromToolAssemblyCursor(IToolAssembly toolAssembly);

        Task ShowScreenFromHistoryPage(IHistoryPage cursor, IToolAssembly toolAssembly);

        Task DownloadImageToCache(string url);

    }
}
