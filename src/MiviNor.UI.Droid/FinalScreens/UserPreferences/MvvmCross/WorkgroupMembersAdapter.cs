/*
 * An adapter and row view for workgroup members. The adapter keeps the delete command given by its
 * creator and passes it to each WorkgroupMemberView it creates. A delete tap runs that command
 * with the row's current data context. Each row binds the member's pending flag to its styling,
 * and binds its label through a source path taken from WorkgroupPresenter.Model.TextBindingString.
 */
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.Data;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MiviNor.UI.Droid.FinalScreens.UserPreferences.MvvmCross
{
    internal class WorkgroupMembersAdapter : MvxAdapter
    {
        private readonly ICommand _deleteCommand;

        public WorkgroupMembersAdapter(Android.Content.Context context, IMvxAndroidBindingContext bindingContext, ICommand deleteCommand)
            : base(context, bindingContext) =>
            _deleteCommand = deleteCommand;

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId) =>
            new WorkgroupMemberView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId, _deleteCommand);
    }

    internal class WorkgroupMemberView : MvxListItemView
    {
        private readonly ICommand _deleteCommand;
        private readonly ImageView _deleteButton;
        private readonly TextView _label;

        public WorkgroupMemberView(Android.Content.Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId, ICommand deleteCommand) :
            base(context, layoutInflater, dataContext, parent, templateId)
        {
            _deleteCommand = deleteCommand;
            _deleteButton = Content.FindViewById<ImageView>(Resource.Id.workgroup_preferences_delete);
            _label = Content.FindViewById<TextView>(Resource.Id.accountPrefs_pcaccount_listitem_header);
            _deleteButton.Click += DeleteHandler;
            var set = this.CreateBindingSet<WorkgroupMemberView, WorkgroupMemberInfo>();
            set.Bind().For(v => v.BindingIsPending).To(m => m.IsPending);

            // Uses the MvvmCross "Target Source" description syntax, so TextBindingString must be
            // a valid source path on the data context. Its value then flows into the BindingText
            // setter.
            this.AddBindings(this, $"BindingText {WorkgroupPresenter.Model.TextBindingString}");
            set.Apply();
        }

        /// <summary>
        /// DataContext is read at tap time, so a recycled row deletes the member it currently
        /// shows. A null command makes the tap do nothing.
        /// </summary>
        private void DeleteHandler(object s, System.EventArgs e) =>
            _deleteCommand?.Execute(DataContext);

        public bool BindingIsPending
        {
            get => ((WorkgroupMemberInfo)DataContext).IsPending;
            // Pending members show italic gray text and the delete button is hidden. Invisible
            // rather than Gone keeps the button's space in the layout.
            set
            {
                _label.Typeface = value ? Android.Graphics.Typeface.DefaultFromStyle(Android.Graphics.TypefaceStyle.Italic) : Android.Graphics.Typeface.Default;
                _label.SetTextColor(value ? Android.Graphics.Color.Gray : Android.Graphics.Color.Black);
                _deleteButton.Visibility = value ? ViewStates.Invisible : ViewStates.Visible;
            }
        }

        public string BindingText
        {
            get => _label.Text;
            set => _label.Text = value;
        }

        /// <summary>
        /// Detaches the delete handler before base disposal so the button no longer refers to this
        /// row's handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_deleteButton != null)
                _deleteButton.Click -= DeleteHandler;
            base.Dispose(disposing);
        }
    }
}
