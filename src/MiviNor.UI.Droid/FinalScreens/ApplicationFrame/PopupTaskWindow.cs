/*
 * Shows a popup list of task-panel submenu items and runs the action of the chosen item. Callers
 * construct the window with a context, then call Init to size it, inflate either the taskbar or
 * the popup-menu layout and attach a TaskbarSubmenuAdapter; GetDesiredHeight can then be used to
 * place it before showing. Tapping an enabled item runs its action under the workflow's
 * message-box guard, passes an unfinished task to the workflow's loading indicator and dismisses
 * the popup. Dismissal disposes the window, and Dispose drops the inflater and the item list.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Interop;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using Rectangle = Android.Graphics.Rect;

namespace MiviNor.UI.Droid.FinalScreens.ApplicationFrame
{
    public class PopupTaskWindow : PopupWindow, AdapterView.IOnItemClickListener, PopupWindow.IOnDismissListener, View.IOnTouchListener
    {
        /// <summary>
        /// Comes from the constructor's context, or from the main activity when the wrapper is
        /// recreated from a Java handle; Init relies on it being set.
        /// </summary>
        private LayoutInflater _layoutInflater;
        /// <summary>
        /// The same list the adapter shows, so an adapter position indexes straight into it in
        /// OnItemClick.
        /// </summary>
        private IList<TaskPanelSubmenuItem> _items;

        public void Init(int width, int height, IList<TaskPanelSubmenuItem> items, bool isTaskBar)
        {
            _items = items;
            Width = width;
            Height = height;

            // Inflated with a null root because the view becomes the popup's content rather than a
            // child of some parent.
            var contentView = _layoutInflater.Inflate(isTaskBar ? Resource.Layout.taskbar_submenu : Resource.Layout.popup_menu, /*root*/ null);
            ContentView = contentView;

            var listView = contentView.FindViewById<ListView>(Resource.Id.taskbarSubmenu);
            listView.Adapter = new TaskbarSubmenuAdapter(items, isTaskBar);
            // The window itself handles item clicks, dismissal and touch interception, so all
            // three listeners point back to this instance.
            listView.OnItemClickListener = this;
            SetOnDismissListener(this);
            SetTouchInterceptor(this);

            // Setting background to BitmapDrawable allows closing the menu on any touch, be it on menu or outside
            SetBackgroundDrawable(new BitmapDrawable());
            // Focusable together with OutsideTouchable lets touches outside the popup be reported,
            // and OnTouch answers them by dismissing.
            Focusable = true;
            OutsideTouchable = true;
        }

        protected PopupTaskWindow(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            // Used when the runtime recreates the wrapper around an existing Java object, where no
            // context is passed in.
            _layoutInflater = LayoutInflater.From(MainActivity.Instance);
        }

        public PopupTaskWindow(Context context) : base(context)
        {
            _layoutInflater = LayoutInflater.From(context);
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // A tap on a disabled item does nothing and leaves the popup open.
            var item = _items[position];
            if (item.Disabled)
                return;

            var workflow = Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>();
            if (item.Action != null)
            {
                // The action runs inside the MessageBoxGuard scope; if its task has not already
                // completed, the workflow is asked to show loading for it, and otherwise nothing
                // more is done.
                using (workflow.MessageBoxGuard())
                {
                    var task = item.Action(view);
                    if (!task.IsCompleted)
                        workflow.StartLoading(task);
                }
            }

            // Dismissed after any enabled item, whether or not that item had an action.
            Dismiss();
        }

        /// <summary>
        /// Estimates the list height from the first row alone, treating every row as that height.
        /// </summary>
        public int GetDesiredHeight()
        {
            var listView = ContentView.FindViewById<ListView>(Resource.Id.taskbarSubmenu);
            var adapter = listView.Adapter;
            
            // If empty, then return only padding
            if (adapter.Count == 0)
                return ContentView.PaddingBottom + ContentView.PaddingTop;

            // Row 0 is measured with at most the popup's width and an unbounded height; for
            // example, three rows of 48 px with 1 px dividers and 8 px of padding top and bottom
            // give (48+1)*3-1+16 = 162.
            var item = adapter.GetView(0, null, listView);
            item.Measure(
                View.MeasureSpec.MakeMeasureSpec(Width, MeasureSpecMode.AtMost),
                View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified)
            );

            return (item.MeasuredHeight + listView.DividerHeight)*adapter.Count - listView.DividerHeight +
                   ContentView.PaddingBottom + ContentView.PaddingTop;
        }

        protected override void Dispose(bool disposing)
        {
            // References are cleared before the base class disposes the Java peer.
            _layoutInflater = null;
            _items = null;
            base.Dispose(disposing);
        }

        #region IOndismissListener implementation

        /// <summary>
        /// Every dismissal, whether from an item tap, an outside touch or the system, disposes the
        /// window right away.
        /// </summary>
        public void OnDismiss()
        {
            base.Dispose();
        }

        #endregion

        #region IOnTouchListener implementation

        public bool OnTouch(View v, MotionEvent e)
        {
            // A touch outside the popup closes it and consumes the event; any other touch returns
            // false so the popup handles it normally.
            if (e.Action == MotionEventActions.Outside)
            {
                Dismiss();
                return true;
            }

            return false;
        }

        #endregion
    }
}
