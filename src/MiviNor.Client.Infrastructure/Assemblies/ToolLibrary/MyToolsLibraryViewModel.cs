/*
 * Specializes the shared tool library view for the user's own tool assemblies and adds a
 * feeds-and-speeds command for the selected assembly. Enter records a page view, subscribes to the
 * base class's completion event and starts loading the list. Leave removes that subscription, so
 * the two must be called in pairs or the handler is added more than once. Showing feeds and speeds
 * runs the display inside the base class's tool lock and may reload the list for shared
 * assemblies. The command's availability check can start a background data request and re-query
 * itself when that request succeeds.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.View_Models.Feeds;
using ClrLocRes = MiviNor.Common.ClientLocalizableResources.Resource;
using MiviNor.Enumerations.Enum;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.User;
using MiviNor.Client.Infrastructure.Analytics;

namespace MiviNor.Client.Infrastructure.Assemblies.ToolLibrary
{
    public class MyToolsLibraryViewModel : ToolLibraryViewModel
    {
        private SimpleCommand _feedsAndSpeedsCommand;

        #region Commands
        public SimpleCommand FeedsAndSpeedsCommand
        {
            // Created once on first access. CanShowFeedsAndSpeeds is its can-execute check, and
            // that check may start a data request as a side effect.
            get { return _feedsAndSpeedsCommand ?? (_feedsAndSpeedsCommand = new SimpleCommand(ShowFeedsAndSpeeds, CanShowFeedsAndSpeeds)); }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Fixes the library type to ToolLibrary and passes true for the base constructor's last
        /// flag. isToolView defaults to true.
        /// </summary>
        public MyToolsLibraryViewModel(IContext context, Activities.IActivity activity, long selectedAssemblyId, bool isToolView = true)
            : base(context, activity, ToolLibraryType.ToolLibrary, selectedAssemblyId, isToolView, true)
        {
        }
        #endregion

        #region Helper functions
        private void DisplayFeedsAndSpeeds(IToolAssembly assembly)
        {
            var dataModel = assembly.FeedsAndSpeedsDataModel;
            // An assembly without a feeds-and-speeds data model shows nothing.
            if (dataModel == null)
            {
                return;
            }

            // The view model is built from the data model's product group together with the
            // assembly itself.
            var feedsSpeedContainerViewModel = FeedsSpeedsViewModelHelper.
                CreateFeedsAndSpeedsViewModel(dataModel.ProductGroup, assembly);
            feedsSpeedContainerViewModel.Show();
        }

        private void ShowFeedsAndSpeeds(object obj)
        {
            var assembly = SelectedAssembly;

            if (assembly != null)
            {
                var context = GetDispatcherContext();

                // A new token source replaces the inherited field on every run, so each run gets
                // its own token.
                _cancellationTokenSource = new CancellationTokenSource();
                var token = _cancellationTokenSource.Token;

                // ExecuteAsync runs LockTool for the assembly. The callback handed to LockTool
                // switches to the dispatcher to clear the busy flag and open the view, and then
                // returns _isSuccessful as its result.
                ExecuteAsync(token,
                    () => LockTool(assembly, () =>
                    {
                        context.Invoke(() =>
                        {
                            IsBusy = false;
                            DisplayFeedsAndSpeeds(assembly);
                        });
                        return _isSuccessful;
                    }),
                    (tok, result) =>
                    {
                        // After the operation, the list is reloaded with the refreshing text only
                        // when the user has a workgroup and the assembly is shared.
                        if (GetUser().WorkgroupId != null && assembly.Info.IsShared == true)
                        {
                            context.BeginInvoke(() => LoadToolLibraryAssembliesAsyc(true, ClrLocRes.RefreshingList));
                        }
                    },
                    string.Empty, () => HandleException(assembly));
            }
        }

        private bool CanShowFeedsAndSpeeds(object obj)
        {
            var assembly = SelectedAssembly;

            // No selection disables the command.
            if (assembly == null)
            {
                return false;
            }
            else if (assembly.IsFeedsAndSpeedsDataAvailable)
            {
                // Data that is already loaded enables the command at once.
                return true;
            }
            else if (!assembly.IsFeedsAndSpeedsCalculationRequired)
            {
                // Missing data that needs no calculation keeps the command disabled.
                return false;
            }
            // Otherwise the data is requested in the background, and any exception counts as a
            // failed request. On success, CanExecuteChanged is raised on the dispatcher, so this
            // check runs again and can see the loaded data.
            Task.Run(() =>
            {
                try
                {
                    return assembly.RequestFeedsAndSpeedsData();
                }
                catch (Exception)
                {
                    return false;
                }
            }).ContinueWith((task) =>
            {
                if (task.Result)
                {
                    GetDispatcherContext().BeginInvoke(() =>
                    {
                        FeedsAndSpeedsCommand.RaiseCanExecuteChanged();
                    });
                }
            });

            // Answers with the current state straight away, without waiting for the request
            // started above.
            return assembly.IsFeedsAndSpeedsDataAvailable;
        }

        public override void Enter(object obj)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(Enumerations.Mcd.AnalyticsActivityName.LaunchMyToolAssemblies, null);
            // The handler is removed again in Leave. Entering twice without leaving would attach
            // it twice, so each load would fire it twice.
            OnOperationSuccessfullyCompleted += OnLoadToolAssembliesCompleted;
            // Loads with the loading text. ShowFeedsAndSpeeds reuses the same loader with the
            // refreshing text.
            LoadToolLibraryAssembliesAsyc(true, ClrLocRes.LoadingList);
        }

        public override void Leave()
        {
            OnOperationSuccessfullyCompleted -= OnLoadToolAssembliesCompleted;
        }

        private void OnLoadToolAssembliesCompleted(object sender, EventArgs args)
        {
            // After each completed operation, the empty-list state is re-notified.
            // InvalidateRequerySuggested makes WPF re-evaluate every command that is bound through
            // CommandManager.
            RaisePropertyChanged(() => IsItemsSourceEmpty);
            CommandManager.InvalidateRequerySuggested();
        }


        #endregion

    }
}
