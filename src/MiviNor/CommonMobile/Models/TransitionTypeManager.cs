/*
 * Tracks the kind of the last navigation transition, separately for the navigation bar and for the
 * view. NavigationBarModel sets it on back and forward presses and reads it to decide whether to
 * keep the forward history.
 */
using MiviNor.CommonMobile.Helpers;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Common.Core;

namespace MiviNor.CommonMobile.Models
{
    public class TransitionTypeManager
    {
        public TransitionTypeForNavigationBar TransitionTypeForNavigationBar { get; private set; }
        public TransitionTypeForView TransitionTypeForView { get; private set; }

        public TransitionTypeManager()
        {
            TransitionTypeForNavigationBar = TransitionTypeForNavigationBar.Normal;
            TransitionTypeForView = TransitionTypeForView.Normal;
        }

        /// <summary>
        /// Each reset clears only its own side and leaves the other transition type as it was.
        /// </summary>
        public void ResetTransitionTypeForNavigationBar()
        {
            TransitionTypeForNavigationBar = TransitionTypeForNavigationBar.Normal;
        }

        public void ResetTransitionTypeForView()
        {
            TransitionTypeForView = TransitionTypeForView.Normal;
        }

        public void GoNormal()
        {
            TransitionTypeForView = TransitionTypeForView.Normal;
            TransitionTypeForNavigationBar = TransitionTypeForNavigationBar.Normal;
        }

        /// <summary>
        /// Resets both sides to Normal first, then marks only the view as going deeper, so the bar
        /// stays Normal.
        /// </summary>
        public void GoDeepInTree()
        {
            GoNormal();
            TransitionTypeForView = TransitionTypeForView.DeepInTree;
        }

        public void GoForward()
        {
            TransitionTypeForView = TransitionTypeForView.Forward;
            TransitionTypeForNavigationBar = TransitionTypeForNavigationBar.Forward;
        }

        public void GoBack()
        {
            TransitionTypeForView = TransitionTypeForView.Back;
            TransitionTypeForNavigationBar = TransitionTypeForNavigationBar.Back;
        }
    }
}
