/*
 * Shows a view model's formatted text in an alert dialog with an OK button. OnCreateDialog builds
 * the dialog around a padded TextView with a placeholder title, and OnModelLoadedOnUiThread, which
 * expects Dialog and DialogView to exist, fills in the title and the spannable content from the
 * model.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.MobilePresenters.Presenters.Jobs;

namespace MiviNor.UI.Droid.FinalScreens
{
    internal class TextboxDialogFragment : FragmentModelBase<TextboxDialogMobileViewModel>

    {
        /// <summary>
        /// Used by the Android runtime when it re-creates the managed wrapper for an existing Java
        /// object.
        /// </summary>
        public TextboxDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The model is wrapped in an already-completed task because the base class loads its model
        /// from a task.
        /// </summary>
        public TextboxDialogFragment(TextboxDialogMobileViewModel model) : base(Task.FromResult(model))
        {
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            InitBindingContext(LayoutInflater.From(Activity));

            var builder = new AlertDialog.Builder(Activity);

            DialogView = new TextView(Activity)
            {
                LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent),
                TextSize = 18,
            };

            // 10 dp converted to pixels, applied as padding on all four sides.
            int dpDialogPadding = ViewHelper.DpToPx(10);
            DialogView.SetPadding(dpDialogPadding, dpDialogPadding, dpDialogPadding, dpDialogPadding);

            // The empty OK handler leaves the button to just dismiss the dialog; the one-space
            // title makes AlertDialog create its title area, which Dialog.SetTitle later fills
            // with the model's title.
            builder.SetView(DialogView)
                .SetPositiveButton(MiviNor.Common.ClientLocalizableResources.Resource.OK, (s, e) => { })
                .SetTitle(" ");
            return builder.Create();
        }

        public override void OnInitialViewSetup()
        {
        }

        protected override void OnModelLoadedOnUiThread(TextboxDialogMobileViewModel model)
        {
            DataContext = model;

            Dialog.SetTitle(model.DalViewModel.Title);

            ((TextView)DialogView).SetText(ViewHelper.FormattedTextToSpannable(model.Content), TextView.BufferType.Spannable);
        }
    }
}
