/*
 * Implements IFeatureSequenceTabModel with settable header, description, spreadsheet and button
 * text, a loading task that is already complete, and button and dispose actions that do nothing.
 * Tabs built from one shared list act as a group: SwitchToThisTab clears IsActive on every
 * FeatureSequenceTabModelStub in that list and then sets it on the caller, so at most one of them
 * is active when all changes go through it. IsActive raises property-changed only on a real
 * change, so bound views react just to the switch.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.ToolAdvisor;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MiviNor.CommonMobile.Stubs
{
    public class FeatureSequenceTabModelStub : ModelBase, IFeatureSequenceTabModel
    {
        #region Fields

        /// <summary>
        /// Shared list of sibling tabs, held by reference from the creator; only entries of this
        /// concrete type are touched when switching.
        /// </summary>
        private readonly IList<IFeatureSequenceTabModel> _allTabs;
        private bool _isActive;

        #endregion

        #region Constructors

        public FeatureSequenceTabModelStub(IList<IFeatureSequenceTabModel> allTabs)
        {
            // Loading counts as already finished, so anything awaiting LoadingTask continues at
            // once.
            this.LoadingTask = TaskHelper.CompletedTask;
            this._allTabs = allTabs;
            this.AlternativeChoicesButtonVisible = true;
        }

        #endregion

        #region Events

        public event System.EventHandler TabActivated;

        #endregion

        #region Public Properties

        public bool IsActive
        {
            get { return this._isActive; }
            set
            {
                // Equal values return early so no notification is raised, e.g. setting false on an
                // already inactive tab raises nothing.
                if (value.Equals(this._isActive))
                {
                    return;
                }

                this._isActive = value;
                this.OnPropertyChanged();
            }
        }

        public string Header { get; set; }

        public string Description { get; set; }

        public SpreadSheetModel SpreadSheet { get; set; }

        public string AlternativeChoicesButtonText { get; set; }
        public bool AlternativeChoicesButtonVisible { get; set; }

        #endregion

        #region Protected Methods

        protected virtual void OnTabActivated()
        {
            var handler = this.TabActivated;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }

        #endregion

        #region Public Methods

        public void SwitchToThisTab()
        {
            // OfType skips entries of other IFeatureSequenceTabModel implementations, so those
            // keep their own active state.
            foreach (FeatureSequenceTabModelStub tab in _allTabs.OfType<FeatureSequenceTabModelStub>())
            {
                tab.IsActive = false;
            }

            this.IsActive = true;
            this.OnPropertyChanged("IsActive");
        }

        public void ExecuteAlternativeChoicesButton()
        {
        }

        public override string LoadingMessage => Resource.LoadingData;

        /// <summary>
        /// Created once per instance and not completed in this class; callers can complete or await
        /// it.
        /// </summary>
        public TaskCompletionSource<bool> LoadingTabTableTask { get; } = new TaskCompletionSource<bool>();

        #endregion

        public void Dispose()
        {
        }
    }
}
