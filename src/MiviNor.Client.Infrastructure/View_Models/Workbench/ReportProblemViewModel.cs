/*
 * Runs the report-a-problem dialog: the user enters a description and, if the picker is shown, a
 * category, and sending passes the category, text and additional info to a handler supplied by the
 * caller. The handler runs through ExecuteAsync; an empty or whitespace result counts as success,
 * clearing IsCanceled and closing the dialog through the dispatcher, while any other string
 * becomes ErrorMessage. PartialConstructor and PartialClose add and remove a PropertyChanged
 * listener that re-raises SendButtonEnabled and SelectedReportProblemMobile when their inputs
 * change, so those notifications flow only between the two calls.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace MiviNor.Client.Infrastructure.View_Models.Workbench
{
    public class ReportProblemViewModel : AsyncEnabledViewModel
    {
        private SimpleCommand _sendCommand;
        private string _problemDescription;
        private readonly Func<ReportProblemEnum, string, List<string>, string> _sendCommandHandler;
        private string _errorMessage;
        private ReportProblemEnum _selectedReportProblemEnumItem;
        
        private readonly IDispatcherContext _dispatcherContext;
        private readonly IWindowPopupService _windowService;

        /// <summary>
        /// Same rule as the command's can-execute, exposed for binding; it is re-raised by hand
        /// because it has no backing field.
        /// </summary>
        public bool SendButtonEnabled => CanSend(null);
        public KeyValuePair<ReportProblemEnum, string> SelectedReportProblemMobile
        {
            // NotSelected has no entry in ReportProblemEnumItems, so in that state this returns a
            // default pair whose Value is null.
            get { return ReportProblemEnumItems.FirstOrDefault(x => x.Key == SelectedReportProblemEnumItem); }
            set
            {
                // The dependents of SelectedReportProblemEnumItem are also notified here directly.
                SelectedReportProblemEnumItem = value.Key;
                // With the listener attached, setting SelectedReportProblemEnumItem already raised
                // these two names, so they fire twice.
                RaisePropertyChanged(nameof(SelectedReportProblemMobile));
                RaisePropertyChanged(nameof(SendButtonEnabled));
            }
        }
        
        public override void PartialConstructor()
        {
            base.PartialConstructor();
            PropertyChanged += OnPropertyChanged;
        }

        public override void PartialClose()
        {
            base.PartialClose();
            PropertyChanged -= OnPropertyChanged;
        }

        /// <summary>
        /// Maps each input property to the computed properties that depend on it; other property
        /// names are ignored.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ProblemDescription))
            {
                RaisePropertyChanged(nameof(SendButtonEnabled));
                return;
            }

            if (e.PropertyName == nameof(SelectedReportProblemEnumItem))
            {
                RaisePropertyChanged(nameof(SelectedReportProblemMobile));
                RaisePropertyChanged(nameof(SendButtonEnabled));
            }
        }

        /// <summary>
        /// CanSend doubles as the can-execute predicate, so the button state and the command agree.
        /// </summary>
        public SimpleCommand SendCommand => _sendCommand ?? (_sendCommand = new SimpleCommand(OnSendCommand, CanSend));

        public string ProblemDescription
        {
            get { return _problemDescription; }
            set { this.SetProperty(ref this._problemDescription, value, () => ProblemDescription); }
        }

        public List<string> AdditionalInfosSource { get; }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { this.SetProperty(ref this._errorMessage, value, () => ErrorMessage); }
        }

        public bool IsCanceled { get; private set; }

        /// <summary>
        /// A new two-entry dictionary is built on every read; NotSelected is never offered as a
        /// choice.
        /// </summary>
        public Dictionary<ReportProblemEnum, string> ReportProblemEnumItems => new Dictionary<ReportProblemEnum, string>
        {
            { ReportProblemEnum.MiviNorBugOrTechnicalProblem, Resource.ReportProblem },
            { ReportProblemEnum.Request3dModel, Resource.Request3dModel },
        };

        public bool IsReportProblemEnumsVisible { get; }
        public ReportProblemEnum SelectedReportProblemEnumItem
        {
            get { return _selectedReportProblemEnumItem; }
            set { this.SetProperty(ref this._selectedReportProblemEnumItem, value, () => SelectedReportProblemEnumItem); }
        }

        public ReportProblemViewModel(
	        List<string> additionalInfo,
	        Func<ReportProblemEnum,
	        string,
	        List<string>,
	        string> sendCommandHandler,
	        IDispatcherContext dispatcherContext,
	        IWindowPopupService windowPopupService,
            bool isReportProblemEnumVisible)
	    {
            AdditionalInfosSource = additionalInfo;
            _sendCommandHandler = sendCommandHandler;
	        _dispatcherContext = dispatcherContext;
	        _windowService = windowPopupService;
	        // Stays true unless a send succeeds, so closing the dialog any other way reads as
	        // canceled.
	        IsCanceled = true;
            IsReportProblemEnumsVisible = isReportProblemEnumVisible;
	    }

	    private void OnSendCommand(object obj)
	    {
            // Without a handler the command does nothing and leaves ErrorMessage as it was.
            if (_sendCommandHandler == null)
            {
                return;
            }
            // Earlier errors are cleared and the state reset before each attempt.
            ErrorMessage = null;
            IsCanceled = true;
		    CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

            // When the picker is hidden the user cannot choose, so an unset category is sent as a
            // bug or technical problem.
            if (SelectedReportProblemEnumItem == ReportProblemEnum.NotSelected) SelectedReportProblemEnumItem = ReportProblemEnum.MiviNorBugOrTechnicalProblem;

            // The handler reads the properties when it runs, and the callback treats its returned
            // string as the outcome, with the sending message passed last.
            this.ExecuteAsync(cancellationTokenSource.Token,
			    () => _sendCommandHandler(SelectedReportProblemEnumItem, ProblemDescription, AdditionalInfosSource),
			    (tok, result) =>
			    {
				    if (result.IsNullOrEmptyOrWhiteSpace())
				    {
					    IsCanceled = false;

					    // Closing goes through BeginInvoke so the dialog is closed on the
					    // dispatcher rather than directly from the callback.
					    _dispatcherContext.BeginInvoke(() =>
						    _windowService.CloseDialog(this));
					    return;
				    }
				    // A non-blank result is shown as the error and the dialog stays open for
				    // another try.
				    ErrorMessage = result;
			    },
			    Resource.SendingTheProblem);
	    }

	    private bool CanSend(object obj)
	    {
            if (!IsReportProblemEnumsVisible)
		    {
			    // With the picker hidden, either a non-blank description or any additional info is
			    // enough; a description of "  " with an empty list gives false.
			    return (!ProblemDescription.IsNullOrEmptyOrWhiteSpace() || AdditionalInfosSource.AnyOpt());
		    }

		    // With the picker shown, a category other than NotSelected is needed as well.
		    return (!ProblemDescription.IsNullOrEmptyOrWhiteSpace() || AdditionalInfosSource.AnyOpt()) && SelectedReportProblemEnumItem != ReportProblemEnum.NotSelected;
	    }
    }
}
