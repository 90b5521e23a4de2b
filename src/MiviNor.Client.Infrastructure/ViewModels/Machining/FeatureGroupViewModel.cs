/*
 * Presents one feature source as a pressable tree node whose name, image and enabled state are
 * read straight from the source info. Pressing it first reports the node pair to the parent, if a
 * callback was given, and then adds the source info as a page to the assembly's current navigation
 * history.
 */
using System;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// A node of the machining feature tree. Pressing it opens the node in the assembly's
    /// navigation and tells the list which node was picked last.
    /// </summary>
    public class FeatureGroupViewModel : NotifyObject
    {
        private readonly IToolAssembly _assembly;
        /// <summary>
        /// Called with the node id of the assembly's current pointer first and this node's id
        /// second; when null, the report is skipped.
        /// </summary>
        private readonly Action<long, long> _setLastSelectedNode;
        private ICommand _toolPressedCommand;
        private bool _isLastSelected;

        public FeatureGroupViewModel(IFeatureSourceInfo sourceInfo, IToolAssembly assembly, Action<long, long> actionForParent = null)
        {
            SourceInfo = sourceInfo;
            _assembly = assembly;
            _setLastSelectedNode = actionForParent;
        }

        public IFeatureSourceInfo SourceInfo { get; }

        public string Name => SourceInfo.Name;

        public int ImageId => SourceInfo.ImageId;

        public bool IsEnabled => !SourceInfo.IsDisabled;

        public bool IsLastSelected
        {
            get { return _isLastSelected; }
            set { SetProperty(ref _isLastSelected, value, nameof(IsLastSelected)); }
        }

        /// <summary>
        /// The command can run only while the source info is not disabled.
        /// </summary>
        public ICommand ToolPressedCommand => _toolPressedCommand ?? (_toolPressedCommand = new SimpleCommand(p =>
        {
            // The report needs the pointer's NodeId, so a pointer that is not an ISourceInfo skips
            // the report while navigation still goes ahead.
            var listing = _assembly.Pointer as ISourceInfo;
            if (_setLastSelectedNode != null && listing != null)
            {
                _setLastSelectedNode.Invoke(listing.NodeId, SourceInfo.NodeId);
            }
            _assembly.CurrentNavigationHistory.AddHistoryPage(SourceInfo);
        }, p => IsEnabled));
    }
}
