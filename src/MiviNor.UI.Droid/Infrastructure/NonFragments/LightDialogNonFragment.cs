/*
 * Shows a view as a dialog by attaching it inside the activity's dialog container and registering
 * it there, and hides it by detaching on the dispatcher.
 */
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Common.Core;

namespace MiviNor.UI.Droid.Infrastructure.NonFragments
{
    public abstract class LightDialogNonFragment : NonFragment, IDialogNonFragment
    {
        protected readonly NonFragmentDialogLayout DialogContainer;
        protected readonly IDispatcherContext DispatcherContext;

        protected LightDialogNonFragment(MainActivity lifecycleProvider)
            : base(lifecycleProvider)
        {
            // The container is looked up by id in the activity's layout, so that layout must
            // contain the dialog view.
            DialogContainer = lifecycleProvider.FindViewById<NonFragmentDialogLayout>(Resource.Id.dialog);
            DispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();
        }

        public virtual void Show()
        {
            Attach(DialogContainer);
            DialogContainer.SetViewFragment(View, this);
        }

        public virtual void Hide()
        {
            // Detach runs later through the dispatcher, not within this call, so the view is still
            // attached when Hide returns.
            DispatcherContext.BeginInvoke(Detach);
        }

        public bool DismissOnTouchOutside { get; protected set; }
    }
}
