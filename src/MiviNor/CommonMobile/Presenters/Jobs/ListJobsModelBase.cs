/*
 * Base presentation model for job lists shown as a spreadsheet with a menu of image buttons,
 * wrapping a data-layer view model of type T. It tracks one active row. Each row gets a click
 * action from PostProcessSpreadSheetRow that routes the click into ActiveRow. ActiveRow deselects
 * the previous row and calls the OnActiveJobChanged hook before notifying. Subclasses override
 * OnItemDoubleTap, GetPromptText, LastRefreshedDateTime and IsItemsSourceEmpty; the defaults do
 * nothing or return empty, null or false.
 */
using MiviNor.CommonMobile.Presenters.ProductView;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor._Stubs;

namespace MiviNor.CommonMobile.Presenters.Jobs
{
    public class ListJobsModelBase<T> : ModelBase, IListJobsModelBase, IModelWithDalViewModel where T : IAsyncEnabledViewModel
    {
        protected readonly IWorkflowAggregator _workflowAggregator;

        private SpreadSheetRow _activeRow;
        private SpreadSheetModel spreadSheet;

        public IUser User { get; private set; }

        public SpreadSheetModel SpreadSheet
        {
            get { return spreadSheet; }
            internal set
            {
                spreadSheet = value;
                OnPropertyChanged(nameof(SpreadSheet));
            }
        }

        public List<ButtonWithImageModel> Menu { get; internal set; }

        public NavigationBarModel NavigationBarModel { get; set; }

        public SpreadSheetRow ActiveRow
        {
            get { return _activeRow; }
            set
            {
                // Equals tolerates nulls, so assigning the current row again, or null when nothing
                // is active, neither deselects anything nor fires the hook.
                if (Equals(value, _activeRow)) return;

                // Only the previous row's IsSelected is cleared here; the new row's flag is left
                // to whoever selected it.
                if (_activeRow != null)
                {
                    _activeRow.IsSelected = false;
                }

                _activeRow = value;
                // The hook runs before PropertyChanged, so subclass state is updated before
                // bindings re-read ActiveRow.
                OnActiveJobChanged();
                OnPropertyChanged(nameof(ActiveRow));
            }
        }

        protected virtual void OnActiveJobChanged()
        {
        }

        public virtual bool IsItemsSourceEmpty
        {
            get; set;
        }

        public ListJobsModelBase(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
            IsItemsSourceEmpty = false;
        }

        /// <summary>
        /// Attaches the job to the row and makes a click on the row set it as ActiveRow; overrides
        /// should call base to keep that selection behaviour.
        /// </summary>
        protected virtual void PostProcessSpreadSheetRow(SpreadSheetRow row, IJob job)
        {
            row.Model = job;

            row.ClickAction = x =>
            {
                ActiveRow = x;
                return TaskHelper.CompletedTask;
            };
        }

        public virtual DateTime? LastRefreshedDateTime => null;

        public bool PromptUserToLogIn { get; internal set; }

        public virtual Task OnItemDoubleTap()
        {
            return TaskHelper.CompletedTask;
        }

        public void ShowPromptUserToLogIn()
        {
            _workflowAggregator.ShowSignInPopupAndRedirectToStartScreenIfSucceeded();
        }

        public virtual string GetPromptText()
        {
            return string.Empty;
        }

        #region IModelWithDalViewModel Implementation

        /// <summary>
        /// Exposes the typed DalViewModel through the non-generic interface by casting it to the
        /// stub interface type.
        /// </summary>
        _Stubs.IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => (IAsyncEnabledViewModel)DalViewModel;

        public virtual T DalViewModel
        {
            get;
            set;
        }

        #endregion
    }
}
