/*
 * Keeps the back and forward history for the mobile navigation bar. Forward history lives in
 * static lists shared by all instances. Each public constructor records its page as the current
 * view and sets up the back and forward handlers. The shared TransitionTypeManager tells a new
 * model whether it was reached by a back or forward step, or by ordinary navigation, which clears
 * the forward history.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.CommonMobile.Models
{
    public class NavigationBarModel
    {
        private static readonly List<Action> _forwardActions = new List<Action>();
        private static readonly List<Action> _backwardActions = new List<Action>();

        public static TransitionTypeManager TransitionManager { get; private set; }

        static NavigationBarModel()
        {
            TransitionManager = new TransitionTypeManager();
        }

        public static Action RefreshCurrentView { get; set; }
        public Action RefreshCurrentPage { get; set; }

        public bool NewUINavigation { get; internal set; } 
        public bool ShowBackAndForward { get { return !NewUINavigation; } }

        /// <summary>
        /// used to clear navigation history 
        /// </summary>
        public static void ClearForwardActions()
        {
            _forwardActions.Clear();
        }

        public static void ClearBackwardActions()
        {
            _backwardActions.Clear();
        }

        public bool IsBackActive { get { return BackPressed != null; } }

        public Action BackPressed { get; set; }

        public bool IsForwardActive { get { return ForwardPressed != null; } }

        public Action ForwardPressed { get; set; }

        public List<NavigationBarItem> Items { get; private set; }

        /// <summary>
        /// Builds a model with no handlers, so back and forward stay inactive and the shared
        /// history is left untouched.
        /// </summary>
        internal NavigationBarModel()
        {
            Items = new List<NavigationBarItem>();
        }

        public NavigationBarModel(Action currentPage)
        {
            if (currentPage == null)
            {
                throw new InvalidOperationException("currentPage action cannot be null");
            }

            // Any arrival other than a back or forward step discards the forward history.
            if (TransitionManager.TransitionTypeForNavigationBar != TransitionTypeForNavigationBar.Forward
                && TransitionManager.TransitionTypeForNavigationBar != TransitionTypeForNavigationBar.Back)
            {
                ClearForwardActions();
            }
            

            RefreshCurrentView = currentPage;
            RefreshCurrentPage = currentPage;

            // The transition is reset after the check, so the next model sees Normal unless a back
            // or forward press marks it again.
            TransitionManager.ResetTransitionTypeForNavigationBar();

            BackPressed = () =>
            {
                if (!IsBackActive) return;

                TransitionManager.GoBack();

                //the current page is put in the forward action
                _forwardActions.Insert(0, RefreshCurrentView);

                //to refresh the content the it a new action we take the before last action

                Items[Items.Count - 2].Click();
            };
        

            ForwardPressed = _defaultForwardAction = () =>
            {
                if (!IsForwardActive || _forwardActions.Count == 0) return;

                // The front of the list is the page that BackPressed inserted most recently.
                Action action = _forwardActions[0];
                _forwardActions.RemoveAt(0);

                // The transition is marked before the action runs, so a model constructed during
                // that action keeps the forward history.
                TransitionManager.GoForward();

                action.Invoke();
            };

            Items = new List<NavigationBarItem>();
        }

        private System.Action _defaultForwardAction;
    }
}
