using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Disclaimer window listing the licence agreements. When askToAgree is set the user must
    /// agree to close it as agreed; agreeing calls the agreed handler once.
    /// </summary>
    public class DisclaimerViewModel : ViewModel<IDisclaimerWindowView>
    {
        public readonly List<LicensePageViewModel> _licensePageViewModels;
        private readonly Action _agreedHandler;
        private bool _isClosed;

        public DisclaimerViewModel(IDisclaimerWindowView view, string title, Action agreedHandler, bool askToAgree,
            IEnumerable<string> agreements) : base(view)
        {
            Title = title;
            AskToAgree = askToAgree;
            _agreedHandler = agreedHandler;
            _licensePageViewModels = (agreements ?? Enumerable.Empty<string>())
                .Select(agreement => new LicensePageViewModel(agreement)).ToList();
            AgreeCommand = new SimpleCommand(o => Agree());
            CancelCommand = new SimpleCommand(o => ViewCore.Close());
        }

        public string Title { get; }

        public bool AskToAgree { get; }

        public bool HasAgreed { get; private set; }

        public IList<LicensePageViewModel> LicensePages => _licensePageViewModels;

        public ICommand AgreeCommand { get; }

        public ICommand CancelCommand { get; }

        public bool? ShowDialog()
        {
            return ViewCore.ShowDialog();
        }

        /// <summary>
        /// Completes the popup task with the agreement. The view calls this while it is closing, so
        /// it does not close the view itself and runs only once.
        /// </summary>
        public void Close()
        {
            if (_isClosed)
                return;
            _isClosed = true;
            ClosePopupWindowTaskCompletionSource.TrySetResult(HasAgreed);
        }

        private void Agree()
        {
            HasAgreed = true;
            _agreedHandler?.Invoke();
            ViewCore.Close();
        }

        public class LicensePageViewModel
        {
            public LicensePageViewModel(string text)
            {
                Text = text;
            }

            public string Text { get; }
        }
    }
}
