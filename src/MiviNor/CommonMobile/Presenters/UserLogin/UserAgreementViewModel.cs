/*
 * Pages through license-agreement URLs for the user to read and, on the splash screen, to accept.
 * One constructor loads pending agreements from the account controller on the splash screen, or
 * all agreements elsewhere. The other constructor takes the page texts of a disclaimer view model
 * and is never on the splash screen. Next and Previous move a page index and re-raise the
 * dependent properties. Ok registers the agreements when they are accepted on the splash screen,
 * then completes the dialog task.
 */
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Enumerations.User;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.CommonMobile.Presenters.UserLogin
{
    public class UserAgreementViewModel : ModelBase
    {
        public string Title { get; }
        public bool IsOnSplashScreen { get; private set; }
        /// <summary>
        /// Throws when the list is empty, because index 0 is then out of range.
        /// </summary>
        public string CurrentLicenseUrl => _urls[_currentPage];

        private readonly List<string> _urls = new List<string>();
        public IEnumerable<string> AllLicences => _urls;

        /// <summary>
        /// Navigation shows only for two or more URLs, and both buttons share the same visibility.
        /// </summary>
        public bool IsNextVisible => _urls.Count > 1;
        public bool IsPreviousVisible => IsNextVisible;

        /// <summary>
        /// Example with three URLs: at index 0 only Next is enabled, and at index 2 only Previous
        /// is.
        /// </summary>
        public bool IsNextEnabled => _currentPage < _urls.Count - 1;
        public bool IsPreviousEnabled => _currentPage > 0;

        public void NextPressed()
        {
            if (!IsNextEnabled) return;
            _currentPage++;
            NotifyAllProperties();
        }

        public void PreviousPressed()
        {
            if (!IsPreviousEnabled) return;
            _currentPage--;
            NotifyAllProperties();
        }

        public bool IsAgreementSigned
        {
            get => _isAgreementSigned;
            set
            {
                _isAgreementSigned = value;
                OnPropertyChanged(nameof(IsAgreementSigned));
                OnPropertyChanged(nameof(IsOkEnabled));
            }
        }

        /// <summary>
        /// Agreements are registered only on the splash screen with the box ticked. The dialog task
        /// is completed in every case, and TrySetResult ignores a second completion.
        /// </summary>
        public void Ok()
        {
            if (IsOnSplashScreen && IsAgreementSigned)
            {
                DisclaimerHandler.RegisterMiviNorAgreement();
                var applicationConfiguration = ApplicationObjectsProvider.Instance.Get<ApplicationConfiguration>();
                // Brand agreements are skipped for the VelnonorAdvanced label.
                if (applicationConfiguration.AppIdentity.PrivateLabel != ClientAppPrivateLabel.VelnonorAdvanced)
                {
                    DisclaimerHandler.RegisterBrandsAgreement(applicationConfiguration.BrandList);
                }
            }
            _dialogFinishedSource.TrySetResult(true);
        }

        public bool IsAgreementSignedVisible => IsOnSplashScreen;

        /// <summary>
        /// Off the splash screen Ok is always enabled. On it, the agreement must be ticked and the
        /// last page shown, for example index 2 of three URLs. With no URLs, Count - 1 is -1, so Ok
        /// stays disabled.
        /// </summary>
        public bool IsOkEnabled
        {
            get
            {
                if (!IsOnSplashScreen) return true;
                return IsAgreementSigned && _currentPage == _urls.Count - 1;
            }
        }

        /// <summary>
        /// Called after each page change; IsAgreementSigned raises its own notifications from its
        /// setter.
        /// </summary>
        private void NotifyAllProperties()
        {
            OnPropertyChanged(nameof(IsNextEnabled));
            OnPropertyChanged(nameof(IsPreviousEnabled));
            OnPropertyChanged(nameof(IsNextVisible));
            OnPropertyChanged(nameof(IsPreviousVisible));
            OnPropertyChanged(nameof(CurrentLicenseUrl));
            OnPropertyChanged(nameof(IsOkEnabled));
        }



        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly TaskCompletionSource<bool> _dialogFinishedSource;
        private int _currentPage;
        private bool _isAgreementSigned;

        public UserAgreementViewModel(
            IWorkflowAggregator workflowAggregator, 
            UserAccountController userAccountController,
            TaskCompletionSource<bool> dialogFinishedSource, 
            bool isOnSplashScreen)
        {
            _workflowAggregator = workflowAggregator;
            _dialogFinishedSource = dialogFinishedSource;
            Title = Resource.Disclaimer;
            IsOnSplashScreen = isOnSplashScreen;
            
            // Pending agreements are fetched even off the splash screen, where the full list then
            // replaces them.
            IList<string> urls = userAccountController.GetPendingLicenseAgreements();
            
            if (!IsOnSplashScreen)
            {
                urls = userAccountController.GetAllLicenceAgreements().ToList();
            }
            
            // Duplicate URLs are dropped before storing.
            _urls.AddRange(urls.Distinct());
        }

        public UserAgreementViewModel(IWorkflowAggregator workflowAggregator, DisclaimerViewModel dalViewModel)
        {
            _workflowAggregator = workflowAggregator;
            _dialogFinishedSource = dalViewModel.ClosePopupWindowTaskCompletionSource;
            Title = dalViewModel.Title;
            IsOnSplashScreen = false;
            // Each license page's Text becomes one entry, and here duplicates are not removed.
            _urls.AddRange(dalViewModel._licensePageViewModels.Select(lpvm => lpvm.Text));
        }
    }
}
