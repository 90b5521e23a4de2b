/*
 * Wraps one industry solution tree node for display. Its name, description and enabled state come
 * from the source info it is given, and its folder icon is looked up through the image cache
 * service. Pressing the node reports the current page and this node to an optional parent
 * callback, then records the node in the handle's navigation history. Services are resolved from
 * the context once, in the constructor.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Interface;
using MiviNor.Interface.IndustrySolution;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.View_Models.IndustrySolution
{
    public class IndustrySolutionNodeViewModel : ViewModelBase
    {
        private readonly IIndustrySolutionHandle _industrySolutionHandle;
        private readonly IIndustrySolutionSourceInfo _industrySolutionSourceInfo;
        private ICommand _nodePressedCommand;
        private Uri _imageName;
        private readonly IImageCacheService _imageService;
        private readonly IDispatcherContext _dispatcherContext;
        private readonly IContext _context;

        public string Name => _industrySolutionSourceInfo.Name;

        /// <summary>
        /// An application-wide configuration switch enables every node. Without it, the node must
        /// be enabled in its source info and have at least one child node. The configuration is
        /// fetched on each read; if it is null, the source info decides.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                var currentConfiguration = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>();
                if (currentConfiguration != null && currentConfiguration.EnableAllIndustrySolutionNodes)
                {
                    return true;
                }
                return _industrySolutionSourceInfo.IsEnabled && _industrySolutionSourceInfo.IndustrySolutionTreeNode.NodeCount > 0;
            }
        }

        public string Description => _industrySolutionSourceInfo.Description;

        /// <summary>
        /// The first read with no image starts the lookup and returns whatever _imageName holds at
        /// that moment. The value arrives later through the setter, which raises the change
        /// notification. While no URI is found, every read repeats the lookup.
        /// </summary>
        public Uri ImageName
        {
            get
            {
                if (_imageName == null)
                {
                    LoadImageAsync();
                }
                return _imageName;
            }
            set { SetProperty(ref _imageName, value, () => ImageName); }
        }

        /// <summary>
        /// The command is created on first access and reused after that.
        /// </summary>
        public ICommand NodePressedCommand => _nodePressedCommand ?? (_nodePressedCommand = new SimpleCommand(FetchItems));

        private bool _isLastSelected;

        public bool IsLastSelected
        {
            get { return _isLastSelected; }
            set { SetProperty(ref _isLastSelected, value, () => IsLastSelected); }
        }

        public IIndustrySolutionSourceInfo IndustrySolutionSourceInfo => _industrySolutionSourceInfo;
        /// <summary>
        /// Optional parent callback that receives the node id of the handle's current page and then
        /// this node's id.
        /// </summary>
        private readonly Action<long, long> _setLastSelectedNode;

        /// <summary>
        /// The callback runs only when the handle's Pointer is an IIndustrySolutionSourceInfo. The
        /// history page is added in every case.
        /// </summary>
        private void FetchItems(object obj)
        {
            if (_setLastSelectedNode != null)
            {
                if (_industrySolutionHandle.Pointer is IIndustrySolutionSourceInfo pointer)
                {
                    _setLastSelectedNode.Invoke(pointer.NodeId, _industrySolutionSourceInfo.NodeId);
                }
            }

            _industrySolutionHandle.CurrentNavigationHistory.AddHistoryPage(_industrySolutionSourceInfo, false);
        }

        /// <summary>
        /// Nothing is posted when no URI is found, so _imageName stays null.
        /// </summary>
        public void LoadImageAsync()
        {
            // The lookup always uses the MiviNor brand. Only the assignment is posted to the
            // dispatcher, so the change notification is raised there.
            var uri = _imageService.FindSynchronous(_industrySolutionSourceInfo.ImageName, ImageType.FolderIcon, Enum.Brand.MiviNor);

            if (uri != null)
            {
                _dispatcherContext.BeginInvoke(false, () =>
                {
                    ImageName = uri;
                });
            }
        }

        /// <summary>
        /// actionForParent may be null, in which case pressing the node only adds the history page.
        /// </summary>
        public IndustrySolutionNodeViewModel(IContext context, IIndustrySolutionSourceInfo sourceInfo, IIndustrySolutionHandle industrySolutionHandle, Action<long, long> actionForParent = null)
        {
            _context = context;
            _industrySolutionSourceInfo = sourceInfo;
            _industrySolutionHandle = industrySolutionHandle;
            _imageService = _context.Get<IImageCacheService>();
            _dispatcherContext = _context.Get<IDispatcherContext>();
            _setLastSelectedNode = actionForParent;
        }
    }
}
