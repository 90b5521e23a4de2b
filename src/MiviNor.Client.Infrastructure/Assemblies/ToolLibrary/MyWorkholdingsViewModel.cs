using MiviNor.Interface;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.User;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Activities;

namespace MiviNor.Client.Infrastructure.Assemblies.ToolLibrary
{
    /// <summary>
    /// My workholdings view model
    /// </summary>
    public class MyWorkholdingsViewModel : ToolLibraryViewModel
    {
        #region Constructor

        /// <summary>
        /// Create an instance of MyWorkholdingsViewModel
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="activity">Activity</param>
        /// <param name="selectedAssemblyId">Selected Assembly Id</param>
        /// <param name="isToolView">True, default value, if the view model instance is created for tool view</param>
        public MyWorkholdingsViewModel(IContext context, IActivity activity, long selectedAssemblyId, bool isToolView = true)
            : base(context, activity, ToolLibraryType.MyWorkholdings, selectedAssemblyId, isToolView, true)
        {
        }

        #endregion

        #region IViewModel Implementations

        /// <summary>
        /// Enter page
        /// </summary>
        /// <param name="obj">Page parameter object</param>
        public override void Enter(object obj)
        {
            // The page view is recorded on every entry, before loading starts, so it counts even
            // if loading fails.
            AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(AnalyticsActivityName.MyWorkholdingsToolView, null, null);

            // Subscribing on each Enter and unsubscribing in Leave keeps one handler attached;
            // entering twice without leaving would run the refresh twice per load.
            OnOperationSuccessfullyCompleted += OnLoadToolAssembliesCompleted;
            LoadToolLibraryAssembliesAsyc(true, Resource.LoadingList);
        }

        /// <summary>
        /// Leave page
        /// </summary>
        public override void Leave()
        {
            OnOperationSuccessfullyCompleted -= OnLoadToolAssembliesCompleted;
        }

        /// <summary>
        /// Handles the completion of loading the tool library assemblies.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="args">Arguments for this event</param>
        private void OnLoadToolAssembliesCompleted(object sender, System.EventArgs args)
        {
            // Only the emptiness flag is raised here, so the empty-list state shown on screen
            // matches the loaded assemblies.
            RaisePropertyChanged(() => IsItemsSourceEmpty);
            // Asks WPF to recheck command CanExecute states, since commands may depend on the list
            // that just finished loading.
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        #endregion
    }
}
