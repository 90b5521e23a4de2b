using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Interface;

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
    }
}
