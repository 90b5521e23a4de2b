/*
 * Implements a slide-out side panel anchored to the right edge of its parent. It lays out a shadow
 * strip, a vertical handle of tab heads and a fixed-width content frame side by side, and its
 * total width grows as the panel opens. A SidePanelContainerModel supplies the panels. Each panel
 * gets a tab head in the handle and a lazily created NonFragment controller, kept at the same
 * index; the controller is attached to the content frame when its tab becomes active.
 * SlideoutDistance drives the width, the placement in the parent, the arrow rotation and the
 * WidthChanged event, and taps, drags, flings and the animator move the panel only by setting it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.View_Models.Workbench;
using MiviNor.UI.Droid.FinalScreens.Filters;
using MiviNor.UI.Droid.FinalScreens.ProductView;
using MiviNor.UI.Droid.Infrastructure.NonFragments;
using Logger = MiviNor.CommonMobile.Logger;

namespace MiviNor.UI.Droid.Infrastructure
{
    [Register("mivinor.ui.droid.infrastructure.SidebarLayout")]
    public class SidebarLayout : ViewGroup, View.IOnClickListener, GestureDetector.IOnGestureListener, View.IOnTouchListener
    {
        /// <summary>
        /// Parallel to Model.Panels: entry i belongs to panel i and to handle child i + 1, because
        /// child 0 is the arrow. An entry is null when GetTabForPanel finds no controller for the
        /// panel.
        /// </summary>
        private readonly List<Lazy<NonFragment>> _controllers = new List<Lazy<NonFragment>>();
        /// <summary>
        /// Shared by every slide animation; a factor of 2 makes the deceleration stronger than the
        /// default.
        /// </summary>
        private readonly ITimeInterpolator _interpolator = new DecelerateInterpolator(2);

        private View _shadowView;
        private ViewGroup _handleLayout;
        private FrameLayout _contentLayout;
        private ImageView _handleArrow;
        private NonFragment _currentController;
        /// <summary>
        /// Set by any panel collection change so the next OnLayout repositions the handle even when
        /// the bounds did not change.
        /// </summary>
        private bool _panelsChanged;
        private GestureDetector _gestureDetector;
        /// <summary>
        /// Backing store for SlideoutDistance: pixels of the content frame exposed, from 0 (closed)
        /// up to MaxSlideoutDistance.
        /// </summary>
        private int _slideoutDistance;
        /// <summary>
        /// Shadow width counted in the layout: the shadow view's width while open with HasShadow
        /// set, otherwise 0.
        /// </summary>
        private int _shadowWidth;
        /// <summary>
        /// Drag offset accumulated since OnDown, in pixels; OnScroll feeds it into SlideoutDistance
        /// and the velocity estimate.
        /// </summary>
        private int _lastOffset;
        private long _lastScrollTime;
        /// <summary>
        /// Estimated drag speed in pixels per millisecond, computed in OnScroll and read by
        /// OnFling.
        /// </summary>
        private float _velocity;
        /// <summary>
        /// True during a drag, so lifting the finger can snap the panel open or closed.
        /// </summary>
        private bool _scrolling;
        private SidePanelContainerModel _model;
        private bool _hasShadow;

        public SidebarLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SidebarLayout(Context context) : base(context)
        {
            Ctor();
        }

        public SidebarLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Ctor();
        }

        public SidebarLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Ctor();
        }

        public SidebarLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Ctor();
        }

        /// <summary>
        /// Called by each constructor that takes a Context; the JNI handle constructor does not
        /// call it. Builds the three children in left-to-right order (shadow, handle, content) and
        /// starts closed.
        /// </summary>
        private void Ctor()
        {
            _shadowView = new View(Context);
            _shadowView.SetBackgroundResource(Resource.Drawable.Shadow);
            _shadowView.LayoutParameters = new LayoutParams(ViewHelper.DpToPx(15), ViewGroup.LayoutParams.MatchParent);

            _handleLayout = (ViewGroup) LayoutInflater.From(Context).Inflate(Resource.Layout.Sidebar_Layout_Handle, this, false);
            _handleArrow = (ImageView) _handleLayout.GetChildAt(0);

            _contentLayout = new FrameLayout(Context);
            _contentLayout.LayoutParameters = new LayoutParams(Context.Resources.GetDimensionPixelSize(Resource.Dimension.SideBarWidth), ViewGroup.LayoutParams.MatchParent);
            _contentLayout.SetBackgroundResource(Resource.Color.PageBackground);

            AddView(_shadowView);
            AddView(_handleLayout);
            AddView(_contentLayout);

            // Runs the setter once so the shadow visibility, arrow rotation and width start in the
            // closed state.
            SlideoutDistance = 0;
            _gestureDetector = new GestureDetector(Context, this);
            // Touches on the panel itself go to OnTouch, which hands them to the gesture detector
            // first.
            SetOnTouchListener(this);
        }

        public bool HasShadow
        {
            get { return _hasShadow; }

            // Only forces a layout; the shadow width itself is recomputed the next time
            // SlideoutDistance is set.
            set
            {
                if (value != _hasShadow)
                {
                    _hasShadow = value;
                    ForceLayout();
                }
            }
        }

        public SidePanelContainerModel Model
        {
            get { return _model; }
            // Tears down what was built for the previous model (collection subscription, created
            // controllers, tab heads after the arrow) before adopting the new one. A null or empty
            // model hides the panel and reports a visible width of 0. Otherwise the tabs are
            // rebuilt through a synthetic Reset, and if the panel is already open the active panel
            // is shown at once.
            set
            {
                if (_model != null) _model.Panels.CollectionChanged -= PanelsCollectionChanged;
                foreach (var nonFragment in _controllers)
                {
                    if (nonFragment != null && nonFragment.IsValueCreated) nonFragment.Value.Dispose();
                    _currentController = null;
                }

                _controllers.Clear();
                _handleLayout.RemoveViews(1, _handleLayout.ChildCount - 1);
                _model = value;
                if (_model == null || Model.Panels.Count == 0)
                {
                    Visibility = ViewStates.Gone;
                    OnWidthChanged(0);
                }
                else
                {
                    PanelsCollectionChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    if (IsOpen) SwapTab(null, Model.ActivePanel);
                }

                // Subscribing last means only changes made after this point reach
                // PanelsCollectionChanged.
                if (_model != null) _model.Panels.CollectionChanged += PanelsCollectionChanged;
            }
        }

        /// <summary>
        /// Maps a panel view model to a deferred controller. Filter tabs get one regardless of
        /// visibility; information and documents tabs get one only if their model is visible when
        /// the tab is added. Any other panel yields null, leaving a null slot in _controllers. The
        /// controller is constructed only when its Value is first read.
        /// </summary>
        private Lazy<NonFragment> GetTabForPanel(ISidePanelTabMobileViewModel panelModel)
        {
            var filtersTab = panelModel as MobileTab<FilterSelectionViewModel>;
            if (filtersTab != null) return new Lazy<NonFragment>(() => new FiltersNonFragment(MainActivity.Instance, filtersTab.DalModel));
            var infoTab = panelModel as MobileTab<SidePanelInformationTabViewModel>;
            if (infoTab != null && infoTab.DalModel.IsVisible) return new Lazy<NonFragment>(() => new TechnicalInformationFragment(MainActivity.Instance, infoTab.DalModel, null));
            var docsTab = panelModel as MobileTab<SidePanelDocumentsTabViewModel>;
            if (docsTab != null && docsTab.DalModel.IsVisible) return new Lazy<NonFragment>(() => new TechnicalInformationFragment(MainActivity.Instance, docsTab.DalModel, null));
            return null;
        }

        /// <summary>
        /// Keeps _controllers and the handle's tab heads aligned with Model.Panels, with handle
        /// children offset by one for the arrow. Actions other than Remove, Add and Reset match no
        /// case and only mark the panels as changed.
        /// </summary>
        private void PanelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                    // Disposes the removed panel's controller only if it was ever created,
                    // clearing _currentController first if that controller was the one shown.
                    var nonFragment = _controllers[e.OldStartingIndex];
                    if (nonFragment != null && nonFragment.IsValueCreated)
                    {
                        if (_currentController == nonFragment.Value) _currentController = null;
                        nonFragment.Value.Dispose();
                    }

                    _controllers.RemoveAt(e.OldStartingIndex);
                    _handleLayout.RemoveViewAt(e.OldStartingIndex + 1);
                    // Removing the last panel hides the sidebar and reports zero width.
                    if (Model.Panels.Count == 0)
                    {
                        Visibility = ViewStates.Gone;
                        OnWidthChanged(0);
                    }

                    break;
                case NotifyCollectionChangedAction.Add:
                    AddTab(e.NewStartingIndex);
                    // The first panel to arrive makes the sidebar visible again, fully open or
                    // closed according to Model.IsShown.
                    if (Model.Panels.Count == 1)
                    {
                        Visibility = ViewStates.Visible;
                        SlideoutDistance = Model.IsShown ? MaxSlideoutDistance : 0;
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Reset rebuilds from scratch: it disposes created controllers, drops every
                    // tab head after the arrow, then adds one tab per panel in order.
                    foreach (var oldController in _controllers)
                    {
                        if (oldController != null && oldController.IsValueCreated) oldController.Value.Dispose();
                    }

                    _controllers.Clear();
                    _currentController = null;
                    _handleLayout.RemoveViews(1, _handleLayout.ChildCount - 1);
                    for (int i = 0; i < Model.Panels.Count; i++)
                    {
                        AddTab(i);
                    }

                    if (Model.Panels.Count > 0)
                    {
                        Visibility = ViewStates.Visible;
                        SlideoutDistance = Model.IsShown ? MaxSlideoutDistance : 0;
                    }
                    else
                    {
                        Visibility = ViewStates.Gone;
                        OnWidthChanged(0);
                    }

                    break;
            }

            _panelsChanged = true;
            // MeasuredHeight is 0 before the first measure pass, so children are re-measured here
            // only once a height is known.
            if (MeasuredHeight > 0) MeasureContentLayout(MeasuredHeight);
        }

        /// <summary>
        /// Inserts the controller and the tab head at the same index so both stay parallel to
        /// Model.Panels, and listens for Badge changes on the panel.
        /// </summary>
        private void AddTab(int newIndex)
        {
            var controller = GetTabForPanel(Model.Panels[newIndex]);
            _controllers.Insert(newIndex, controller);
            var view = CreateTabView(Model.Panels[newIndex]);
            _handleLayout.AddView(view, newIndex + 1);

            var notify = Model.Panels[newIndex] as INotifyPropertyChanged;
            if (notify != null) notify.PropertyChanged += TabPropertyChanged;
        }

        private void TabPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Resolves the sender back to its position and ignores a panel no longer in the model;
            // only Badge changes redraw the tab head.
            var index = Model.Panels.IndexOf((ISidePanelTabMobileViewModel) sender);
            if (index < 0) return;
            if (e.PropertyName == "Badge") UpdateTabView(index);
        }

        private View CreateTabView(ISidePanelTabMobileViewModel tab)
        {
            var view = (ViewGroup) LayoutInflater.From(Context).Inflate(Resource.Layout.Sidebar_Layout_Handle_TabHead, _handleLayout, false);
            // Tab heads are centred horizontally in the handle and route their clicks to OnClick.
            view.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent) {Gravity = GravityFlags.CenterHorizontal};
            view.SetOnClickListener(this);
            UpdateTabView(view, tab);
            return view;
        }

        private void UpdateTabView(int index, bool? active = null)
        {
            Logger.Log.Debug("SidebarLayout: Update tab #{0}", index);
            UpdateTabView((ViewGroup) _handleLayout.GetChildAt(index + 1), Model.Panels[index], active);
        }

        /// <summary>
        /// An explicit active flag overrides the comparison with Model.ActivePanel, so SwapTab can
        /// draw the new and old tabs before the model changes. The badge replaces the icon when the
        /// tab has a badge and is not both selected and open. For example, an active tab with badge
        /// "3" shows the badge while closed and its icon once opened.
        /// </summary>
        private void UpdateTabView(ViewGroup view, ISidePanelTabMobileViewModel tab, bool? active = null)
        {
            var selected = active ?? tab == Model.ActivePanel;
            var adjustBadge = !string.IsNullOrEmpty(tab.Badge) && (!selected || !IsOpen);
            // Depends on the tab head layout: content child 0 holds the badge text (0) and icon
            // (1), and content child 1 is the title.
            var content = (ViewGroup) view.GetChildAt(0);
            var title = (TextView) content.GetChildAt(1);
            var icon = (ImageViewEx) ((ViewGroup) content.GetChildAt(0)).GetChildAt(1);
            var textBadge = (TextView) ((ViewGroup) content.GetChildAt(0)).GetChildAt(0);

            title.Text = tab.Title;
            ViewHelper.AdjustVerticalViewWidth(title);
            icon.Visibility = adjustBadge ? ViewStates.Invisible : ViewStates.Visible;
            textBadge.Visibility = adjustBadge ? ViewStates.Visible : ViewStates.Invisible;
            if (adjustBadge)
            {
                textBadge.Text = tab.Badge;
            }
            else
            {
                ImageHelper.SetUrlDrawable(icon, tab.Icon, null, false, true);
            }

            view.Activated = selected;
        }

        /// <summary>
        /// Shows newTab's controller in the content frame. The old controller is detached only if
        /// it was created. The new one is created on first access and attached unless its view is
        /// already in the content frame. Tab heads get explicit active flags because
        /// Model.ActivePanel may still name the old tab.
        /// </summary>
        private void SwapTab(ISidePanelTabMobileViewModel oldTab, ISidePanelTabMobileViewModel newTab)
        {
            NonFragment oldController = null;
            var oldIndex = -1;
            if (oldTab != null && Model.Panels.Contains(oldTab) && _controllers[Model.Panels.IndexOf(oldTab)].IsValueCreated)
            {
                oldIndex = Model.Panels.IndexOf(oldTab);
                oldController = _controllers[oldIndex].Value;
            }

            var newIndex = Model.Panels.IndexOf(newTab);
            UpdateTabView(newIndex, true);
            var newController = _controllers[newIndex].Value;
            if (oldController != null && oldController.IsAttached) oldController.Detach();
            if (oldIndex >= 0) UpdateTabView(oldIndex, false);
            if (newController.View?.Parent != _contentLayout) newController.Attach(_contentLayout);
            _currentController = newController;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            if (_gestureDetector.OnTouchEvent(e)) return true;
            // When the detector does not consume the finger-up that ends a drag, the panel snaps
            // to the nearer end. With a maximum of 300, a distance of 160 opens it and 150 closes
            // it.
            if (e.ActionMasked == MotionEventActions.Up && _scrolling)
            {
                _scrolling = false;
                Animate(SlideoutDistance > MaxSlideoutDistance/2);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Animates SlideoutDistance from its current value to 0 or to MaxSlideoutDistance, and
        /// raises OpenChanged when the animation ends. The duration in milliseconds is half the
        /// travel in dp, so a 300 dp travel takes 150 ms.
        /// </summary>
        private void Animate(bool toOpen)
        {
            var fromOffset = SlideoutDistance;
            var toOffset = toOpen ? MaxSlideoutDistance : 0;
            var value = ValueAnimator.OfFloat(fromOffset, toOffset);
            SlideoutDistance = fromOffset;
            value.Update += (s, e) => SlideoutDistance = (int) e.Animation.AnimatedValue;
            value.AnimationEnd += (s, e) => OnOpenChanged();
            value.SetInterpolator(_interpolator);
            value.SetDuration((long) (ViewHelper.PxToDp(Math.Abs(fromOffset - toOffset))/2));
            value.Start();
        }

        /// <summary>
        /// Content frame width plus right padding; SlideoutDistance is clamped to this.
        /// </summary>
        public int MaxSlideoutDistance => _contentLayout.LayoutParameters.Width + PaddingRight;

        /// <summary>
        /// Reading reflects the current position, so it stays true during a closing animation until
        /// 0 is reached. Setting starts an animation rather than jumping.
        /// </summary>
        public bool IsOpen
        {
            get { return SlideoutDistance > 0; }
            set { Animate(value); }
        }

        /// <summary>
        /// Reassigning SlideoutDistance writes the computed width into the new parameters.
        /// </summary>
        public override LayoutParams LayoutParameters
        {
            get { return base.LayoutParameters; }
            set
            {
                base.LayoutParameters = value;
                SlideoutDistance = _slideoutDistance;
            }
        }

        public int SlideoutDistance
        {
            get { return _slideoutDistance; }
            // Recalculates the shadow, the layout width and the arrow, re-lays the view against
            // the parent's right edge, and raises WidthChanged. It also loads or redraws the
            // active tab when the panel crosses between closed and open.
            set
            {
                // With a 300 px content frame and no right padding, 450 becomes 300 and -20
                // becomes 0.
                value = Math.Min(value, MaxSlideoutDistance);
                value = Math.Max(value, 0);
                var wasHidden = _slideoutDistance == 0 && value != 0;

                var shadowWidth = value > 0 && HasShadow ? _shadowView.LayoutParameters.Width : 0;
                // Shifts the accumulated drag offset by the change in shadow width, because
                // showing or hiding the shadow changes the view's width.
                _lastOffset -= _shadowWidth - shadowWidth;
                _shadowWidth = shadowWidth;
                _shadowView.Visibility = _shadowWidth > 0 ? ViewStates.Visible : ViewStates.Gone;

                // Skipped while there are no layout parameters; the LayoutParameters override
                // reapplies the width once they are set.
                if (LayoutParameters != null) LayoutParameters.Width = value + _shadowWidth + _handleLayout.LayoutParameters.Width + PaddingLeft;
                // The arrow turns from 0 degrees when closed to -180 when fully open; 150 of 300
                // gives -90.
                _handleArrow.Rotation = (float) value/MaxSlideoutDistance*-180;

                // Placed flush with the parent's right edge so the panel grows leftwards as it
                // opens; skipped until the parent has been measured.
                if (Parent != null && ((View) Parent).MeasuredWidth > 0)
                {
                    var width = ((View) Parent).Width;
                    var height = ((View) Parent).Height;

                    Layout(width - LayoutParameters.Width, 0, width, height);
                }

                // True only when moving between 0 and a non-zero value, computed before the
                // backing field changes.
                var reselect = value == 0 != (_slideoutDistance == 0);
                // The reported width excludes the shadow. Handlers run before _slideoutDistance is
                // updated, so they still read the old SlideoutDistance.
                OnWidthChanged(value + _handleLayout.LayoutParameters.Width + PaddingLeft);
                _slideoutDistance = value;

                // On opening with nothing shown, the active panel's controller is created and
                // attached. Otherwise, crossing the open/closed boundary redraws the active tab
                // head so its badge or icon matches.
                if (wasHidden && _currentController == null)
                {
                    SwapTab(null, Model.ActivePanel);
                }
                else if (reselect)
                {
                    UpdateTabView(Model.Panels.IndexOf(Model.ActivePanel));
                }
            }
        }

        /// <summary>
        /// A click on the handle toggles the panel. A click on a tab head selects its panel (child
        /// index minus one for the arrow) and activates only that head. It swaps controllers before
        /// updating Model.ActivePanel, so SwapTab still finds the old one, then opens the panel if
        /// closed. Clicking the already active tab toggles instead.
        /// </summary>
        public void OnClick(View v)
        {
            if (v == _handleLayout)
            {
                IsOpen = !IsOpen;
                return;
            }

            var index = _handleLayout.IndexOfChild(v);
            var panel = Model.Panels[index - 1];
            if (panel != Model.ActivePanel)
            {
                for (int i = 1; i < _handleLayout.ChildCount; i++)
                {
                    _handleLayout.GetChildAt(i).Activated = i == index;
                }

                SwapTab(Model.ActivePanel, panel);
                Model.ActivePanel = panel;
                if (!IsOpen) IsOpen = true;
            }
            else
            {
                IsOpen = !IsOpen;
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var height = MeasureSpec.GetSize(heightMeasureSpec);
            MeasureContentLayout(height);
            // Measured width matches the width SlideoutDistance writes into the layout parameters;
            // the height is taken from the spec as given.
            SetMeasuredDimension(PaddingLeft + _shadowWidth + _handleLayout.LayoutParameters.Width + SlideoutDistance, height);
        }

        private void MeasureContentLayout(int height)
        {
            // Both children get exact sizes from their layout parameter widths and the full
            // height.
            _contentLayout.Measure(MeasureSpec.MakeMeasureSpec(_contentLayout.LayoutParameters.Width, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly));
            _handleLayout.Measure(MeasureSpec.MakeMeasureSpec(_handleLayout.LayoutParameters.Width, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly));
        }

        /// <summary>
        /// Lays children out left to right, starting at the left padding. The shadow and handle
        /// move only when the bounds or the panels changed; the content frame is laid out after
        /// them on every pass.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var offset = PaddingLeft;
            // Content that requested layout since the last measure is first re-measured to the
            // current height.
            if (_contentLayout.IsLayoutRequested) MeasureContentLayout(b - t);

            if (changed)
            {
                _shadowView.Layout(offset, 0, offset + _shadowWidth, b - t);
                offset += _shadowWidth;
                _handleLayout.Layout(offset, 0, offset + _handleLayout.LayoutParameters.Width, b - t);
                offset += _handleLayout.LayoutParameters.Width;
                _panelsChanged = false;
            }
            else
            {
                offset += _shadowWidth;
                if (_panelsChanged) _handleLayout.Layout(offset, 0, offset + _handleLayout.LayoutParameters.Width, b - t);
                offset += _handleLayout.LayoutParameters.Width;
            }

            _contentLayout.Layout(offset, 0, offset + _contentLayout.LayoutParameters.Width, b - t);
            _panelsChanged = false;
        }

        public bool OnDown(MotionEvent e)
        {
            // Touches on the shadow strip are declined so the detector does not start a drag from
            // them; otherwise the drag offset restarts from 0.
            if (e.GetX() < _shadowWidth) return false;
            _lastOffset = 0;
            return true;
        }

        /// <summary>
        /// Uses the speed estimated in OnScroll, not the detector's velocity. Above 2 px/ms the
        /// panel animates open for a positive value (a leftward drag) and closed for a negative
        /// one.
        /// </summary>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            Logger.Log.Debug("SidebarLayout OnFling: {0}", _velocity);
            if (Math.Abs(_velocity) > 2)
            {
                _scrolling = false;
                Animate(_velocity > 0);
                return true;
            }

            return false;
        }

        public void OnLongPress(MotionEvent e)
        {
        }

        /// <summary>
        /// distanceX is positive when the finger moves left, which raises SlideoutDistance and
        /// opens the panel. The running offset, not just this event's distance, is added each time.
        /// The velocity divides the offset held before this event by the milliseconds since the
        /// previous scroll event.
        /// </summary>
        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            _scrolling = true;
            _velocity = (float) _lastOffset/(e2.EventTime - _lastScrollTime);
            _lastScrollTime = e2.EventTime;
            _lastOffset = (int) (distanceX + _lastOffset);
            SlideoutDistance += _lastOffset;
            return true;
        }

        public void OnShowPress(MotionEvent e)
        {
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            // Taps inside the handle's bounds toggle the panel by the same path as a click on the
            // handle.
            var handleRect = new Rect();
            _handleLayout.GetHitRect(handleRect);
            if (handleRect.Contains((int) e.GetX(), (int) e.GetY()))
            {
                OnClick(_handleLayout);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Carries the visible width (left padding, handle and exposed content, shadow excluded) as
        /// the first value, and 0 when the sidebar is hidden.
        /// </summary>
        public event EventHandler<ScrollChangeEventArgs> WidthChanged;

        protected virtual void OnWidthChanged(int visibleWidth)
        {
            WidthChanged?.Invoke(this, new ScrollChangeEventArgs(this, visibleWidth, 0, 0, 0));
        }

        /// <summary>
        /// Raised when a slide animation ends, not when SlideoutDistance is set directly.
        /// </summary>
        public event EventHandler OpenChanged;

        protected virtual void OnOpenChanged()
        {
            OpenChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Disposes created controllers and unhooks the Badge listeners before clearing Model; the
        /// Model setter then drops the collection subscription and the tab heads.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Model != null)
            {
                foreach (var nonFragment in _controllers)
                {
                    if (nonFragment != null && nonFragment.IsValueCreated) nonFragment.Value.Dispose();
                }

                _controllers.Clear();
                foreach (var panel in Model.Panels)
                {
                    var notify = panel as INotifyPropertyChanged;
                    if (notify != null) notify.PropertyChanged -= TabPropertyChanged;
                }

                Model = null;
            }

            base.Dispose(disposing);
        }
    }
}
