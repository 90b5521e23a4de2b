/*
 * Mobile wrapper around a change-password view model. After Initialize subscribes to the wrapped
 * model's property changes, each change either copies the overlay flag into IsBusy or rebuilds the
 * wrapped model's Error text from its per-property validation.
 */
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using System.ComponentModel;
using MiviNor._Stubs;

namespace MiviNor.CommonMobile.Presenters.UserLogin
{
	public class ChangePasswordMobileViewModel : ModelBase, IModelWithDalViewModel
	{	    
        public Models.NavigationBarModel NavigationBarModel => null;
	    public ChangePasswordViewModel DalViewModel { get; set; }

        public void Initialize(ChangePasswordViewModel dalViewModel)
		{
			DalViewModel = dalViewModel;
            SubscribeToDalModelPropertyChanged(DalViewModel);
        }

        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs arg3)
        {
            base.DalPropertyChanged(sender, arg3);
            // An overlay change only switches the busy state and skips validation.
            if (arg3.PropertyName == nameof(ChangePasswordViewModel.IsOverlayVisible))
            {
                IsBusy = DalViewModel.IsOverlayVisible;
                return;
            }

            // Returning early on Error and ErrorMessage matters: raising Error below would
            // otherwise re-enter this handler and loop.
            if (arg3.PropertyName == nameof(DalViewModel.Error) || arg3.PropertyName == nameof(ChangePasswordViewModel.ErrorMessage))
                return;

            // Only ConfirmNewPassword is validated, through the model's string indexer, where a
            // non-empty result is an error message. Several errors would be joined by newlines,
            // and with none Error ends as "".
            string[] propertiesToValidate = new[] { nameof(DalViewModel.ConfirmNewPassword) };

            DalViewModel.Error = null;
            string summary = "";
            foreach (string propertyName in propertiesToValidate)
            {
                string error = DalViewModel[propertyName];
                if (!string.IsNullOrEmpty(error))
                {
                    if (!string.IsNullOrEmpty(summary)) summary += System.Environment.NewLine;
                    summary += error;
                }
            }

            DalViewModel.Error = summary;
            DalViewModel.RaisePropertyChanged(nameof(DalViewModel.Error));
        }


        /// <summary>
        /// The explicit interface member returns null, not the typed DalViewModel.
        /// </summary>
        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => null;
	}
}
