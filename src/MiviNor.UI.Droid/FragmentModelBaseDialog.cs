/*
 * Hosts a model that is already available in an AlertDialog, wrapping it in a completed task for
 * the base class. OnCreateDialog inflates the subclass's layout through the binding context into
 * DialogView, sets the title, and lets the subclass add buttons. It then registers itself as the
 * show listener so that OnDialogShow runs once the dialog appears.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.MobilePresenters.Presenters;
using MiviNor.UI.Droid.Infrastructure;

namespace MiviNor.UI.Droid
{
    internal abstract class FragmentModelBaseDialog<T> : FragmentModelBase<T>, IDialogInterfaceOnShowListener
        where T : class
    {
        protected FragmentModelBaseDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        protected FragmentModelBaseDialog(T model) 
            : base(Task.FromResult(model), null)
        {
        }
        protected abstract int DialogLayoutResource { get; }
        protected abstract string DialogTitle { get; }
        
        protected abstract void SetDialogButtons(AlertDialog.Builder builder);

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);
            DialogView = AndroidBindingContext.BindingInflate(DialogLayoutResource, null);
            builder.SetView(DialogView).SetTitle(DialogTitle);
            SetDialogButtons(builder);
            var dlg = (Dialog)builder.Create();
            dlg.SetOnShowListener(this);
            return dlg;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // When OnCreateDialog has set DialogView, null is returned so the base does not
            // inflate a second view.
            return DialogView != null? null : base.OnCreateView(inflater, container, savedInstanceState);
        }
        protected abstract void OnDialogShow(AlertDialog dialog);
        public void OnShow(IDialogInterface dialog)
        {
            // The cast holds because OnCreateDialog builds the dialog with AlertDialog.Builder.
            OnDialogShow((AlertDialog) dialog);
        }
    }
}
