/*
 * Holds the display state of one tree item and routes its clicks to a handler set inside the
 * assembly. Click runs the OnClick delegate and passes any exception to the bootstrapper's handler
 * and, when set, its trace handler instead of letting it escape. This includes the null reference
 * error thrown when no handler was assigned. The hierarchical subclass adds a list of nested
 * children and a root flag.
 */
using System;
using System.Collections.Generic;
using MiviNor.CommonMobile.Helpers;
using MiviNor.MobilePresenters.Branding;
using MiviNor.MobilePresenters.Presenters.TreeView.Models;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
    public class SingleTreeItemModel : ISingleTreeItemModel
    {
        public long Id { get; internal set; }
        public object Model { get; set; }
        public string Title { get; set; }
        public bool IsBold { get; set; }
        public string Image { get; set; }
        public long ChildrenCount { get; set; }
        public void Click()
        {
            try
            {
                OnClick(this);
            }
            catch (Exception e)
            {
                Bootstrapper.HandleException(e);
                Bootstrapper.WriteTraceHandler?.Invoke(e);
            }
        }
        public IBranding Branding { get; internal set; }
        internal Action<SingleTreeItemModel> OnClick { get; set; }
        public bool IsTerminalNode { get; internal set; }
        public bool IsSelected { get; internal set; }
        public bool Enabled { get; internal set; }
        public IList<long> ChildrenIds { get; internal set; } 
        public OverlayImage OverlayImage1 { get; internal set; }
        public OverlayImage OverlayImage2 { get; internal set; }
        public OverlayImage OverlayImage3 { get; internal set; }

        /// <summary>
        /// Items are enabled unless something later sets Enabled to false.
        /// </summary>
        public SingleTreeItemModel()
        {
            Enabled = true;
        }
    }

    public class HierarchicalSingleTreeItemModel : SingleTreeItemModel
    {
        /// <summary>
        /// Each child is itself hierarchical, so the list can form a tree of any depth.
        /// </summary>
        public List<HierarchicalSingleTreeItemModel> Children { get; set; }
        public bool IsRootNode { get; set; } //workaround to display the brand root tree node correctly
    }
}
