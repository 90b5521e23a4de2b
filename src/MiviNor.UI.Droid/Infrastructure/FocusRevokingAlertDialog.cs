/*
 * An AlertDialog that, when enabled, catches a touch-down outside its window while the soft
 * keyboard is up, hides the keyboard and dismisses the dialog a moment later. Show subscribes to
 * the main activity's keyboard-state event and Dismiss unsubscribes, and the handler keeps a flag
 * saying whether the keyboard counts as shown. Touch-up events go to a shared ViewHelper routine
 * that may revoke focus. DispatchBaseTouchEvent exposes the plain base dispatch, skipping this
 * class's override, for the IFocusContainer interface.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;

namespace MiviNor.UI.Droid.Infrastructure
{
    /// <summary>
    /// An alert dialog that hides the soft keyboard before being dismissed by a touch outside of it.
    /// </summary>
    class FocusRevokingAlertDialog : AlertDialog, ViewHelper.IFocusContainer
    {
        /// <summary>
        /// Written only by KeyboardStateChanged, so it stays false until the first keyboard event
        /// after Show.
        /// </summary>
        bool _keyboardShown;

        public FocusRevokingAlertDialog(Context context, bool cancelable, EventHandler cancelHandler)
            : base(context, cancelable, cancelHandler)
        {
        }

        public FocusRevokingAlertDialog(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public FocusRevokingAlertDialog(Context context)
            : base(context)
        {
        }

        public FocusRevokingAlertDialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener)
            : base(context, cancelable, cancelListener)
        {
        }

        public FocusRevokingAlertDialog(Context context, int theme)
            : base(context, theme)
        {
        }

        public bool HideKeyboardOnTouchOutside { get; set; }

        public override void Show()
        {
            // Paired with the removal in Dismiss, so the activity does not keep calling into a
            // dismissed dialog.
            MainActivity.Instance.KeyboardStateChanged += KeyboardStateChanged;
            base.Show();
            // Clearing both flags after the window is set up lets the dialog window take focus and
            // use the input method, so fields inside it can raise the keyboard.
            Window.ClearFlags(WindowManagerFlags.NotFocusable | WindowManagerFlags.AltFocusableIm);
        }

        void KeyboardStateChanged(object sender, MainActivity.KeyboardStateEventArgs e)
        {
            // The keyboard counts as shown only when its reported height exceeds 100 dp converted
            // to pixels, so small insets are ignored.
            _keyboardShown = e.KeyboardHeight > ViewHelper.DpToPx(100);
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // DIRTY_HACK = Hide keyboard before dismissing this dialog.
            // Looks like this dialog cannot be closed when "alternative input field" is visible.
            if (HideKeyboardOnTouchOutside
                && ev.Action == MotionEventActions.Down
                && IsShowing
                && Window.PeekDecorView() != null
                && IsEventOutside(ev)
                && _keyboardShown)
            {
                var imm = (InputMethodManager)Context.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(Window.DecorView.WindowToken, 0);
                // The 300 ms delay gives the keyboard time to close before the dialog goes away.
                // Returning true consumes the down event, so the default outside-touch cancel does
                // not also run.
                Window.DecorView.PostDelayed(() => Dismiss(), 300);
                return true;
            }
            
            if (ev.Action == MotionEventActions.Up)
                return ViewHelper.DispatchTouchEventRevokingFocusIfNeeded(this, (InputMethodManager)Context.GetSystemService(Context.InputMethodService), ev);

            return base.DispatchTouchEvent(ev);
        }

        bool IsEventOutside(MotionEvent ev)
        {
            View decor = Window.DecorView;
            var inside = new Rect(0, 0, decor.Width, decor.Height);
            // The decor view's bounds, relative to its own origin, are grown by the touch slop on
            // every side. Touches within that many pixels of the edge still count as inside.
            int slop = ViewConfiguration.Get(Context).ScaledTouchSlop;
            inside.Inset(-slop, -slop);
            return !inside.Contains((int)ev.GetX(), (int)ev.GetY());
        }

        /// <summary>
        /// Gives the base dispatch to callers that hold this dialog as an IFocusContainer, without
        /// running the keyboard handling above.
        /// </summary>
        public bool DispatchBaseTouchEvent(MotionEvent ev)
        {
            return base.DispatchTouchEvent(ev);
        }

        public override void Dismiss()
        {
            MainActivity.Instance.KeyboardStateChanged -= KeyboardStateChanged;
            base.Dismiss();
        }
    }
}
