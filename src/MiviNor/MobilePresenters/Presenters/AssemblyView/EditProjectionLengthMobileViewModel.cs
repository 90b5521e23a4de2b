/*
 * Wraps an EditProjectionLengthViewModel for the mobile projection-length dialog. The constructor
 * builds Default and Refresh menu buttons that call into the wrapped model. It keeps the Refresh
 * button's Enabled flag in step with RefreshCommand.CanExecute, both on the command's change event
 * and on slider Value changes. DalPropertyChanged forwards model changes: a new range is
 * re-subscribed, a new catalog list is copied and re-announced, and a new tool id re-raises
 * SelectedCatalogNumber. Subscriptions are undone through _unsubscribePropertyChanged, and Close
 * shuts the dialog through the popup service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor._Stubs;

namespace MiviNor.MobilePresenters.Presenters.AssemblyView
{
    public class EditProjectionLengthMobileViewModel : ModelBase, IClosingAwareModel, IModelWithDalViewModel
    {
        private readonly IWindowPopupService _popupService;

        public IAsyncEnabledViewModel DalViewModel { get; }
        public EditProjectionLengthViewModel DalModel { get; set; }

        public List<ButtonWithImageModel> Menu { get; internal set; }
        public ButtonWithImageModel RefreshButton { get; set; }
        public ButtonWithImageModel DefaultButton { get; set; }
        public List<KeyValuePair<long, string>> CatalogNumbers { get; set; }
        /// <summary>
        /// A non-zero key here overrides the model's selection in SelectedCatalogNumber; the
        /// default value means no override.
        /// </summary>
        private KeyValuePair<long, string> _forcedCatalogNumber = default(KeyValuePair<long, string>);

        public KeyValuePair<long, string> SelectedCatalogNumber
        {
            // The override wins while its key is non-zero or while there is no model; otherwise
            // the model's selected pair is returned. The setter writes straight to the model.
            get => _forcedCatalogNumber.Key != 0 || DalModel == null ? _forcedCatalogNumber : DalModel.SelectedToolItemKeyValuePair;
            set => DalModel.SelectedToolItemKeyValuePair = value;
        }

        private ISliderRange _projectionRangeCached;
        private ISliderRange ProjectionLengthRangeCached
        {
            // Setting the range moves the PropertyChanged handler from the old range to the new
            // one, so only the current range can trigger a button refresh; null just detaches.
            set
            {
                if (_projectionRangeCached != null)
                {
                    _projectionRangeCached.PropertyChanged -= ProjectionLengthRange_PropertyChanged;
                }

                _projectionRangeCached = value;

                if (_projectionRangeCached != null)
                {
                    _projectionRangeCached.PropertyChanged += ProjectionLengthRange_PropertyChanged;
                }
            }
        }

        private void ProjectionLengthRange_PropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ISliderRange.Value))
            {
                RefreshCommandOnCanExecuteChanged(null, null);
            }
        }

        public EditProjectionLengthMobileViewModel(EditProjectionLengthViewModel editProjectionLengthViewModel, IWindowPopupService popupService)
        {
            _popupService = popupService;
            DalModel = editProjectionLengthViewModel;
            DalViewModel = editProjectionLengthViewModel;

            RefreshButton = new ButtonWithImageModel(Consts.GetDesktopIconPath("refresh.png"), "Save Changes and Refresh Graphics Window", () =>
            {
                DalModel.RefreshCommand.Execute(null);
                return Task.CompletedTask;
            }) { VerticalBarVisible = false };

            DefaultButton = new ButtonWithImageModel(Consts.GetDesktopIconPath("rotate.png"), Resource.FeedsAndSpeedsDefault, () =>
            {
                DalModel.OnDefault();
                return Task.CompletedTask;
            })
            {
                Enabled = true
            };

            Menu = new List<ButtonWithImageModel>
            {
                DefaultButton,
                RefreshButton
            };

            // Each subscription made here is paired with an undo step on
            // _unsubscribePropertyChanged, which detaches both the range handler and the command
            // handler.
            ProjectionLengthRangeCached = DalModel.ProjectionLengthRange;
            _unsubscribePropertyChanged += () => ProjectionLengthRangeCached = null;

            editProjectionLengthViewModel.RefreshCommand.CanExecuteChanged += RefreshCommandOnCanExecuteChanged;
            _unsubscribePropertyChanged += () => editProjectionLengthViewModel.RefreshCommand.CanExecuteChanged -= RefreshCommandOnCanExecuteChanged;

            // Called once directly so the Refresh button starts with the command's current
            // CanExecute state rather than waiting for the first change event.
            RefreshCommandOnCanExecuteChanged(null, null);

            // The catalog numbers are copied into a new list, so later model changes reach it only
            // through the CatalogNumbers branch of DalPropertyChanged.
            CatalogNumbers = DalModel.CatalogNumbers.ToList();

            SubscribeToDalModelPropertyChanged(editProjectionLengthViewModel);
        }

        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            base.DalPropertyChanged(sender, args);

            if (args.PropertyName == nameof(EditProjectionLengthViewModel.ProjectionLengthRange))
            {
                ProjectionLengthRangeCached = DalModel.ProjectionLengthRange;
            }
            else if (args.PropertyName == nameof(EditProjectionLengthViewModel.CatalogNumbers))
            {
                CatalogNumbers = DalModel.CatalogNumbers.ToList();
                OnPropertyChanged(nameof(CatalogNumbers));

                // When the selection is not the first entry, including when it is missing and
                // IndexOf gives -1, the first entry is raised briefly and then the real selection,
                // so a bound picker re-reads the value after its items were replaced. An empty
                // list skips this step.
                if (CatalogNumbers.Count > 0 && CatalogNumbers.IndexOf(DalModel.SelectedToolItemKeyValuePair) != 0)
                {
                    // Example: with entries A and B and the model on B, SelectedCatalogNumber
                    // first reads A, then reads B once the override is cleared.
                    _forcedCatalogNumber = CatalogNumbers[0];
                    OnPropertyChanged(nameof(SelectedCatalogNumber));
                    _forcedCatalogNumber = default(KeyValuePair<long, string>);
                    OnPropertyChanged(nameof(SelectedCatalogNumber));
                }
            }
            else if (args.PropertyName == nameof(EditProjectionLengthViewModel.SelectedToolItemId))
            {
                OnPropertyChanged(nameof(SelectedCatalogNumber));
            }
        }

        public string ImageResourceName
        {
            get
            {
                // Manual input mode selects the offset variant of the dialog image.
                if (DalModel.IsManualInputMode)
                {
                    return "editprojectionlengthdialog_offset";
                }
                else
                {
                    return "editprojectionlengthdialog";
                }
            }
        }

        private void RefreshCommandOnCanExecuteChanged(object sender, EventArgs eventArgs)
        {
            // The button mirrors CanExecute with a null parameter, and this is re-evaluated after
            // each slider Value change as well as on the command's own event.
            RefreshButton.Enabled = DalModel.RefreshCommand.CanExecute(null);
        }

        public override Task Close()
        {
            // The dialog is closed through the popup service using the wrapped model before the
            // base close runs.
            _popupService.CloseDialog(DalViewModel);
            return base.Close();
        }
    }
}
