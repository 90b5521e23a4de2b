/*
 * Produces an editable customer part number cell for assembly nodes whose part number and row are
 * both writable, and a plain string cell for every other row.
 */
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using System;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    public class CustomerPartNumberTemplateSelector : ICellTemplateSelector
    {
        private readonly WeakReference _modelWrapperForLoadingTask;
        public bool CanRegenerateOnPropertyChange => true;

        public CustomerPartNumberTemplateSelector(ModelBase modelWrapperForLoadingTask)
        {

            _modelWrapperForLoadingTask = new WeakReference(modelWrapperForLoadingTask);
        }

        public CellModelBase GetCellFor(SpreadSheetRow spreadSheetRow, NotifyObject row, object columnValue)
        {

            var assemblyNodeViewModel = row as AssemblyNodeViewModel;
            if (assemblyNodeViewModel != null && !assemblyNodeViewModel.IsPartNumberReadOnly && !assemblyNodeViewModel.IsReadOnly)
            {
                return new EditableCellModel<string>(() => assemblyNodeViewModel.CustomerPartNumber, x =>
                {
                    // The editor reads and writes the node's property directly. Committing an
                    // empty value over a null or empty part number is ignored.
                    if (string.IsNullOrEmpty(x) && string.IsNullOrEmpty(assemblyNodeViewModel.CustomerPartNumber))
                        return;
                    assemblyNodeViewModel.CustomerPartNumber = x;
                }
                );
            }
            return new StringCellModel(columnValue);
        }

    }
}
