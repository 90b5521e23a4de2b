/*
 * Wraps a model-driven non-fragment in dialog chrome. On the first Show it inflates a dialog decor
 * layout with a light dialog theme. Each Show then resets the title and buttons, adds the decor to
 * the container with the subclass's layout params, registers it, and attaches the content view
 * inside the decor's custom area. Subclasses choose the size through DialogLayoutParams, for
 * example one of the small or large presets. Hide detaches and removes the decor on the
 * dispatcher, and the next Show reuses it without inflating again.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using Android.Widget;
using ModelBase = MiviNor.MobilePresenters.Models.UiModelsBase.ModelBase;

namespace MiviNor.UI.Droid.Infrastructure.NonFragments
{
    abstract class ModelDialogNonFragment<T> : ModelNonFragment<T>, IDialogNonFragment where T : class
    {
        private readonly INonFragmentContainer _dialogContainer;
        private ViewGroup _dialogDecor;
        private ViewGroup _dialogContent;

        protected abstract FrameLayout.LayoutParams DialogLayoutParams { get; }

        /// <summary>
        /// Uses the activity's dialog container, found by id, and the activity itself as the
        /// lifecycle provider.
        /// </summary>
        protected ModelDialogNonFragment(MainActivity activity, Task<T> model, ModelBase parentModel = null)
            : this(activity.FindViewById<NonFragmentDialogLayout>(Resource.Id.dialog), activity, model, parentModel)
        {
        }

        protected ModelDialogNonFragment(INonFragmentContainer container, INonFragmentLifecycleProvider provider, Task<T> model, ModelBase parentModel = null) : base(provider, model, parentModel)
        {
            _dialogContainer = container;
        }

        public void Show()
        {
            if (_dialogDecor == null)
            {
                Debug("Show: creating decor");
                // The theme wrapper makes the inflated decor use the Holo light dialog styling
                // instead of the activity's theme.
                var contextWrapper = new ContextThemeWrapper(Context, Android.Resource.Style.ThemeHoloLightDialog);
                // Passing the container as root with attachToRoot false gives the decor layout
                // params of the container's type without adding it; the add happens below with
                // DialogLayoutParams.
                _dialogDecor = (ViewGroup)LayoutInflater.From(contextWrapper).Inflate(Resource.Layout.NonFragmentDialog, _dialogContainer.AsViewGroup(), false);
                _dialogContent = _dialogDecor.FindViewById<ViewGroup>(Android.Resource.Id.Custom);
            }
            else
            {
                Debug("Show");
            }

            // Every Show clears the title and hides all buttons, so values set before Show do not
            // carry over; set them afterwards.
            SetDialogTitle(null);
            SetButtons(null, null, null);

            _dialogContainer.AsViewGroup().AddView(_dialogDecor, DialogLayoutParams);

            // WrapContent is -2 and MatchParent is -1, so this holds for match-parent or fixed
            // heights, such as the large preset, but not for the small preset's wrap-content
            // height; the inner panels are then stretched to fill the decor.
            if (_dialogDecor.LayoutParameters.Height > ViewGroup.LayoutParams.WrapContent)
            {
                _dialogDecor.FindViewById(Resource.Id.customPanel).LayoutParameters.Height
                    = _dialogDecor.FindViewById(Android.Resource.Id.Custom).LayoutParameters.Height
                    = ViewGroup.LayoutParams.MatchParent;
            }

            // The decor is registered with the container before the content is attached into it.
            _dialogContainer.SetViewFragment(_dialogDecor, this);
            Attach(_dialogContent);
        }

        protected FrameLayout.LayoutParams SmallDialogLayoutParams
        {
            get 
            { 
                // 564 dp wide, as tall as its content, and centered.
                return new FrameLayout.LayoutParams(ViewHelper.DpToPx(564), ViewGroup.LayoutParams.WrapContent) 
                {
                    Gravity = GravityFlags.Center,
                };
            }
        }

        protected FrameLayout.LayoutParams LargeDialogLayoutParams
        {
            get 
            { 
                // Fills the container minus 30 dp at the left and right and 20 dp at the top and
                // bottom.
                return new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent) 
                {
                    Gravity = GravityFlags.Center, 
                    LeftMargin = ViewHelper.DpToPx(30), 
                    RightMargin = ViewHelper.DpToPx(30), 
                    TopMargin = ViewHelper.DpToPx(20), 
                    BottomMargin = ViewHelper.DpToPx(20)
                };
            }
        }

        protected void SetDialogTitle(string title)
        {
            // Only valid after Show has inflated the decor at least once.
            if (_dialogDecor == null)
            {
                throw new InvalidProgramException("Do not call SetDialogTitle before OnCreateView()");
            }

            _dialogDecor.FindViewById<TextView>(Resource.Id.alertTitle).Text = title;
            // The title divider is hidden when the title is null or empty and shown otherwise.
            _dialogDecor.FindViewById(Resource.Id.divider_titlePanel).Visibility = string.IsNullOrEmpty(title) ? ViewStates.Gone : ViewStates.Visible;
        }

        protected void SetButtons(string positive = null, string negative = null, string neutral = null)
        {
            if (_dialogDecor == null)
            {
                throw new InvalidProgramException("Do not call SetButtons before OnCreateView()");
            }

            // A null or empty label hides its button; any other label shows the button with that
            // text.
            Action<Button, string> setButton = (Button button, string text) =>
            {
                if(string.IsNullOrEmpty(text))
                {
                    button.Visibility = ViewStates.Gone;
                    return;
                }

                button.Visibility = ViewStates.Visible;
                button.Text = text;
            };

            setButton(GetButton(DialogButtonType.Positive), positive);
            setButton(GetButton(DialogButtonType.Negative), negative);
            setButton(GetButton(DialogButtonType.Neutral), neutral);

            // The whole button bar is hidden only when all three labels are null or empty.
            _dialogDecor.FindViewById(Resource.Id.buttonPanel).Visibility = string.IsNullOrEmpty(positive) && string.IsNullOrEmpty(negative) && string.IsNullOrEmpty(neutral) ? ViewStates.Gone : ViewStates.Visible;
        }

        protected Button GetButton(DialogButtonType which)
        {
            // Positive maps to Button1, Negative to Button2, and any other value to Button3.
            return _dialogDecor.FindViewById<Button>((int) which == (int) DialogButtonType.Positive ? Android.Resource.Id.Button1 : (int) which == (int) DialogButtonType.Negative ? Android.Resource.Id.Button2 : Android.Resource.Id.Button3);
        }
        protected ViewGroup DialogDecorView { get { return _dialogDecor; } }

        public void Hide()
        {
            // Detach and the removal of the decor run together later on the dispatcher; the decor
            // itself is kept for the next Show.
            DispatcherContext.BeginInvoke(() =>
            {
                Detach();
                Debug("Hide");
                _dialogContainer.AsViewGroup().RemoveView(_dialogDecor);
            });
        }

        public bool DismissOnTouchOutside { get; protected set; }
    }
}
