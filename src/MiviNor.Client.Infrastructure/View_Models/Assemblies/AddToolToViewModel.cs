/*
 * Shows the user's jobs other than the current one, listed on Enter, and lets the user pick a
 * target. ConfirmCommand is enabled only while a job is picked and no work is running; it runs the
 * action's add or copy in the background. When that succeeds, the result goes back to the action
 * and the dialog is closed through the window popup service. Leave signals cancellation on the
 * token of the last confirm.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;
using MiviNor._Stubs;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies
{
    /// <summary>
    /// Dialog listing the user's other jobs. Confirming hands the selected job to the action,
    /// which adds (or, for a copy, copies) the tools into it and reports the outcome.
    /// </summary>
    public class AddToolToViewModel : AsyncEnabledViewModel, IAddToolToViewModel
    {
        private readonly IContext _context;
        /// <summary>
        /// This only picks the caption and the wait message; whether tools are copied or added is
        /// up to the action.
        /// </summary>
        private readonly bool _isCopy;
        private readonly IAddToolToJobAction _addToolToJobAction;
        private JobItemViewModel _selectedJob;
        private ICommand _confirmCommand;

        public AddToolToViewModel(IContext context, IActivity activity, bool isCopy, IAddToolToJobAction addToolToJobAction)
        {
            _context = context;
            _isCopy = isCopy;
            _addToolToJobAction = addToolToJobAction;
            Jobs = new ObservableCollection<ItemBaseViewModel>();
        }

        public ObservableCollection<ItemBaseViewModel> Jobs { get; }

        public string Caption => _isCopy ? Resource.CopyTo : Resource.AddTo;

        public string MessageForUser => Resource.CopyToolUserMessage;

        /// <summary>
        /// Checking IsBusy keeps a second confirm from starting while one is running.
        /// </summary>
        public bool CanExecuteConfirm => _selectedJob != null && !IsBusy;

        public JobItemViewModel SelectedJob
        {
            get { return _selectedJob; }
            set
            {
                if (SetProperty(ref _selectedJob, value, nameof(SelectedJob)))
                {
                    RaisePropertyChanged(nameof(CanExecuteConfirm));
                }
            }
        }

        /// <summary>
        /// The command is created on first use and then reused.
        /// </summary>
        public ICommand ConfirmCommand => _confirmCommand ?? (_confirmCommand = new SimpleCommand(o => Confirm(), o => CanExecuteConfirm));

        /// <summary>
        /// Lists every job of the user except the current one.
        /// </summary>
        public void Enter(object obj)
        {
            var imageCacheService = _context.Get<IImageCacheService>();
            // The list is rebuilt on each Enter, so entering again does not duplicate rows.
            Jobs.Clear();
            foreach (var job in _context.GetUser().Jobs.Where(j => !j.IsCurrent))
            {
                Jobs.Add(new JobItemViewModel(job, imageCacheService, _context));
            }
            RaisePropertyChanged(nameof(Jobs));
        }

        public void Leave()
        {
            // The null check covers leaving before any confirm has run.
            _cancellationTokenSource?.Cancel();
        }

        private void Confirm()
        {
            // The job is read before the background work starts, so changing the selection
            // afterwards does not change the target.
            var targetJob = _selectedJob.Job;
            // Each confirm gets a new source, and this is the one Leave cancels.
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                () => _addToolToJobAction.PerformAddOrCopyOperation(targetJob),
                (token, result) =>
                {
                    // This runs only when PerformAddOrCopyOperation did not throw; on a throw
                    // ExecuteAsync logs the exception, clears IsBusy, and leaves the dialog open.
                    _addToolToJobAction.AfterAddOrCopyOperation(result, targetJob);
                    // If the context returns no popup service, the ?. skips the call and nothing
                    // is closed.
                    _context.Get<IWindowPopupService>()?.CloseDialog(this);
                },
                _isCopy ? Resource.Copying : Resource.AddingItemsToJob);
        }
    }
}
