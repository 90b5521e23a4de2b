/*
 * Tree view model that also carries a list of hierarchical item models, each able to hold its own
 * nested children.
 */
using System.Collections.Generic;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Branding;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
    public class HierarchicalTreeViewModel : TreeViewModel
    {
        public List<HierarchicalSingleTreeItemModel> HierarchicalItems { get; set; } 
    }
}
