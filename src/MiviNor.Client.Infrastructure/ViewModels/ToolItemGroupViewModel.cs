using System;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// A node of the tool tree. Pressing it opens the node in the assembly's navigation and
    /// tells the parent list which node was picked last.
    /// </summary>
    public class ToolItemGroupViewModel : ViewModelBase
    {
        private readonly IContext _context;
        private readonly bool _showChildCount;
        private readonly IToolAssembly _toolAssembly;
        private readonly Action<long, long> _setLastSelectedNode;
        private ICommand _toolPressedCommand;
        private Uri _imageName;
        private bool _isLastSelected;

        /// <summary>
        /// Node without data, used as the holder of root nodes.
        /// </summary>
        public ToolItemGroupViewModel(IContext context)
        {
            _context = context;
        }

        public ToolItemGroupViewModel(IContext context, IToolsSourceInfo toolsSourceInfo, bool showChildCount,
            IToolAssembly toolAssembly, bool isNewItem, Action<long, long> actionForParent = null)
        {
            _context = context;
            ToolsSourceInfo = toolsSourceInfo;
            _showChildCount = showChildCount;
            _toolAssembly = toolAssembly;
            IsNewItem = isNewItem;
            _setLastSelectedNode = actionForParent;
        }

        public IToolsSourceInfo ToolsSourceInfo { get; }

        public string Name => ToolsSourceInfo?.Name;

        public string SecondaryName => ToolsSourceInfo?.SecondaryName;

        public bool IsNewItem { get; }

        /// <summary>
        /// The number of children in brackets, e.g. "[12]"; empty when counts are not shown.
        /// </summary>
        public string ChildCount => _showChildCount && ToolsSourceInfo != null ? "[" + ToolsSourceInfo.ChildCount + "]" : string.Empty;

        public Uri ImageName
        {
            get
            {
                if (_imageName == null && ToolsSourceInfo != null && !string.IsNullOrEmpty(ToolsSourceInfo.ImageName))
                {
                    _imageName = _context.Get<IImageCacheService>()?.FindSynchronous(ToolsSourceInfo.ImageName, ImageType.FolderIcon, ToolsSourceInfo.Brand);
                }
                return _imageName;
            }
        }

        public bool IsLastSelected
        {
            get { return _isLastSelected; }
            set { SetProperty(ref _isLastSelected, value, nameof(IsLastSelected)); }
        }

        public ICommand ToolPressedCommand => _toolPressedCommand ?? (_toolPressedCommand = new SimpleCommand(OnToolPressed));

        private void OnToolPressed(object parameter)
        {
            // The page listing this node is read before the node is opened, so the recorded
            // pair is (listing page, this node).
            var listing = _toolAssembly.Pointer as ISourceInfo;
            if (_setLastSelectedNode != null && listing != null)
            {
                _setLastSelectedNode.Invoke(listing.NodeId, ToolsSourceInfo.NodeId);
            }
            _toolAssembly.CurrentNavigationHistory.AddHistoryPage(ToolsSourceInfo);
        }
    }
}
