// Stand-in of Xamarin.Android (Mono.Android) for running the app on this machine: Android.Views
// (View, ViewGroup, LayoutInflater that reads the app's layout XML files, Window, events),
// Android.Views.InputMethods and Android.Views.Animations. Views keep what is set on them and
// raise their events when the host acts on them (PerformClick, Text, Checked ...); a simple
// measure/layout pass gives them sizes on a 1080x1920 screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	[Flags]
	public enum GravityFlags
	{
		NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17,
		FillVertical = 112, FillHorizontal = 7, Fill = 119, Start = 8388611, End = 8388613, ClipVertical = 128, ClipHorizontal = 8,
		AxisSpecified = 1, HorizontalGravityMask = 7, RelativeHorizontalGravityMask = 8388615, VerticalGravityMask = 112, RelativeLayoutDirection = 8388608,
	}

	public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, PointerDown = 5, PointerUp = 6, HoverMove = 7, Scroll = 8, HoverEnter = 9, HoverExit = 10, Mask = 255, PointerIndexMask = 65280, Pointer1Down = 5, Pointer2Down = 261 }

	public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }

	public enum Keycode { Unknown = 0, Back = 4, Num0 = 7, Num1 = 8, Num9 = 16, DpadUp = 19, DpadDown = 20, DpadLeft = 21, DpadRight = 22, DpadCenter = 23, A = 29, Z = 54, Comma = 55, Period = 56, Tab = 61, Space = 62, Enter = 66, Del = 67, Minus = 69, Menu = 82, Search = 84, Escape = 111, ForwardDel = 112, NumpadEnter = 160 }

	[Flags]
	public enum MetaKeyStates { None = 0, ShiftOn = 1, AltOn = 2, CtrlOn = 4096 }

	public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }

	public enum ImportantForAutofill { Auto = 0, Yes = 1, No = 2, YesExcludeDescendants = 4, NoExcludeDescendants = 8 }

	public enum DescendantFocusability { BeforeDescendants = 131072, AfterDescendants = 262144, BlockDescendants = 393216 }

	public enum ScrollbarStyles { InsideOverlay = 0, InsideInset = 16777216, OutsideOverlay = 33554432, OutsideInset = 50331648 }

	public enum OverScrollMode { Always = 0, IfContentScrolls = 1, Never = 2 }

	public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }

	public enum LayerType { None = 0, Software = 1, Hardware = 2 }

	public enum MeasureSpecMode { Unspecified = 0, AtMost = int.MinValue, Exactly = 1073741824 }

	[Flags]
	public enum SystemUiFlags { Visible = 0, LowProfile = 1, HideNavigation = 2, Fullscreen = 4, LayoutStable = 256, LayoutHideNavigation = 512, LayoutFullscreen = 1024, Immersive = 2048, ImmersiveSticky = 4096 }

	[Flags]
	public enum SoftInput
	{
		StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5,
		AdjustUnspecified = 0, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48, MaskState = 15, MaskAdjust = 240,
	}

	[Flags]
	public enum WindowManagerFlags
	{
		DimBehind = 2, NotFocusable = 8, NotTouchModal = 32, KeepScreenOn = 128, LayoutNoLimits = 512, Fullscreen = 1024,
		AltFocusableIm = 131072, WatchOutsideTouch = 262144, Secure = 8192, ShowWhenLocked = 524288, DrawsSystemBarBackgrounds = int.MinValue,
		TranslucentStatus = 67108864, TranslucentNavigation = 134217728,
	}

	public enum WindowFeatures { NoTitle = 1, Progress = 2, ActionBar = 8, ActionBarOverlay = 9, ContentTransitions = 12 }

	public static class Gravity
	{
		public static bool IsVertical(GravityFlags gravity) => gravity > 0 && (gravity & GravityFlags.VerticalGravityMask) != 0;
		public static bool IsHorizontal(GravityFlags gravity) => gravity > 0 && (gravity & GravityFlags.RelativeHorizontalGravityMask) != 0;
	}

	public static class MeasureSpec
	{
		public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => View.MeasureSpec.MakeMeasureSpec(size, mode);
		public static int GetSize(int measureSpec) => View.MeasureSpec.GetSize(measureSpec);
		public static MeasureSpecMode GetMode(int measureSpec) => View.MeasureSpec.GetMode(measureSpec);
	}

	public interface IViewParent : IJavaObject
	{
		IViewParent Parent { get; }
		void RequestLayout();
		void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
	}

	public interface IMenuItem : IJavaObject
	{
		int ItemId { get; }
		string TitleFormatted { get; }
		bool IsVisible { get; }
		IMenuItem SetVisible(bool visible);
		IMenuItem SetEnabled(bool enabled);
	}

	public interface IMenu : IJavaObject
	{
		IMenuItem Add(int groupId, int itemId, int order, string title);
		IMenuItem Add(string title);
		IMenuItem FindItem(int id);
		IMenuItem GetItem(int index);
		int Size();
		void Clear();
	}

	internal sealed class MenuItemImpl : Java.Lang.Object, IMenuItem
	{
		public int ItemId { get; set; }
		public string TitleFormatted { get; set; }
		public bool IsVisible { get; private set; } = true;
		public bool IsEnabled { get; private set; } = true;
		public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
		public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
		public override string ToString() => TitleFormatted;
	}

	internal sealed class MenuImpl : Java.Lang.Object, IMenu
	{
		internal readonly List<MenuItemImpl> Items = new List<MenuItemImpl>();
		public IMenuItem Add(int groupId, int itemId, int order, string title) { var i = new MenuItemImpl { ItemId = itemId, TitleFormatted = title }; Items.Add(i); return i; }
		public IMenuItem Add(string title) => Add(0, 0, 0, title);
		public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
		public IMenuItem GetItem(int index) => Items[index];
		public int Size() => Items.Count;
		public void Clear() => Items.Clear();
	}

	public class MotionEvent : Java.Lang.Object
	{
		float _x, _y, _rawX, _rawY;
		MotionEvent() { }
		public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState)
			=> new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, _x = x, _y = y, _rawX = x, _rawY = y };
		public static MotionEvent Obtain(long downTime, long eventTime, int action, float x, float y, int metaState)
			=> Obtain(downTime, eventTime, (MotionEventActions)action, x, y, (MetaKeyStates)metaState);
		public static MotionEvent Obtain(MotionEvent o) => new MotionEvent { DownTime = o.DownTime, EventTime = o.EventTime, Action = o.Action, _x = o._x, _y = o._y, _rawX = o._rawX, _rawY = o._rawY };
		public MotionEventActions Action { get; set; }
		public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
		public int ActionIndex => ((int)Action & 65280) >> 8;
		public long DownTime { get; private set; }
		public long EventTime { get; private set; }
		/// <summary>
		/// Only one pointer is modelled: every pointer index reads the same coordinates, the only
		/// pointer id is 0, and Recycle does nothing.
		/// </summary>
		public int PointerCount => 1;
		public float RawX => _rawX;
		public float RawY => _rawY;
		public float GetX() => _x;
		public float GetY() => _y;
		public float GetX(int pointerIndex) => _x;
		public float GetY(int pointerIndex) => _y;
		public int GetPointerId(int pointerIndex) => 0;
		public int FindPointerIndex(int pointerId) => pointerId == 0 ? 0 : -1;
		public void OffsetLocation(float deltaX, float deltaY) { _x += deltaX; _y += deltaY; }
		public void SetLocation(float x, float y) { _x = x; _y = y; }
		public void Recycle() { }
	}

	public class KeyEvent : Java.Lang.Object
	{
		public interface ICallback : IJavaObject { }
		public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
		public MetaKeyStates MetaState { get; set; }
		public int RepeatCount => 0;
		public bool IsShiftPressed => (MetaState & MetaKeyStates.ShiftOn) != 0;
		/// <summary>
		/// Only A to Z, the digits and space give a character, and letters are always lower case.
		/// Keycode.C (31) gives 'a' + 2, which is 'c', even with ShiftOn set, where Android's key
		/// map would give 'C'. Every other key gives 0.
		/// </summary>
		public int UnicodeChar => KeyCode >= Keycode.A && KeyCode <= Keycode.Z ? 'a' + (KeyCode - Keycode.A) : KeyCode >= Keycode.Num0 && KeyCode <= Keycode.Num9 ? '0' + (KeyCode - Keycode.Num0) : KeyCode == Keycode.Space ? ' ' : 0;
	}

	public class ViewConfiguration : Java.Lang.Object
	{
		/// <summary>
		/// These are fixed pixel values for every context, not scaled by screen density as
		/// Android's are.
		/// </summary>
		public static ViewConfiguration Get(Context context) => new ViewConfiguration();
		public int ScaledTouchSlop => 8;
		public int ScaledDoubleTapSlop => 100;
		public int ScaledMinimumFlingVelocity => 50;
		public int ScaledMaximumFlingVelocity => 8000;
		public static int LongPressTimeout => 500;
		public static int TapTimeout => 100;
		public static int DoubleTapTimeout => 300;
	}

	public class ViewTreeObserver : Java.Lang.Object
	{
		public interface IOnGlobalLayoutListener : IJavaObject { void OnGlobalLayout(); }
		public interface IOnPreDrawListener : IJavaObject { bool OnPreDraw(); }
		public interface IOnScrollChangedListener : IJavaObject { void OnScrollChanged(); }

		readonly List<IOnGlobalLayoutListener> _global = new List<IOnGlobalLayoutListener>();
		readonly List<IOnPreDrawListener> _preDraw = new List<IOnPreDrawListener>();
		public event EventHandler GlobalLayout;
		public event EventHandler<PreDrawEventArgs> PreDraw;
		public event EventHandler ScrollChanged;
		public bool IsAlive => true;

		public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener l) => _global.Add(l);
		public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener l) => _global.Remove(l);
		public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener l) => _global.Remove(l);
		public void AddOnPreDrawListener(IOnPreDrawListener l) => _preDraw.Add(l);
		readonly List<IOnScrollChangedListener> _scroll = new List<IOnScrollChangedListener>();
		public void AddOnScrollChangedListener(IOnScrollChangedListener l) => _scroll.Add(l);
		public void RemoveOnScrollChangedListener(IOnScrollChangedListener l) => _scroll.Remove(l);
		public void RemoveOnPreDrawListener(IOnPreDrawListener l) => _preDraw.Remove(l);

		/// <summary>
		/// Pre-draw listeners run right after the global-layout ones on each layout pass, and their
		/// return values are ignored. Returning false therefore does not cancel a draw as it does
		/// on Android.
		/// </summary>
		internal void DispatchOnGlobalLayout()
		{
			foreach (var l in _global.ToList()) l.OnGlobalLayout();
			GlobalLayout?.Invoke(this, EventArgs.Empty);
			foreach (var l in _preDraw.ToList()) l.OnPreDraw();
			PreDraw?.Invoke(this, new PreDrawEventArgs(true));
		}
		internal void DispatchOnScrollChanged()
		{
			foreach (var l in _scroll.ToList()) l.OnScrollChanged();
			ScrollChanged?.Invoke(this, EventArgs.Empty);
		}

		public class PreDrawEventArgs : EventArgs
		{
			public PreDrawEventArgs(bool handled) { Handled = handled; }
			public bool Handled { get; set; }
		}
	}

	public class GestureDetector : Java.Lang.Object
	{
		public interface IOnGestureListener : IJavaObject
		{
			bool OnDown(MotionEvent e);
			bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
			void OnLongPress(MotionEvent e);
			bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
			void OnShowPress(MotionEvent e);
			bool OnSingleTapUp(MotionEvent e);
		}
		public interface IOnDoubleTapListener : IJavaObject
		{
			bool OnDoubleTap(MotionEvent e);
			bool OnDoubleTapEvent(MotionEvent e);
			bool OnSingleTapConfirmed(MotionEvent e);
		}
		public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
		{
			public virtual bool OnDown(MotionEvent e) => false;
			public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
			public virtual void OnLongPress(MotionEvent e) { }
			public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
			public virtual void OnShowPress(MotionEvent e) { }
			public virtual bool OnSingleTapUp(MotionEvent e) => false;
			public virtual bool OnDoubleTap(MotionEvent e) => false;
			public virtual bool OnDoubleTapEvent(MotionEvent e) => false;
			public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
		}

		readonly IOnGestureListener _listener;
		MotionEvent _down, _lastUp;
		public GestureDetector(Context context, IOnGestureListener listener) { _listener = listener; }
		public GestureDetector(IOnGestureListener listener) { _listener = listener; }

		/// <summary>Recognises down, scroll, single tap and double tap from the events given.</summary>
		public bool OnTouchEvent(MotionEvent e)
		{
			switch (e.ActionMasked)
			{
				case MotionEventActions.Down:
					// A second down within DoubleTapTimeout (300 ms) of the last up calls
					// OnDoubleTap at once. The distance between the two taps is not checked,
					// unlike Android.
					var dbl = _lastUp != null && e.EventTime - _lastUp.EventTime < ViewConfiguration.DoubleTapTimeout && _listener is IOnDoubleTapListener d && d.OnDoubleTap(e);
					_down = MotionEvent.Obtain(e);
					return _listener.OnDown(e) | dbl;
				case MotionEventActions.Move:
					// Scroll distances are measured from the down event, not from the previous
					// move as on Android. A down at x 100 followed by moves to 90 and then 80
					// reports 10 and then 20. Fling, long press and show press are never detected.
					return _down != null && _listener.OnScroll(_down, e, _down.GetX() - e.GetX(), _down.GetY() - e.GetY());
				case MotionEventActions.Up:
					// A tap is an up within 8 pixels of the down on each axis.
					// OnSingleTapConfirmed is called right away here, while Android first waits
					// out the double-tap timeout. Each tap of a double tap is therefore also
					// confirmed as a single tap.
					var tap = _down != null && Math.Abs(_down.GetX() - e.GetX()) < 8 && Math.Abs(_down.GetY() - e.GetY()) < 8;
					_lastUp = MotionEvent.Obtain(e);
					var r = tap && _listener.OnSingleTapUp(e);
					if (tap && _listener is IOnDoubleTapListener dt) r |= dt.OnSingleTapConfirmed(e);
					return r;
			}
			return false;
		}
	}

	public interface IWindowManager : IJavaObject
	{
		Display DefaultDisplay { get; }
		void AddView(View view, ViewGroup.LayoutParams @params);
		void RemoveView(View view);
		void UpdateViewLayout(View view, ViewGroup.LayoutParams @params);
	}

	public class Display : Java.Lang.Object
	{
		public void GetMetrics(DisplayMetrics outMetrics)
		{
			var m = StandInDevice.Application?.Resources.DisplayMetrics ?? new DisplayMetrics();
			outMetrics.WidthPixels = m.WidthPixels; outMetrics.HeightPixels = m.HeightPixels; outMetrics.Density = m.Density; outMetrics.DensityDpi = m.DensityDpi; outMetrics.ScaledDensity = m.ScaledDensity;
		}
		public void GetSize(Point outSize) { var m = new DisplayMetrics(); GetMetrics(m); outSize.X = m.WidthPixels; outSize.Y = m.HeightPixels; }
		public void GetRealSize(Point outSize) => GetSize(outSize);
		public int Width { get { var m = new DisplayMetrics(); GetMetrics(m); return m.WidthPixels; } }
		public int Height { get { var m = new DisplayMetrics(); GetMetrics(m); return m.HeightPixels; } }
	}

	/// <summary>Views added straight to the window manager (popups) are kept here.</summary>
	internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
	{
		public static readonly WindowManagerImpl Instance = new WindowManagerImpl();
		public readonly List<View> Views = new List<View>();
		public Display DefaultDisplay { get; } = new Display();
		public readonly IBinder DefaultToken = new WindowToken();
		/// <summary>
		/// Views added here are only listed and marked attached. Nothing in this class measures or
		/// lays them out, unlike Android's window manager, which lays out each added window.
		/// </summary>
		public void AddView(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; Views.Add(view); view.DispatchAttached(true); }
		public void RemoveView(View view) { Views.Remove(view); view.DispatchAttached(false); }
		public void UpdateViewLayout(View view, ViewGroup.LayoutParams @params) => view.LayoutParameters = @params;
	}

	public class WindowManagerLayoutParams : ViewGroup.LayoutParams
	{
		public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
		public WindowManagerLayoutParams(int w, int h) : base(w, h) { }
		public GravityFlags Gravity;
		public int X, Y;
		public float HorizontalMargin, VerticalMargin;
		public float DimAmount;
		public float Alpha = 1f;
		public WindowManagerFlags Flags;
		public SoftInput SoftInputMode;
		public int WindowAnimations;
		public int Type;
		public IBinder Token;
		/// <summary>
		/// Only these fields are copied and nothing is returned, so Alpha, Token, Type and the
		/// margins keep their old values. Android's CopyFrom copies them too and returns a mask of
		/// what changed.
		/// </summary>
		public void CopyFrom(WindowManagerLayoutParams o) { Width = o.Width; Height = o.Height; Gravity = o.Gravity; X = o.X; Y = o.Y; DimAmount = o.DimAmount; Flags = o.Flags; SoftInputMode = o.SoftInputMode; WindowAnimations = o.WindowAnimations; }
	}

	public interface IBinder : IJavaObject { }
	internal sealed class WindowToken : Java.Lang.Object, IBinder { }

	/// <summary>A window: a decor view holding the content frame (android:id/content), and the focused view.</summary>
	public class Window : Java.Lang.Object
	{
		readonly Context _context;
		readonly FrameLayout _decor;
		readonly FrameLayout _content;
		bool _layoutPosted;
		internal readonly WindowToken Token = new WindowToken();

		public Window(Context context)
		{
			_context = context;
			_decor = new DecorViewImpl(context, this);
			_content = new FrameLayout(context) { Id = Android.Resource.Id.Content };
			_decor.AddView(_content);
		}

		public Context Context => _context;
		public View DecorView => _decor;
		internal FrameLayout ContentParent => _content;
		public View PeekDecorView() => _decor;
		LayoutInflater _inflater;
		/// <summary>An activity's own window has its own inflater; a dialog's window uses its context's.</summary>
		public LayoutInflater LayoutInflater => _inflater ?? (_inflater = _context is Android.App.Activity a && a.Window == this ? new PhoneLayoutInflater(_context) : LayoutInflater.From(_context));
		public View CurrentFocus { get; internal set; }
		public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
		public IWindowManager WindowManager => WindowManagerImpl.Instance;
		public Drawable BackgroundDrawable { get; private set; }

		public void SetContentView(int layoutResID) { _content.RemoveAllViews(); LayoutInflater.Inflate(layoutResID, _content, true); }
		public void SetContentView(View view) { _content.RemoveAllViews(); _content.AddView(view); }
		public void SetContentView(View view, ViewGroup.LayoutParams @params) { _content.RemoveAllViews(); _content.AddView(view, @params); }
		public View FindViewById(int id) => _decor.FindViewById(id);
		public void SetSoftInputMode(SoftInput mode) => Attributes.SoftInputMode = mode;
		public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
		public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
		public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
		public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
		public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;
		public void SetDimAmount(float amount) => Attributes.DimAmount = amount;
		public void SetWindowAnimations(int resId) => Attributes.WindowAnimations = resId;
		public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;
		public void SetBackgroundDrawableResource(int resId) => BackgroundDrawable = _context.Resources.GetDrawable(resId);
		/// <summary>
		/// The bar colours are dropped, and every feature request reports success whatever the
		/// feature.
		/// </summary>
		public void SetStatusBarColor(Color color) { }
		public void SetNavigationBarColor(Color color) { }
		public bool RequestFeature(WindowFeatures featureId) => true;
		public void SetType(int type) => Attributes.Type = type;
		public void SetAttributes(WindowManagerLayoutParams a) => Attributes = a;

		/// <summary>Measures and lays out the decor on the screen size and tells the global-layout listeners.</summary>
		public void PerformLayout()
		{
			// The decor always gets the whole screen with exact specs, whatever Attributes.Width,
			// Height or Gravity hold, so a dialog's window is also laid out full screen.
			_layoutPosted = false;
			var m = _context.Resources.DisplayMetrics;
			_decor.Measure(View.MeasureSpec.MakeMeasureSpec(m.WidthPixels, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(m.HeightPixels, MeasureSpecMode.Exactly));
			_decor.Layout(0, 0, m.WidthPixels, m.HeightPixels);
			_decor.ViewTreeObserver.DispatchOnGlobalLayout();
		}

		internal void ScheduleLayout()
		{
			if (_layoutPosted) return;
			_layoutPosted = true;
			StandInDevice.Post(PerformLayout);
		}

		sealed class DecorViewImpl : FrameLayout
		{
			readonly Window _window;
			public DecorViewImpl(Context c, Window w) : base(c) { _window = w; }
			internal override Window OwnerWindow => _window;
			public override void RequestLayout() { base.RequestLayout(); _window.ScheduleLayout(); }
		}
	}

	/// <summary>Reads layout XML files (by resource id, through ResourceRegistry) into views.</summary>
	public class LayoutInflater : Java.Lang.Object
	{
		public interface IFactory : IJavaObject { View OnCreateView(string name, Context context, IAttributeSet attrs); }
		public interface IFactory2 : IFactory { View OnCreateView(View parent, string name, Context context, IAttributeSet attrs); }

		static readonly Dictionary<string, Type> _typeCache = new Dictionary<string, Type>();

		protected LayoutInflater(Context context) { Context = context; }
		protected LayoutInflater(LayoutInflater original, Context newContext) { Context = newContext; Factory = original.Factory; Factory2 = original.Factory2; }
		protected LayoutInflater(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Context Context { get; private set; }
		public IFactory Factory { get; set; }
		public IFactory2 Factory2 { get; set; }

		public static LayoutInflater From(Context context) => (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
		internal static LayoutInflater Create(Context context) => new PhoneLayoutInflater(context);
		public static LayoutInflater FromContext(Context context) => From(context);

		public virtual LayoutInflater CloneInContext(Context newContext) => new PhoneLayoutInflater(this, newContext);

		public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

		public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var builtin = ResourceRegistry.BuiltinLayout(resource);
			if (builtin != null)
			{
				var v = builtin(Context, root);
				if (root != null && attachToRoot) { root.AddView(v); return root; }
				return v;
			}
			var doc = XDocument.Load(ResourceRegistry.GetLayoutPath(resource), LoadOptions.SetLineInfo);
			return Inflate(doc.Root, root, attachToRoot);
		}

		public View Inflate(System.Xml.XmlReader parser, ViewGroup root, bool attachToRoot) => Inflate(XDocument.Load(parser).Root, root, attachToRoot);

		View Inflate(XElement element, ViewGroup root, bool attachToRoot)
		{
			if (element.Name.LocalName == "merge")
			{
				if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				InflateChildren(element, root);
				return root;
			}
			var attrs = new XmlAttributeSet(element);
			var view = CreateViewFromTag(root, element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName, attrs);
			ViewGroup.LayoutParams lp = null;
			if (root != null)
			{
				lp = root.GenerateLayoutParams(attrs);
				if (!attachToRoot) view.LayoutParameters = lp;
			}
			if (view is ViewGroup vg) InflateChildren(element, vg);
			if (root != null && attachToRoot)
			{
				root.AddView(view, lp);
				return root;
			}
			return view;
		}

		void InflateChildren(XElement parent, ViewGroup group)
		{
			foreach (var child in parent.Elements())
			{
				var name = child.Name.LocalName;
				if (name == "requestFocus") { group.RequestFocus(); continue; }
				if (name == "include")
				{
					var layout = ResourceRegistry.ResolveReference((string)child.Attribute("layout"));
					var included = Inflate(layout, group, false);
					var attrs = new XmlAttributeSet(child);
					var idValue = attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "id");
					if (idValue != null) included.Id = ResourceRegistry.ResolveReference(idValue);
					if (attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "layout_width") != null) included.LayoutParameters = group.GenerateLayoutParams(attrs);
					var vis = attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "visibility");
					if (vis != null) included.Visibility = XmlAttributeSet.ParseVisibility(vis);
					if (included != group) group.AddView(included, included.LayoutParameters ?? group.GenerateLayoutParams(new XmlAttributeSet(child)));
					continue;
				}
				Inflate(child, group, true);
			}
			group.OnFinishInflateInternal();
		}

		View CreateViewFromTag(View parent, string name, XmlAttributeSet attrs)
		{
			View view = Factory2?.OnCreateView(parent, name, Context, attrs) ?? Factory?.OnCreateView(name, Context, attrs);
			if (view == null)
			{
				view = name.IndexOf('.') < 0 ? OnCreateView(parent, name, attrs) : CreateView(name, null, attrs);
			}
			view.ApplyXmlAttributes(attrs);
			if (!(view is ViewGroup)) view.OnFinishInflateInternal();
			return view;
		}

		protected virtual View OnCreateView(View parent, string name, IAttributeSet attrs) => OnCreateView(name, attrs);

		protected virtual View OnCreateView(string name, IAttributeSet attrs)
		{
			foreach (var prefix in new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." })
			{
				var t = FindType(prefix + name);
				if (t != null) return Construct(t, attrs);
			}
			throw new InflateException("Binary XML: Error inflating class " + name);
		}

		/// <summary>Creates a view of a dotted class name; Java-style lowercase namespaces match any case.</summary>
		public View CreateView(string name, string prefix, IAttributeSet attrs)
		{
			var t = FindType((prefix ?? "") + name) ?? throw new InflateException("Binary XML: Error inflating class " + name);
			return Construct(t, attrs);
		}

		View Construct(Type t, IAttributeSet attrs)
		{
			var ctor = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
			if (ctor != null) return (View)ctor.Invoke(new object[] { Context, attrs });
			ctor = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context) }, null)
				?? throw new InflateException("Binary XML: no (Context, IAttributeSet) constructor on " + t.FullName);
			return (View)ctor.Invoke(new object[] { Context });
		}

		static Type FindType(string name)
		{
			lock (_typeCache)
			{
				if (_typeCache.TryGetValue(name, out var t)) return t;
				foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					// Names are matched ignoring case (the third argument is true). A tag written
					// textview still finds TextView, which Android's inflater would refuse.
					t = asm.GetType(name, false, true);
					if (t == null && name.Contains('$')) t = asm.GetType(name.Replace('$', '+'), false, true);
					if (t != null && typeof(View).IsAssignableFrom(t)) break;
					t = null;
				}
				_typeCache[name] = t;
				return t;
			}
		}
	}

	internal sealed class PhoneLayoutInflater : LayoutInflater
	{
		public PhoneLayoutInflater(Context context) : base(context) { }
		public PhoneLayoutInflater(LayoutInflater original, Context newContext) : base(original, newContext) { }
	}

	public class InflateException : Java.Lang.Throwable
	{
		public InflateException(string message) : base(message) { }
	}

	/// <summary>The attributes of one layout element, as written in the XML file.</summary>
	public sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
	{
		public const string AndroidNs = "http://schemas.android.com/apk/res/android";
		readonly List<XAttribute> _attrs;
		public XElement Element { get; }

		public XmlAttributeSet(XElement element)
		{
			Element = element;
			_attrs = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
		}

		static string Prefix(XAttribute a)
		{
			if (a.Name.Namespace == XNamespace.None) return "";
			var p = a.Parent?.GetPrefixOfNamespace(a.Name.Namespace);
			return a.Name.NamespaceName == AndroidNs ? "android:" : (p ?? "app") + ":";
		}

		public int AttributeCount => _attrs.Count;
		public string GetAttributeName(int index) => Prefix(_attrs[index]) + _attrs[index].Name.LocalName;
		public string GetAttributeValue(int index) => _attrs[index].Value;
		public string GetAttributeValue(string namespaceUri, string name)
		{
			// For a namespace other than android, an attribute in any non-android namespace
			// matches. Asking for a custom namespace therefore finds an attribute under app: or
			// any other prefix, whereas Android compares namespaces exactly.
			var a = _attrs.FirstOrDefault(x => x.Name.LocalName == name && (namespaceUri == null || x.Name.NamespaceName == namespaceUri || (namespaceUri != AndroidNs && x.Name.NamespaceName != AndroidNs)));
			return a?.Value;
		}
		public int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue)
		{
			var v = GetAttributeValue(namespaceUri, attribute);
			var id = ResourceRegistry.ResolveReference(v);
			return id != 0 ? id : defaultValue;
		}
		public bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue) => bool.TryParse(GetAttributeValue(namespaceUri, attribute), out var b) ? b : defaultValue;
		public int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue) => int.TryParse(GetAttributeValue(namespaceUri, attribute), out var i) ? i : defaultValue;
		public float GetAttributeFloatValue(string namespaceUri, string attribute, float defaultValue) => float.TryParse(GetAttributeValue(namespaceUri, attribute), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
		public string IdAttribute => GetAttributeValue(AndroidNs, "id");
		public string StyleAttribute => (string)Element.Attribute("style");
		internal string Android(string name) => GetAttributeValue(AndroidNs, name);

		internal static ViewStates ParseVisibility(string v) => v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;

		/// <summary>Text of a literal or a @string/name reference.</summary>
		internal static string Text(Context c, string v)
		{
			if (v == null) return null;
			if (v.StartsWith("@string/") || v.StartsWith("@android:string/"))
			{
				var id = ResourceRegistry.ResolveReference(v);
				var s = id == 0 ? null : ResourceRegistry.ValueOf(id, "string");
				return s ?? v;
			}
			return v.StartsWith("\\@") ? v.Substring(1) : v;
		}

		internal static int Dimension(Context c, string v)
		{
			if (v == null) return 0;
			if (v == "match_parent" || v == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
			if (v == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
			if (v.StartsWith("@")) { var s = ResourceRegistry.ValueOf(ResourceRegistry.ResolveReference(v), "dimension"); return s == null ? 0 : (int)ResourceRegistry.ParseDimension(s, c.Resources.DisplayMetrics); }
			// A theme attribute reference such as ?attr/x gives 0 here, whereas Android resolves
			// it through the context's theme.
			if (v.StartsWith("?")) return 0;
			return (int)Math.Round(ResourceRegistry.ParseDimension(v, c.Resources.DisplayMetrics));
		}

		internal static GravityFlags Gravity(string v)
		{
			if (v == null) return GravityFlags.NoGravity;
			GravityFlags g = 0;
			foreach (var part in v.Split('|'))
			{
				var name = string.Concat(part.Trim().Split('_').Select(p => p.Length == 0 ? p : char.ToUpperInvariant(p[0]) + p.Substring(1)));
				if (System.Enum.TryParse<GravityFlags>(name, out var f)) g |= f;
			}
			return g;
		}
	}

	public class View : Java.Lang.Object, Drawable.ICallback, KeyEvent.ICallback
	{
		public interface IOnClickListener : IJavaObject { void OnClick(View v); }
		public interface IOnLongClickListener : IJavaObject { bool OnLongClick(View v); }
		public interface IOnTouchListener : IJavaObject { bool OnTouch(View v, MotionEvent e); }
		public interface IOnFocusChangeListener : IJavaObject { void OnFocusChange(View v, bool hasFocus); }
		public interface IOnKeyListener : IJavaObject { bool OnKey(View v, Keycode keyCode, KeyEvent e); }
		public interface IOnLayoutChangeListener : IJavaObject { void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom); }
		public interface IOnAttachStateChangeListener : IJavaObject { void OnViewAttachedToWindow(View attachedView); void OnViewDetachedFromWindow(View detachedView); }

		internal sealed class ClickListener : Java.Lang.Object, IOnClickListener
		{
			readonly Action<View> _a;
			public ClickListener(Action<View> a) { _a = a; }
			public void OnClick(View v) => _a(v);
		}

		sealed class ClickImplementor : Java.Lang.Object, IOnClickListener
		{
			public EventHandler Handler;
			public void OnClick(View v) => Handler?.Invoke(v, EventArgs.Empty);
		}

		public static class MeasureSpec
		{
			public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3fffffff) | (int)mode;
			public static int GetSize(int measureSpec) => measureSpec & 0x3fffffff;
			public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & unchecked((int)0xc0000000));
			public static string ToString(int measureSpec) => GetMode(measureSpec) + " " + GetSize(measureSpec);
		}

		public const int NoId = -1;

		Context _context;
		ViewStates _visibility;
		bool _enabled = true;
		ViewGroup.LayoutParams _layoutParams;
		IOnClickListener _onClick;
		IOnLongClickListener _onLongClick;
		IOnTouchListener _onTouch;
		IOnFocusChangeListener _onFocus;
		IOnKeyListener _onKey;
		readonly List<IOnLayoutChangeListener> _layoutListeners = new List<IOnLayoutChangeListener>();
		ViewTreeObserver _observer;
		int _measuredWidth, _measuredHeight;
		bool _attached;
		readonly Dictionary<int, Java.Lang.Object> _keyedTags = new Dictionary<int, Java.Lang.Object>();

		public View(Context context) { _context = context; }
		/// <summary>
		/// Attributes are not read here; the inflater applies them after construction through
		/// ApplyXmlAttributes. A subclass constructor therefore still sees the default Id, padding
		/// and visibility, unlike Android, where View's constructor reads them.
		/// </summary>
		public View(Context context, IAttributeSet attrs) : this(context) { }
		public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
		public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
		protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>Inflates a layout with the context's inflater.</summary>
		public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

		internal void AttachContext(Context context) { if (_context == null) _context = context; }

		public Context Context => _context;
		public Resources Resources => _context?.Resources ?? StandInDevice.Application?.Resources;
		public virtual int Id { get; set; } = NoId;
		public Java.Lang.Object Tag { get; set; }
		public Java.Lang.Object GetTag(int key) => _keyedTags.TryGetValue(key, out var v) ? v : null;
		public void SetTag(int key, Java.Lang.Object tag) => _keyedTags[key] = tag;
		public IViewParent Parent { get; internal set; }
		public View RootView { get { var v = this; while (v.Parent is View p) v = p; return v; } }
		public virtual ViewStates Visibility
		{
			get => _visibility;
			set
			{
				if (_visibility == value) return;
				var wasGone = _visibility == ViewStates.Gone || value == ViewStates.Gone;
				_visibility = value;
				OnVisibilityChanged(this, value);
				if (wasGone) RequestLayout();
				Invalidate();
			}
		}
		public virtual bool Enabled { get => _enabled; set { _enabled = value; RefreshDrawableState(); } }
		public bool Clickable { get; set; }
		public bool LongClickable { get; set; }
		public bool Focusable { get; set; }
		public bool FocusableInTouchMode { get; set; }
		public bool Selected { get; set; }
		public bool Activated { get; set; }
		public bool Pressed { get; set; }
		public bool SoundEffectsEnabled { get; set; } = true;
		public bool HapticFeedbackEnabled { get; set; } = true;
		/// <summary>
		/// A view counts as shown when it and every ancestor are visible and it is either attached
		/// or merely has a parent. Android also requires the view to be attached to a window.
		/// </summary>
		public bool IsShown { get { for (View v = this; v != null; v = v.Parent as View) if (v.Visibility != ViewStates.Visible) return false; return _attached || Parent != null; } }
		public bool IsAttachedToWindow => _attached;
		public bool IsLaidOut => Width > 0 || Height > 0;
		public bool IsInEditMode => false;
		/// <summary>
		/// These are fixed values: the view is never in edit mode and always in touch mode.
		/// </summary>
		public bool IsInTouchMode => true;
		/// <summary>
		/// Focus lives only in a Window's CurrentFocus, so a view outside any Window's tree never
		/// reports focus.
		/// </summary>
		public bool IsFocused => Window?.CurrentFocus == this;
		public virtual bool HasFocus => IsFocused;
		public bool HasFocusable => Focusable && Visibility == ViewStates.Visible;
		public float Alpha { get; set; } = 1f;
		public float TranslationX { get; set; }
		public float TranslationY { get; set; }
		public float ScaleX { get; set; } = 1f;
		public float ScaleY { get; set; } = 1f;
		public float Rotation { get; set; }
		public float Elevation { get; set; }
		public float PivotX { get; set; }
		public float PivotY { get; set; }
		public float GetX() => Left + TranslationX;
		public float GetY() => Top + TranslationY;
		public void SetX(float x) => TranslationX = x - Left;
		public void SetY(float y) => TranslationY = y - Top;
		public string ContentDescription { get; set; }
		public ImportantForAutofill ImportantForAutofill { get; set; }
		public LayerType LayerType { get; private set; }
		public void SetLayerType(LayerType layerType, Paint paint) => LayerType = layerType;
		public OverScrollMode OverScrollMode { get; set; }
		public ScrollbarStyles ScrollBarStyle { get; set; }
		public int ScrollBarSize { get; set; } = 4;
		public bool VerticalScrollBarEnabled { get; set; }
		public bool HorizontalScrollBarEnabled { get; set; }
		public bool ScrollbarFadingEnabled { get; set; }
		public bool HorizontalFadingEdgeEnabled { get; set; }
		public bool VerticalFadingEdgeEnabled { get; set; }
		public bool DrawingCacheEnabled { get; set; }
		public bool WillNotDraw { get; private set; }
		public void SetWillNotDraw(bool willNotDraw) => WillNotDraw = willNotDraw;
		public SystemUiFlags SystemUiVisibility { get; set; }
		public int MinimumHeight { get; private set; }
		public int MinimumWidth { get; private set; }
		public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;
		public void SetMinimumWidth(int minWidth) => MinimumWidth = minWidth;
		public virtual int SuggestedMinimumWidth => MinimumWidth;
		public virtual int SuggestedMinimumHeight => MinimumHeight;
		public int NextFocusDownId { get; set; } = NoId;
		public int NextFocusForwardId { get; set; } = NoId;
		public int NextFocusUpId { get; set; } = NoId;
		public int NextFocusLeftId { get; set; } = NoId;
		public int NextFocusRightId { get; set; } = NoId;
		public int LabelFor { get; set; }
		public int ScrollX { get; set; }
		public int ScrollY { get; set; }
		public void ScrollTo(int x, int y) { var ox = ScrollX; var oy = ScrollY; ScrollX = x; ScrollY = y; OnScrollChanged(x, y, ox, oy); }
		public void ScrollBy(int x, int y) => ScrollTo(ScrollX + x, ScrollY + y);
		public virtual bool CanScrollVertically(int direction) => false;
		public virtual bool CanScrollHorizontally(int direction) => false;

		public virtual ViewGroup.LayoutParams LayoutParameters
		{
			get => _layoutParams;
			set { _layoutParams = value; RequestLayout(); }
		}

		public int PaddingLeft { get; private set; }
		public int PaddingTop { get; private set; }
		public int PaddingRight { get; private set; }
		public int PaddingBottom { get; private set; }
		/// <summary>
		/// Start and end map straight to left and right, and no right-to-left layout direction is
		/// considered.
		/// </summary>
		public int PaddingStart => PaddingLeft;
		public int PaddingEnd => PaddingRight;
		public virtual void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; RequestLayout(); }
		public void SetPaddingRelative(int start, int top, int end, int bottom) => SetPadding(start, top, end, bottom);

		Drawable _background;
		public Drawable Background { get => _background; set => SetBackgroundDrawable(value); }
		public virtual void SetBackgroundDrawable(Drawable background) { _background = background; Invalidate(); }
		public void SetBackground(Drawable background) => SetBackgroundDrawable(background);
		public virtual void SetBackgroundColor(Color color) => SetBackgroundDrawable(new ColorDrawable(color));
		public virtual void SetBackgroundResource(int resid) => SetBackgroundDrawable(resid == 0 ? null : Resources.GetDrawable(resid));
		public Android.Content.Res.ColorStateList BackgroundTintList { get; set; }

		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
		public int Width => Right - Left;
		public int Height => Bottom - Top;
		public int MeasuredWidth => _measuredWidth;
		public int MeasuredHeight => _measuredHeight;
		public int MeasuredWidthAndState => _measuredWidth;
		public int MeasuredHeightAndState => _measuredHeight;
		public int Baseline => -1;
		public void GetLocationOnScreen(int[] location)
		{
			int x = 0, y = 0;
			// The location sums each view's Left and Top up to the root view, subtracting each
			// ancestor's scroll and adding translations truncated to int. A child at Left 10
			// inside a parent at Left 100 scrolled by 20 gives 10 + 100 - 20 = 90. No window
			// offset is added, so this equals GetLocationInWindow.
			for (View v = this; v != null; v = v.Parent as View) { x += v.Left - (v == this ? 0 : v.ScrollX) + (int)v.TranslationX; y += v.Top - (v == this ? 0 : v.ScrollY) + (int)v.TranslationY; }
			location[0] = x; location[1] = y;
		}
		public void GetLocationInWindow(int[] location) => GetLocationOnScreen(location);
		public bool GetGlobalVisibleRect(Rect r)
		{
			var loc = new int[2];
			GetLocationOnScreen(loc);
			r.Set(loc[0], loc[1], loc[0] + Width, loc[1] + Height);
			return IsShown && Width > 0 && Height > 0;
		}
		public bool GetLocalVisibleRect(Rect r) { r.Set(0, 0, Width, Height); return IsShown; }
		public void GetDrawingRect(Rect outRect) => outRect.Set(ScrollX, ScrollY, ScrollX + Width, ScrollY + Height);
		public void GetHitRect(Rect outRect) => outRect.Set(Left, Top, Right, Bottom);
		public void GetWindowVisibleDisplayFrame(Rect outRect)
		{
			// The result is always the full screen: no status bar, navigation bar or keyboard is
			// subtracted.
			var m = Resources.DisplayMetrics;
			outRect.Set(0, 0, m.WidthPixels, m.HeightPixels);
		}

		public ViewTreeObserver ViewTreeObserver
		{
			get
			{
				var root = RootView;
				return root == this ? (_observer ?? (_observer = new ViewTreeObserver())) : root.ViewTreeObserver;
			}
		}

		internal virtual Window OwnerWindow => (Parent as View)?.OwnerWindow;
		Window Window => RootView.OwnerWindow;
		public IBinder WindowToken => Window?.Token ?? (_attached ? WindowManagerImpl.Instance.DefaultToken : null);
		public IBinder ApplicationWindowToken => WindowToken;
		public Display Display => WindowManagerImpl.Instance.DefaultDisplay;

		// --- events and listeners -------------------------------------------------------------
		public event EventHandler Click
		{
			add
			{
				if (!(_onClick is ClickImplementor ci)) { ci = new ClickImplementor(); _onClick = ci; }
				ci.Handler += value;
				Clickable = true;
			}
			remove { if (_onClick is ClickImplementor ci) ci.Handler -= value; }
		}
		public event EventHandler<LongClickEventArgs> LongClick;
		public event EventHandler<TouchEventArgs> Touch;
		public event EventHandler<FocusChangeEventArgs> FocusChange;
		public event EventHandler<KeyEventArgs> KeyPress;
		public event EventHandler<LayoutChangeEventArgs> LayoutChange;
		public event EventHandler<ScrollChangeEventArgs> ScrollChange;
		public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;
		public event EventHandler<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow;

		public void SetOnClickListener(IOnClickListener l) { _onClick = l; if (l != null) Clickable = true; }
		public void SetOnLongClickListener(IOnLongClickListener l) { _onLongClick = l; if (l != null) LongClickable = true; }
		public void SetOnTouchListener(IOnTouchListener l) => _onTouch = l;
		public void SetOnKeyListener(IOnKeyListener l) => _onKey = l;
		public IOnFocusChangeListener OnFocusChangeListener { get => _onFocus; set => _onFocus = value; }
		public void SetOnFocusChangeListener(IOnFocusChangeListener l) => _onFocus = l;
		public void AddOnLayoutChangeListener(IOnLayoutChangeListener l) => _layoutListeners.Add(l);
		public void RemoveOnLayoutChangeListener(IOnLayoutChangeListener l) => _layoutListeners.Remove(l);
		public bool HasOnClickListeners => _onClick != null;

		/// <summary>Runs the click handlers, as a tap does.</summary>
		public virtual bool PerformClick()
		{
			if (_onClick == null) return false;
			_onClick.OnClick(this);
			return true;
		}
		public bool CallOnClick() => PerformClick();

		public virtual bool PerformLongClick()
		{
			var args = new LongClickEventArgs(true);
			if (LongClick != null) { LongClick(this, args); return args.Handled; }
			return _onLongClick?.OnLongClick(this) ?? false;
		}

		public virtual bool DispatchTouchEvent(MotionEvent e)
		{
			// A disabled but clickable view still runs its touch handlers here, whereas Android
			// never calls the touch listener of a disabled view.
			if (!Enabled && !Clickable) return false;
			if (Touch != null)
			{
				var args = new TouchEventArgs(true, e);
				Touch(this, args);
				if (args.Handled) return true;
			}
			else if (_onTouch != null && _onTouch.OnTouch(this, e)) return true;
			return OnTouchEvent(e);
		}

		public virtual bool OnTouchEvent(MotionEvent e)
		{
			if (!Enabled) return Clickable;
			if (!Clickable && !LongClickable) return false;
			switch (e.ActionMasked)
			{
				case MotionEventActions.Down: Pressed = true; if (Focusable && FocusableInTouchMode) RequestFocus(); break;
				case MotionEventActions.Up:
					// A long press is judged on the up event from its duration, not by a timer
					// while the finger is down. A down at 0 and an up at 600 pass the 500 ms
					// timeout, so PerformLongClick runs, and a click follows only if it returns
					// false. The up's position is not checked against the view's bounds.
					if (Pressed) { Pressed = false; if (e.EventTime - e.DownTime >= ViewConfiguration.LongPressTimeout && LongClickable && PerformLongClick()) break; PerformClick(); }
					break;
				case MotionEventActions.Cancel: Pressed = false; break;
			}
			return true;
		}

		public virtual bool DispatchKeyEvent(KeyEvent e)
		{
			if (KeyPress != null)
			{
				var args = new KeyEventArgs(true, e.KeyCode, e);
				KeyPress(this, args);
				if (args.Handled) return true;
			}
			else if (_onKey != null && _onKey.OnKey(this, e.KeyCode, e)) return true;
			return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
		}
		public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;
		public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e)
		{
			if ((keyCode == Keycode.Enter || keyCode == Keycode.DpadCenter) && Clickable) return PerformClick();
			return false;
		}
		public virtual bool OnKeyPreIme(Keycode keyCode, KeyEvent e) => false;

		// --- focus -----------------------------------------------------------------------------
		public bool RequestFocus() => RequestFocus(FocusSearchDirection.Down);
		/// <summary>
		/// A non-focusable ViewGroup passes the request to its children in order, whatever
		/// DescendantFocusability says. Any other visible view takes focus, focusable or not and
		/// enabled or not, whereas Android refuses a view that is not focusable. The direction is
		/// only passed on.
		/// </summary>
		public bool RequestFocus(FocusSearchDirection direction)
		{
			var w = Window;
			if (Visibility != ViewStates.Visible) return false;
			if (this is ViewGroup g && !Focusable)
			{
				foreach (var c in g.Children) if (c.RequestFocus(direction)) return true;
				return false;
			}
			var old = w?.CurrentFocus;
			if (old == this) return true;
			if (w != null) w.CurrentFocus = this;
			old?.DispatchFocus(false);
			DispatchFocus(true);
			return true;
		}
		public bool RequestFocusFromTouch() => RequestFocus();
		public virtual void ClearFocus()
		{
			var w = Window;
			if (w == null || w.CurrentFocus != this) return;
			w.CurrentFocus = null;
			DispatchFocus(false);
		}
		internal void DispatchFocus(bool gained)
		{
			OnFocusChanged(gained, FocusSearchDirection.Down, null);
			_onFocus?.OnFocusChange(this, gained);
			FocusChange?.Invoke(this, new FocusChangeEventArgs(true, gained));
		}
		protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect) { }
		public View FindFocus() => Window?.CurrentFocus;
		/// <summary>
		/// Next and previous come from the order of a depth-first walk over visible, focusable,
		/// enabled views, not from screen geometry as on Android, and the NextFocus ids are
		/// ignored. Up and left count as backward, like Backward.
		/// </summary>
		public View FocusSearch(FocusSearchDirection direction)
		{
			var all = new List<View>();
			void Walk(View v) { if (v.Visibility != ViewStates.Visible) return; if (v.Focusable && v.Enabled) all.Add(v); if (v is ViewGroup g) foreach (var c in g.Children) Walk(c); }
			Walk(RootView);
			var i = all.IndexOf(this);
			var forward = direction == FocusSearchDirection.Down || direction == FocusSearchDirection.Forward || direction == FocusSearchDirection.Right;
			var j = forward ? i + 1 : i - 1;
			return j >= 0 && j < all.Count ? all[j] : null;
		}

		// --- tree ------------------------------------------------------------------------------
		public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);
		public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
		internal virtual View FindViewTraversal(int id) => Id == id ? this : null;
		public View FindViewWithTag(Java.Lang.Object tag) => FindViewWithTagTraversal(tag);
		internal virtual View FindViewWithTagTraversal(Java.Lang.Object tag) => Tag != null && Tag.Equals(tag) ? this : null;

		public virtual void RequestLayout() { if (Parent is View p) p.RequestLayout(); }
		public virtual void Invalidate() { }
		public virtual void Invalidate(Rect dirty) => Invalidate();
		public virtual void Invalidate(int l, int t, int r, int b) => Invalidate();
		public void PostInvalidate() => StandInDevice.Post(Invalidate);
		public void PostInvalidateOnAnimation() => StandInDevice.Post(Invalidate);
		public void ForceLayout() { }
		public bool IsLayoutRequested { get; internal set; }
		public void SetFadingEdgeLength(int length) { }
		/// <summary>
		/// Moving to the front removes and re-adds the view, so it is detached, attached again and
		/// loses any focus it held. Android's BringToFront only reorders the children.
		/// </summary>
		public void BringToFront() { if (Parent is ViewGroup g) { g.RemoveView(this); g.AddView(this); } }

		public bool Post(Action action) { StandInDevice.Post(action); return true; }
		public bool Post(Java.Lang.IRunnable action) { StandInDevice.Post(action.Run); return true; }
		public bool PostDelayed(Action action, long delayMillis) { StandInDevice.Post(action, delayMillis); return true; }
		public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) { StandInDevice.Post(action.Run, delayMillis); return true; }
		public bool RemoveCallbacks(Action action) { StandInDevice.RemoveCallbacks(action); return true; }
		public bool RemoveCallbacks(Java.Lang.IRunnable action) { StandInDevice.RemoveCallbacks(action.Run); return true; }
		public void PostOnAnimation(Action action) => StandInDevice.Post(action);

		// --- measure / layout / draw -----------------------------------------------------------
		public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

		protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			var content = ContentSize(widthMeasureSpec, heightMeasureSpec);
			SetMeasuredDimension(ResolveSize(Math.Max(SuggestedMinimumWidth, content.w + PaddingLeft + PaddingRight), widthMeasureSpec),
				ResolveSize(Math.Max(SuggestedMinimumHeight, content.h + PaddingTop + PaddingBottom), heightMeasureSpec));
		}

		/// <summary>Size of what the view shows inside its padding (text, image).</summary>
		internal virtual (int w, int h) ContentSize(int widthMeasureSpec, int heightMeasureSpec) => (0, 0);

		protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { _measuredWidth = measuredWidth; _measuredHeight = measuredHeight; }
		internal void SetMeasured(int w, int h) => SetMeasuredDimension(w, h);

		public static int GetDefaultSize(int size, int measureSpec)
		{
			switch (MeasureSpec.GetMode(measureSpec))
			{
				case MeasureSpecMode.AtMost:
				case MeasureSpecMode.Exactly: return MeasureSpec.GetSize(measureSpec);
				default: return size;
			}
		}

		public static int ResolveSize(int size, int measureSpec)
		{
			var specSize = MeasureSpec.GetSize(measureSpec);
			switch (MeasureSpec.GetMode(measureSpec))
			{
				case MeasureSpecMode.AtMost: return Math.Min(size, specSize);
				case MeasureSpecMode.Exactly: return specSize;
				default: return size;
			}
		}
		/// <summary>
		/// The child state is ignored and no too-small bit is ever added, so MeasuredWidthAndState
		/// always equals MeasuredWidth.
		/// </summary>
		public static int ResolveSizeAndState(int size, int measureSpec, int childMeasuredState) => ResolveSize(size, measureSpec);
		public static int CombineMeasuredStates(int curState, int newState) => curState | newState;

		public void Layout(int l, int t, int r, int b)
		{
			int ol = Left, ot = Top, or = Right, ob = Bottom;
			var changed = l != ol || t != ot || r != or || b != ob;
			Left = l; Top = t; Right = r; Bottom = b;
			if (changed && (r - l != or - ol || b - t != ob - ot)) OnSizeChanged(r - l, b - t, or - ol, ob - ot);
			OnLayout(changed, l, t, r, b);
			if (changed)
			{
				foreach (var li in _layoutListeners.ToList()) li.OnLayoutChange(this, l, t, r, b, ol, ot, or, ob);
				LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b, ol, ot, or, ob));
			}
		}
		protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
		protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
		protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt)
		{
			ScrollChange?.Invoke(this, new ScrollChangeEventArgs(this, l, t, oldl, oldt));
			ViewTreeObserver.DispatchOnScrollChanged();
		}
		public virtual void Draw(Canvas canvas) { _background?.Draw(canvas); OnDraw(canvas); DispatchDraw(canvas); }
		protected virtual void OnDraw(Canvas canvas) { }
		protected virtual void DispatchDraw(Canvas canvas) { }
		protected virtual void OnFinishInflate() { }
		internal void OnFinishInflateInternal() => OnFinishInflate();
		protected virtual void OnAttachedToWindow() { }
		protected virtual void OnDetachedFromWindow() { }
		protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility) { }
		protected virtual void OnWindowVisibilityChanged(ViewStates visibility) { }
		public virtual void OnWindowFocusChanged(bool hasWindowFocus) { }
		protected virtual void OnConfigurationChanged(Configuration newConfig) { }
		protected virtual void OnOverScrolled(int scrollX, int scrollY, bool clampedX, bool clampedY) { }
		protected virtual IParcelable OnSaveInstanceState() => null;
		protected virtual void OnRestoreInstanceState(IParcelable state) { }

		internal virtual void DispatchAttached(bool attached)
		{
			if (_attached == attached) return;
			_attached = attached;
			if (attached) { OnAttachedToWindow(); ViewAttachedToWindow?.Invoke(this, new ViewAttachedToWindowEventArgs(this)); }
			else { OnDetachedFromWindow(); ViewDetachedFromWindow?.Invoke(this, new ViewDetachedFromWindowEventArgs(this)); }
		}
		internal bool Attached => _attached;

		// --- drawable state --------------------------------------------------------------------
		public int[] GetDrawableState() => OnCreateDrawableState(0);
		protected virtual int[] OnCreateDrawableState(int extraSpace)
		{
			var s = new List<int>();
			if (Enabled) s.Add(Android.Resource.Attribute.StateEnabled);
			if (Pressed) s.Add(Android.Resource.Attribute.StatePressed);
			if (Selected) s.Add(Android.Resource.Attribute.StateSelected);
			if (Activated) s.Add(Android.Resource.Attribute.StateActivated);
			if (IsFocused) s.Add(Android.Resource.Attribute.StateFocused);
			var r = new int[s.Count + extraSpace];
			s.CopyTo(r);
			return r;
		}
		protected static int[] MergeDrawableStates(int[] baseState, int[] additionalState)
		{
			var i = baseState.Length - 1;
			while (i >= 0 && baseState[i] == 0) i--;
			Array.Copy(additionalState, 0, baseState, i + 1, Math.Min(additionalState.Length, baseState.Length - i - 1));
			return baseState;
		}
		public void RefreshDrawableState() => DrawableStateChanged();
		protected virtual void DrawableStateChanged() { }
		public virtual void JumpDrawablesToCurrentState() { }
		public void InvalidateDrawable(Drawable who) => Invalidate();
		public void ScheduleDrawable(Drawable who, Java.Lang.IRunnable what, long when) { }
		public void UnscheduleDrawable(Drawable who, Java.Lang.IRunnable what) { }

		// --- misc ------------------------------------------------------------------------------
		public bool PerformHapticFeedback(FeedbackConstants feedbackConstant) => true;
		public void PlaySoundEffect(SoundEffects soundConstant) { }
		public void SetOnCreateContextMenuListener(Java.Lang.Object l) { }
		public void CancelLongPress() { }
		public void AnnounceForAccessibility(string text) { }

		/// <summary>Applies the common android: attributes of a layout element.</summary>
		internal virtual void ApplyXmlAttributes(XmlAttributeSet a)
		{
			// Only the attributes read below are applied; style, onClick and every other attribute
			// are ignored.
			var id = a.Android("id");
			if (id != null) Id = ResourceRegistry.ResolveReference(id);
			var vis = a.Android("visibility");
			if (vis != null) _visibility = XmlAttributeSet.ParseVisibility(vis);
			if (a.Android("enabled") == "false") _enabled = false;
			if (a.Android("clickable") != null) Clickable = a.Android("clickable") == "true";
			if (a.Android("focusable") != null) Focusable = a.Android("focusable") == "true";
			if (a.Android("focusableInTouchMode") == "true") FocusableInTouchMode = Focusable = true;
			if (a.Android("selected") == "true") Selected = true;
			if (a.Android("contentDescription") != null) ContentDescription = XmlAttributeSet.Text(Context, a.Android("contentDescription"));
			if (a.Android("tag") != null) Tag = XmlAttributeSet.Text(Context, a.Android("tag"));
			if (a.Android("alpha") != null) Alpha = a.GetAttributeFloatValue(XmlAttributeSet.AndroidNs, "alpha", 1f);
			if (a.Android("minHeight") != null) MinimumHeight = XmlAttributeSet.Dimension(Context, a.Android("minHeight"));
			if (a.Android("minWidth") != null) MinimumWidth = XmlAttributeSet.Dimension(Context, a.Android("minWidth"));
			var p = a.Android("padding");
			if (p != null) { var v = XmlAttributeSet.Dimension(Context, p); PaddingLeft = PaddingTop = PaddingRight = PaddingBottom = v; }
			if (a.Android("paddingLeft") != null) PaddingLeft = XmlAttributeSet.Dimension(Context, a.Android("paddingLeft"));
			if (a.Android("paddingStart") != null) PaddingLeft = XmlAttributeSet.Dimension(Context, a.Android("paddingStart"));
			if (a.Android("paddingRight") != null) PaddingRight = XmlAttributeSet.Dimension(Context, a.Android("paddingRight"));
			if (a.Android("paddingEnd") != null) PaddingRight = XmlAttributeSet.Dimension(Context, a.Android("paddingEnd"));
			if (a.Android("paddingTop") != null) PaddingTop = XmlAttributeSet.Dimension(Context, a.Android("paddingTop"));
			if (a.Android("paddingBottom") != null) PaddingBottom = XmlAttributeSet.Dimension(Context, a.Android("paddingBottom"));
			var bg = a.Android("background");
			if (bg != null && bg != "@null")
			{
				// A drawable reference yields a BitmapDrawable holding only the resource name and
				// id, whatever kind of drawable the resource is. A reference that does not resolve
				// leaves no background.
				if (bg.StartsWith("#")) _background = new ColorDrawable(Color.ParseColor(bg));
				else { var rid = ResourceRegistry.ResolveReference(bg); if (rid != 0 && ResourceRegistry.Lookup(rid).name != null) _background = new BitmapDrawable { ResourceName = ResourceRegistry.GetName(rid), ResourceId = rid }; }
			}
		}

		public override string ToString() => GetType().Name + (Id != NoId && ResourceRegistry.GetName(Id) != null ? "{id/" + ResourceRegistry.GetName(Id) + "}" : "");

		// --- event args ------------------------------------------------------------------------
		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs(bool handled) { Handled = handled; }
			public bool Handled { get; set; }
		}
		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}
		public class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs(bool handled, bool hasFocus) { Handled = handled; HasFocus = hasFocus; }
			public bool Handled { get; set; }
			public bool HasFocus { get; }
		}
		public class KeyEventArgs : EventArgs
		{
			public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
			public bool Handled { get; set; }
			public Keycode KeyCode { get; }
			public KeyEvent Event { get; }
		}
		public class LayoutChangeEventArgs : EventArgs
		{
			public LayoutChangeEventArgs(int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
			{ Left = left; Top = top; Right = right; Bottom = bottom; OldLeft = oldLeft; OldTop = oldTop; OldRight = oldRight; OldBottom = oldBottom; }
			public int Left { get; } public int Top { get; } public int Right { get; } public int Bottom { get; }
			public int OldLeft { get; } public int OldTop { get; } public int OldRight { get; } public int OldBottom { get; }
		}
		public class ScrollChangeEventArgs : EventArgs
		{
			public ScrollChangeEventArgs(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY) { V = v; ScrollX = scrollX; ScrollY = scrollY; OldScrollX = oldScrollX; OldScrollY = oldScrollY; }
			public View V { get; } public int ScrollX { get; } public int ScrollY { get; } public int OldScrollX { get; } public int OldScrollY { get; }
		}
		public class ViewAttachedToWindowEventArgs : EventArgs { public ViewAttachedToWindowEventArgs(View v) { AttachedView = v; } public View AttachedView { get; } }
		public class ViewDetachedFromWindowEventArgs : EventArgs { public ViewDetachedFromWindowEventArgs(View v) { DetachedView = v; } public View DetachedView { get; } }
	}

	public enum FeedbackConstants { LongPress = 0, VirtualKey = 1, KeyboardTap = 3, ContextClick = 6 }
	public enum SoundEffects { Click = 0 }

	public abstract class ViewGroup : View, IViewParent
	{
		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int FillParent = -1;
			public const int WrapContent = -2;
			public int Width;
			public int Height;
			public LayoutParams(int width, int height) { Width = width; Height = height; }
			public LayoutParams(LayoutParams source) { Width = source.Width; Height = source.Height; }
			public LayoutParams(Context c, IAttributeSet attrs)
			{
				Width = XmlAttributeSet.Dimension(c, attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "layout_width") ?? "wrap_content");
				Height = XmlAttributeSet.Dimension(c, attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "layout_height") ?? "wrap_content");
			}
			protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public int LeftMargin, TopMargin, RightMargin, BottomMargin;
			public MarginLayoutParams(int width, int height) : base(width, height) { }
			public MarginLayoutParams(LayoutParams source) : base(source)
			{
				if (source is MarginLayoutParams m) { LeftMargin = m.LeftMargin; TopMargin = m.TopMargin; RightMargin = m.RightMargin; BottomMargin = m.BottomMargin; }
			}
			public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
			{
				string A(string n) => attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, n);
				var all = A("layout_margin");
				if (all != null) LeftMargin = TopMargin = RightMargin = BottomMargin = XmlAttributeSet.Dimension(c, all);
				if (A("layout_marginLeft") != null) LeftMargin = XmlAttributeSet.Dimension(c, A("layout_marginLeft"));
				if (A("layout_marginStart") != null) LeftMargin = XmlAttributeSet.Dimension(c, A("layout_marginStart"));
				if (A("layout_marginRight") != null) RightMargin = XmlAttributeSet.Dimension(c, A("layout_marginRight"));
				if (A("layout_marginEnd") != null) RightMargin = XmlAttributeSet.Dimension(c, A("layout_marginEnd"));
				if (A("layout_marginTop") != null) TopMargin = XmlAttributeSet.Dimension(c, A("layout_marginTop"));
				if (A("layout_marginBottom") != null) BottomMargin = XmlAttributeSet.Dimension(c, A("layout_marginBottom"));
			}
			protected MarginLayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
			public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
			public int MarginStart { get => LeftMargin; set => LeftMargin = value; }
			public int MarginEnd { get => RightMargin; set => RightMargin = value; }
		}

		readonly List<View> _children = new List<View>();
		internal IReadOnlyList<View> Children => _children;

		protected ViewGroup(Context context) : base(context) { }
		protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
		protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public int ChildCount => _children.Count;
		public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;
		public int IndexOfChild(View child) => _children.IndexOf(child);
		public DescendantFocusability DescendantFocusability { get; set; }
		public bool ClipChildren { get; set; } = true;
		public bool ClipToPadding { get; set; } = true;
		public bool MotionEventSplittingEnabled { get; set; }
		public void SetClipChildren(bool clip) => ClipChildren = clip;
		public void SetClipToPadding(bool clip) => ClipToPadding = clip;
		public void SetAddStatesFromChildren(bool addsStates) { }

		public virtual void AddView(View child) => AddView(child, -1);
		public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
		public virtual void AddView(View child, int width, int height) { var lp = GenerateDefaultLayoutParams(); lp.Width = width; lp.Height = height; AddView(child, -1, lp); }
		public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
		public virtual void AddView(View child, int index, LayoutParams @params)
		{
			if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
			if (@params == null) @params = GenerateDefaultLayoutParams();
			if (!CheckLayoutParams(@params)) @params = GenerateLayoutParams(@params);
			child.LayoutParameters = @params;
			if (index < 0 || index > _children.Count) _children.Add(child); else _children.Insert(index, child);
			child.Parent = this;
			if (Attached) child.DispatchAttached(true);
			OnViewAdded(child);
			RequestLayout();
		}
		protected bool AddViewInLayout(View child, int index, LayoutParams @params) { AddView(child, index, @params); return true; }
		public virtual void RemoveView(View view)
		{
			if (!_children.Remove(view)) return;
			// As on a device, the focused view in what is removed loses the focus.
			if (view.HasFocus) view.FindFocus().ClearFocus();
			view.Parent = null;
			view.DispatchAttached(false);
			OnViewRemoved(view);
			RequestLayout();
		}
		public void RemoveViewInLayout(View view) => RemoveView(view);
		public virtual void RemoveViewAt(int index) => RemoveView(_children[index]);
		public virtual void RemoveViews(int start, int count) { foreach (var v in _children.Skip(start).Take(count).ToList()) RemoveView(v); }
		public virtual void RemoveAllViews() { foreach (var v in _children.ToList()) RemoveView(v); }
		public void RemoveAllViewsInLayout() => RemoveAllViews();
		public void UpdateViewLayout(View view, LayoutParams @params) => view.LayoutParameters = @params;
		public virtual void OnViewAdded(View child) { }
		public virtual void OnViewRemoved(View child) { }
		public void BringChildToFront(View child) => child.BringToFront();
		public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { _disallowIntercept = disallowIntercept; (Parent as ViewGroup)?.RequestDisallowInterceptTouchEvent(disallowIntercept); }
		bool _disallowIntercept;
		public virtual bool ShouldDelayChildPressedState() => true;
		public View FocusedChild => _children.FirstOrDefault(c => c.HasFocus);
		public override bool HasFocus => IsFocused || _children.Any(c => c.HasFocus);
		public void ClearChildFocus(View child) => child.ClearFocus();
		public void MeasureChild(View child, int parentWidthMeasureSpec, int parentHeightMeasureSpec)
		{
			var lp = child.LayoutParameters;
			child.Measure(GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight, lp.Width), GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom, lp.Height));
		}
		protected void MeasureChildren(int widthMeasureSpec, int heightMeasureSpec) { foreach (var c in _children) if (c.Visibility != ViewStates.Gone) MeasureChild(c, widthMeasureSpec, heightMeasureSpec); }
		protected void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
		{
			var lp = child.LayoutParameters;
			var m = lp as MarginLayoutParams;
			child.Measure(GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0) + widthUsed, lp.Width),
				GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0) + heightUsed, lp.Height));
		}

		public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
		{
			var mode = MeasureSpec.GetMode(spec);
			var size = Math.Max(0, MeasureSpec.GetSize(spec) - padding);
			if (childDimension >= 0) return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
			if (childDimension == LayoutParams.MatchParent)
				return mode == MeasureSpecMode.Unspecified ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : MeasureSpec.MakeMeasureSpec(size, mode);
			return mode == MeasureSpecMode.Unspecified ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.AtMost);
		}

		/// <summary>
		/// Every ViewGroup here hands out MarginLayoutParams, so layout_margin works in any group.
		/// Android's base ViewGroup makes plain LayoutParams instead.
		/// </summary>
		protected virtual LayoutParams GenerateDefaultLayoutParams() => new MarginLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
		public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);
		protected virtual LayoutParams GenerateLayoutParams(LayoutParams p) => new MarginLayoutParams(p);
		protected virtual bool CheckLayoutParams(LayoutParams p) => p != null;

		/// <summary>Default: children stacked on each other (as FrameLayout).</summary>
		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			int w = 0, h = 0;
			foreach (var c in _children)
			{
				if (c.Visibility == ViewStates.Gone) continue;
				MeasureChildWithMargins(c, widthMeasureSpec, 0, heightMeasureSpec, 0);
				var m = c.LayoutParameters as MarginLayoutParams;
				w = Math.Max(w, c.MeasuredWidth + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0));
				h = Math.Max(h, c.MeasuredHeight + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0));
			}
			SetMeasuredDimension(ResolveSize(Math.Max(w + PaddingLeft + PaddingRight, SuggestedMinimumWidth), widthMeasureSpec),
				ResolveSize(Math.Max(h + PaddingTop + PaddingBottom, SuggestedMinimumHeight), heightMeasureSpec));
		}

		/// <summary>
		/// Every visible child is placed at the top left, inside padding and margins, at its
		/// measured size, and layout gravity is never applied. FrameLayout keeps this placement
		/// too, unlike Android's FrameLayout, which honours layout_gravity.
		/// </summary>
		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			foreach (var c in _children)
			{
				if (c.Visibility == ViewStates.Gone) continue;
				var m = c.LayoutParameters as MarginLayoutParams;
				var x = PaddingLeft + (m?.LeftMargin ?? 0);
				var y = PaddingTop + (m?.TopMargin ?? 0);
				c.Layout(x, y, x + c.MeasuredWidth, y + c.MeasuredHeight);
			}
		}

		public override bool DispatchTouchEvent(MotionEvent e)
		{
			// Each event is hit-tested against the children on its own, last added first, and
			// shifted into the child's space and back. A child at Left 50 gets x 70 as 20. No
			// touch target is kept from the down event, and no cancel reaches a child when
			// interception begins, unlike Android.
			if (!_disallowIntercept && OnInterceptTouchEvent(e)) return base.DispatchTouchEvent(e);
			float x = e.GetX() + ScrollX, y = e.GetY() + ScrollY;
			for (int i = _children.Count - 1; i >= 0; i--)
			{
				var c = _children[i];
				if (c.Visibility != ViewStates.Visible || x < c.Left || x >= c.Right || y < c.Top || y >= c.Bottom) continue;
				e.OffsetLocation(-c.Left, -c.Top);
				var handled = c.DispatchTouchEvent(e);
				e.OffsetLocation(c.Left, c.Top);
				if (handled) return true;
			}
			return base.DispatchTouchEvent(e);
		}
		public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

		public override bool DispatchKeyEvent(KeyEvent e)
		{
			var focused = FocusedChild;
			if (focused != null && focused.DispatchKeyEvent(e)) return true;
			return base.DispatchKeyEvent(e);
		}

		protected override void DispatchDraw(Canvas canvas) { foreach (var c in _children) if (c.Visibility == ViewStates.Visible) DrawChild(canvas, c, 0); }
		protected virtual bool DrawChild(Canvas canvas, View child, long drawingTime) { child.Draw(canvas); return false; }

		internal override View FindViewTraversal(int id)
		{
			if (Id == id) return this;
			// By index, as Android walks its child array: a lookup from another thread meets no enumerator version check.
			for (var i = 0; i < ChildCount; i++) { var v = GetChildAt(i)?.FindViewTraversal(id); if (v != null) return v; }
			return null;
		}
		internal override View FindViewWithTagTraversal(Java.Lang.Object tag)
		{
			var me = base.FindViewWithTagTraversal(tag);
			if (me != null) return me;
			for (var i = 0; i < ChildCount; i++) { var v = GetChildAt(i)?.FindViewWithTagTraversal(tag); if (v != null) return v; }
			return null;
		}
		internal override void DispatchAttached(bool attached)
		{
			base.DispatchAttached(attached);
			foreach (var c in _children.ToList()) c.DispatchAttached(attached);
		}
		public override void RequestLayout() { base.RequestLayout(); }
		IViewParent IViewParent.Parent => Parent;
	}

}

