using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Serializable.Api;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface;
using MiviNor.Data.ProductTree;
using MiviNor.Interface;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.View_Models.Machining
{
    /// <summary>
    /// One row of a tool advisor result: a tool item or assembly found by the rule evaluation.
    /// The display values start as those of the evaluated tool and may be overwritten.
    /// </summary>
    public class ResultItemViewModel : NotifyObject
    {
        protected string _operationName;
        private bool _isSelected;
        private string _customerPartNumber;
        private ShowGlobalAvailabilityViewModel _showGlobalAvailability;
        private PreferredItemViewModel _preferredToolInfo;
        private SimpleCommand _detailsToolCommand;
        private Data.ToolItem _toolItem;

        public ResultItemViewModel(ResultItemViewModel parent, IRuleEvalutionToolInfo dataObject,
            MachiningOperationViewModel parentOperation, int? itemIndex)
        {
            Parent = parent;
            DataObject = dataObject;
            ParentOperation = parentOperation;
            ItemIndex = itemIndex;
            _operationName = parentOperation?.OperationName;
            ToolName = dataObject.ToolName;
            CatalogNumber = dataObject.CatalogNumber;
            OrderNumber = dataObject.OrderNumber;
            Grade = dataObject.Grade;
            ImageName = dataObject.ImageName;
        }

        public ResultItemViewModel Parent { get; }

        public IRuleEvalutionToolInfo DataObject { get; }

        public MachiningOperationViewModel ParentOperation { get; }

        /// <summary>
        /// Rank position of the result, starting at 1.
        /// </summary>
        public int? ItemIndex { get; }

        /// <summary>
        /// Depth of the row in the result tree: assemblies 0, their tool items 1.
        /// </summary>
        public virtual int Level => Parent == null ? 0 : Parent.Level + 1;

        public string OperationName => _operationName;

        public string ToolName { get; set; }

        public string CatalogNumber { get; set; }

        public string OrderNumber { get; set; }

        public string Grade { get; set; }

        public string ImageName { get; set; }

        public Dictionary<string, IResultItemProperty> Properties => DataObject.Properties;

        /// <summary>The evaluated tool as a catalog item (for its new-tool status); built on first read.</summary>
        public Data.ToolItem ToolItem => _toolItem ?? (_toolItem =
            new Data.ToolItem(null) { Item = new ItemBase(DataObject.ObjectId), Name = ToolName, ImageName = ImageName });

        public string CustomerPartNumber
        {
            get { return _customerPartNumber; }
            set { SetProperty(ref _customerPartNumber, value, nameof(CustomerPartNumber)); }
        }

        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value, nameof(IsSelected)); }
        }
    
        /// <summary>
        /// Only top-level rows (assemblies) take a selection.
        /// </summary>
        public virtual bool IsSelectable => Level == 0;

        /// <summary>Set by the owner of the row when the tool has a status to show.</summary>
        public virtual bool IsStatusVisible { get; set; }

        /// <summary>Text the status column filters on.</summary>
        public string StatusFilter { get; set; }

        public bool IsMyToolsAvailable => DataObject.IsInMyTools;

        public string MyToolsFilter => DataObject.MyToolsFilter;

        /// <summary>
        /// Details are shown through the product tree, so they need the node the tool hangs under.
        /// </summary>
        public bool IsDetailsCommandAvailable => DataObject.DetailsId > 0;

        public SimpleCommand DetailsToolCommand => _detailsToolCommand ?? (_detailsToolCommand = new SimpleCommand(ShowDetails, p => IsDetailsCommandAvailable));

        /// <summary>Availability of the evaluated tool in the selected brand; built on first read.</summary>
        public ShowGlobalAvailabilityViewModel ShowGlobalAvailability => _showGlobalAvailability ?? (_showGlobalAvailability =
            new ShowGlobalAvailabilityViewModel(DataObject.ObjectId, OrderNumber, CatalogNumber, ClientBranding.Instance.SelectedBrand.Brand,
                ClientBranding.Instance.SelectedBrand.CanShowPreferredTools));

        /// <summary>Where the tool is preferred; asked of the brand's provider on first read.</summary>
        public PreferredItemViewModel PreferredToolInfo
        {
            get
            {
                if (_preferredToolInfo == null)
                {
                    var brand = ClientBranding.Instance.SelectedBrand.Brand;
                    List<IPreferredItemLocation> locations = null;
                    var provider = ApplicationObjectsProvider.Instance.Get<IApplicationContext>().GetProvider<IToolItemsProvider>(brand);
                    var isPreferred = ClientBranding.Instance.SelectedBrand.CanShowPreferredTools && provider.IsToolItemPreferred(brand, DataObject.ObjectId, ref locations);
                    _preferredToolInfo = new PreferredItemViewModel(isPreferred, locations);
                }

                return _preferredToolInfo;
            }
        }

        private void ShowDetails(object obj)
        {
            var brand = ClientBranding.Instance.SelectedBrand.Brand;
            ApplicationObjectsProvider.Instance.Get<IActivity>().SearchActions.DisplayToolItemDetails(
                new BrandedNodeId(DataObject.ObjectId, brand), new BrandedNodeId(DataObject.DetailsId, brand));
        }
    }
}