namespace Android.Widget
{
	using Android.Views;

	/// <summary>A frame whose children sit on top of each other.</summary>
	public class FrameLayout : ViewGroup
	{
		public new class LayoutParams : MarginLayoutParams
		{
			public GravityFlags Gravity = (GravityFlags)(-1);
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { if (source is LayoutParams f) Gravity = f.Gravity; }
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { var g = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "layout_gravity"); if (g != null) Gravity = XmlAttributeSet.Gravity(g); }
			protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		}

		public FrameLayout(Context context) : base(context) { }
		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
		protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>
		/// MeasureAllChildren and Foreground are only stored: gone children are still skipped when
		/// measuring, and no foreground is drawn.
		/// </summary>
		public bool MeasureAllChildren { get; set; }
		public Drawable Foreground { get; set; }
		public GravityFlags ForegroundGravity { get; set; }
		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
	}
}

namespace Android.Views.Autofill
{
	public sealed class AutofillManager : Java.Lang.Object
	{
		public bool IsEnabled => false;
		public void Cancel() { }
	}
}

namespace Android.Views.InputMethods
{
	public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7, ImeMaskAction = 255, ImeNull = 0 }

	[Flags]
	public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

	[Flags]
	public enum ShowFlags { Implicit = 1, Forced = 2 }

	/// <summary>The soft keyboard: whether it is shown, and for which view.</summary>
	public class InputMethodManager : Java.Lang.Object
	{
		/// <summary>
		/// Only the view the keyboard is shown for is tracked, and ShowSoftInput always succeeds.
		/// HideSoftInputFromWindow ignores its token and hides whatever is shown.
		/// </summary>
		public bool IsAcceptingText => ShownFor != null;
		public View ShownFor { get; private set; }
		public bool IsActive => true;
		public bool ShowSoftInput(View view, ShowFlags flags) { ShownFor = view; return true; }
		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { var was = ShownFor != null; ShownFor = null; return was; }
		public bool HideSoftInputFromWindow(IBinder windowToken, int flags) => HideSoftInputFromWindow(windowToken, (HideSoftInputFlags)flags);
		public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { if (ShownFor == null) ShownFor = StandInDevice.CurrentActivity?.CurrentFocus; else ShownFor = null; }
		public void ToggleSoftInputFromWindow(IBinder windowToken, ShowFlags showFlags, HideSoftInputFlags hideFlags) => ToggleSoftInput(showFlags, hideFlags);
		public void RestartInput(View view) { }
		public bool IsActiveFor(View view) => ShownFor == view;
	}
}

namespace Android.Views.Animations
{
	using Android.Animation;

	public interface IInterpolator : ITimeInterpolator { }
	public class BaseInterpolator : Java.Lang.Object, IInterpolator { public virtual float GetInterpolation(float input) => input; }
	public class DecelerateInterpolator : BaseInterpolator
	{
		readonly float _f = 1f;
		public DecelerateInterpolator() { }
		public DecelerateInterpolator(float factor) { _f = factor; }
		public override float GetInterpolation(float input) => _f == 1f ? 1f - (1f - input) * (1f - input) : (float)(1 - Math.Pow(1 - input, 2 * _f));
	}
	public class AccelerateInterpolator : BaseInterpolator
	{
		readonly float _f = 1f;
		public AccelerateInterpolator() { }
		public AccelerateInterpolator(float factor) { _f = factor; }
		public override float GetInterpolation(float input) => (float)Math.Pow(input, 2 * _f);
	}
}
