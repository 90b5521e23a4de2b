// Stand-in of Xamarin.Android (Mono.Android and the Android Support library) for running the app on
// this machine: Android.App (Application, Activity with its lifecycle, Dialog, AlertDialog, ...)
// and Android.Support.V4.App (FragmentActivity, Fragment, DialogFragment, FragmentManager).
// Activity starts, finishes and fragment transactions are posted to the UI queue as on a device
// (Android.Runtime.StandInDevice.Pump runs them); dialogs show at once and are recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Name { get; set; }
		public string Label { get; set; }
		public string Theme { get; set; }
		public string Icon { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public bool Exported { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
		public string TaskAffinity { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
		public string Name { get; set; }
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool Debuggable { get; set; }
		public bool LargeHeap { get; set; }
		public bool AllowBackup { get; set; }
	}

	public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

	public enum FragmentTransit { None = 0, EnterMask = 4096, ExitMask = 8192, FragmentOpen = 4097, FragmentClose = 8194, FragmentFade = 4099 }

	public class Application : ContextWrapper
	{
		public Application() { StandInDevice.Application = this; }
		protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { StandInDevice.Application = this; }
		public static Context Context => StandInDevice.Application;
		public virtual void OnCreate() { }
		public virtual void OnTerminate() { }
		public virtual void OnLowMemory() { }
		public virtual void OnConfigurationChanged(Configuration newConfig) { }
	}

	public class Activity : ContextThemeWrapper
	{
		enum Stage { None, Created, Started, Resumed, Paused, Stopped, Destroyed }
		Stage _stage;
		Window _window;
		Activity _caller;
		int _requestCode = -1;
		Result _resultCode = Result.Canceled;
		Intent _resultData;

		public Activity() { }
		protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Intent Intent { get; set; }
		LoaderManager _loaderManager;
		public LoaderManager LoaderManager => _loaderManager ?? (_loaderManager = new LoaderManager());
		public Application Application => StandInDevice.Application;
		public virtual Window Window => _window ?? (_window = new Window(this));
		public IWindowManager WindowManager => WindowManagerImpl.Instance;
		public override LayoutInflater LayoutInflater => Window.LayoutInflater;
		internal override LayoutInflater OwnInflater() => Window.LayoutInflater;
		public bool IsFinishing { get; private set; }
		public bool IsDestroyed => _stage == Stage.Destroyed;
		/// <summary>
		/// Always false here, since nothing recreates an activity on a configuration change. On
		/// Android it is true while the activity is being destroyed to be recreated.
		/// </summary>
		public bool IsChangingConfigurations => false;
		public View CurrentFocus => Window.CurrentFocus;
		/// <summary>
		/// A fixed task id of 1 for every activity, unlike Android, where it is the id of the task
		/// the activity runs in.
		/// </summary>
		public int TaskId => 1;
		public Activity Parent => null;
		public string Title { get; set; }
		/// <summary>True between OnResume and OnPause (stand-in helper for the host).</summary>
		public bool IsResumedForHost => _stage == Stage.Resumed;

		public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
		public virtual void SetContentView(View view) => Window.SetContentView(view);
		public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) => Window.SetContentView(view, @params);
		public View FindViewById(int id) => Window.FindViewById(id);
		public T FindViewById<T>(int id) where T : View => Window.FindViewById(id) as T;
		public void SetTitle(int titleId) => Title = GetString(titleId);

		public void RunOnUiThread(Action action)
		{
			if (StandInDevice.IsUiThread) action();
			else StandInDevice.Post(action);
		}
		public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);

		public virtual void StartActivityForResult(Intent intent, int requestCode) => Launch(this, intent, requestCode, this);
		public virtual void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);
		public void SetResult(Result resultCode) { _resultCode = resultCode; }
		public void SetResult(Result resultCode, Intent data) { _resultCode = resultCode; _resultData = data; }
		/// <summary>
		/// The nonRoot argument is ignored here: the activity is always paused and stopped, and
		/// true is returned. On Android, with nonRoot false, the call does nothing and returns
		/// false unless this activity is the root of its task.
		/// </summary>
		public bool MoveTaskToBack(bool nonRoot) { PerformPause(); PerformStop(); return true; }
		/// <summary>
		/// Does nothing here, whereas Android destroys the activity and creates a new instance of
		/// it.
		/// </summary>
		public virtual void Recreate() { }
		/// <summary>
		/// Ignored, so no transition animation runs here, unlike Android.
		/// </summary>
		public void OverridePendingTransition(int enterAnim, int exitAnim) { }
		public void SetRequestedOrientation(ScreenOrientation o) { }
		public ScreenOrientation RequestedOrientation { get; set; }
		/// <summary>
		/// Every permission is reported granted on the next UI queue pass, with no prompt. On
		/// Android the system asks the user, who may deny it.
		/// </summary>
		public void RequestPermissions(string[] permissions, int requestCode) =>
			StandInDevice.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(_ => Permission.Granted).ToArray()));

		/// <summary>Finishes the activity; it is destroyed and the one below it resumed when the UI queue runs.</summary>
		public virtual void Finish()
		{
			if (IsFinishing) return;
			IsFinishing = true;
			StandInDevice.Post(() =>
			{
				var top = StandInDevice.CurrentActivity == this;
				PerformPause();
				StandInDevice.Activities.Remove(this);
				var below = StandInDevice.CurrentActivity;
				if (top && below != null)
				{
					if (_caller == below && _requestCode >= 0) below.OnActivityResult(_requestCode, _resultCode, _resultData);
					below.PerformRestartAndResume();
				}
				PerformStop();
				PerformDestroy();
			});
		}
		/// <summary>The system's answer to the newest request for a result whose intent matches, as the activity that took it returns; false when none waits.</summary>
		public static bool AnswerRequestForResult(Func<Intent, bool> matches, Result resultCode, Intent data)
		{
			var request = StandInDevice.RequestsForResult.LastOrDefault(r => matches(r.Intent));
			if (request.Caller == null) return false;
			StandInDevice.RequestsForResult.Remove(request);
			request.Caller.OnActivityResult(request.RequestCode, resultCode, data);
			return true;
		}
		public void FinishAffinity() { foreach (var a in StandInDevice.Activities.ToList()) a.Finish(); }

		/// <summary>Starts the intent's activity type on the UI queue, or records the intent as handed to the system.</summary>
		internal static void Launch(Context from, Intent intent, int requestCode, Activity caller)
		{
			if (intent.ComponentType == null || !typeof(Activity).IsAssignableFrom(intent.ComponentType))
			{
				StandInDevice.SystemIntents.Add(intent);
				// Started for a result (a chooser, a gallery ...): the system's activity answers the caller later.
				if (caller != null && requestCode >= 0) StandInDevice.RequestsForResult.Add((intent, caller, requestCode));
				return;
			}
			StandInDevice.Post(() =>
			{
				// A new instance is made for every launch, and launch modes and flags such as
				// SingleTop are not honoured. OnNewIntent is therefore never called, as it can be
				// on Android.
				var a = (Activity)Activator.CreateInstance(intent.ComponentType, true);
				a.Intent = intent;
				a._caller = caller;
				a._requestCode = requestCode;
				var previous = StandInDevice.CurrentActivity;
				previous?.PerformPause();
				StandInDevice.Activities.Add(a);
				a.PerformCreate(null);
				a.PerformStart();
				a.PerformResume();
				if (previous != null)
				{
					previous.PerformStop();
					// ClearTop here finishes only the activity that was on top. Android instead
					// finishes every activity above an existing instance of the target and may
					// reuse that instance.
					if ((intent.Flags & ActivityFlags.ClearTop) != 0 || previous.GetType().GetCustomAttributes(typeof(ActivityAttribute), false).OfType<ActivityAttribute>().Any(x => x.NoHistory))
						previous.Finish();
				}
			});
		}

		internal void PerformCreate(Bundle state)
		{
			_stage = Stage.Created;
			OnCreate(state);
			DispatchToFragments(2);
		}
		internal void PerformStart()
		{
			_stage = Stage.Started;
			OnStart();
			DispatchToFragments(3);
		}
		internal void PerformResume()
		{
			_stage = Stage.Resumed;
			OnResume();
			DispatchToFragments(4);
			OnPostResume();
		}
		internal void PerformPause()
		{
			if (_stage != Stage.Resumed) return;
			_stage = Stage.Paused;
			DispatchToFragments(3);
			OnPause();
		}
		internal void PerformStop()
		{
			if (_stage != Stage.Paused) return;
			// The filled bundle is dropped, and PerformCreate always passes null. Saved instance
			// state therefore never comes back on creation, as it does on Android when an activity
			// is recreated.
			OnSaveInstanceState(new Bundle());
			_stage = Stage.Stopped;
			DispatchToFragments(2);
			OnStop();
		}
		internal void PerformRestartAndResume()
		{
			if (_stage == Stage.Stopped) { OnRestart(); PerformStart(); }
			if (_stage != Stage.Resumed) PerformResume();
		}
		internal void PerformDestroy()
		{
			if (_stage == Stage.Destroyed) return;
			DispatchToFragments(0);
			_stage = Stage.Destroyed;
			OnDestroy();
		}
		internal virtual void DispatchToFragments(int state) { }
		internal int FragmentHostState => _stage == Stage.Resumed ? 4 : _stage == Stage.Started || _stage == Stage.Paused ? 3 : _stage == Stage.Created || _stage == Stage.Stopped ? 2 : 0;

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState) => OnCreate(savedInstanceState);
		protected virtual void OnStart() { }
		protected virtual void OnRestart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPostResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnSaveInstanceState(Bundle outState) { }
		protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
		protected virtual void OnNewIntent(Intent intent) { }
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
		public virtual void OnBackPressed() => Finish();
		public virtual void OnConfigurationChanged(Configuration newConfig) { }
		public virtual void OnWindowFocusChanged(bool hasFocus) { }
		public virtual void OnLowMemory() { }
		public virtual void OnUserInteraction() { }
		/// <summary>
		/// Back calls OnBackPressed on key down here, while on Android the activity calls
		/// onBackPressed from onKeyUp.
		/// </summary>
		public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) { if (keyCode == Keycode.Back) { OnBackPressed(); return true; } return false; }
		public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e) => false;
		public virtual bool DispatchKeyEvent(KeyEvent e) => Window.DecorView.DispatchKeyEvent(e) || (e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e));
		public virtual bool DispatchTouchEvent(MotionEvent ev) { OnUserInteraction(); return Window.DecorView.DispatchTouchEvent(ev) || OnTouchEvent(ev); }
		public virtual bool OnTouchEvent(MotionEvent e) => false;
		public virtual void OnAttachedToWindow() { }
	}

	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		bool _created;
		Window _window;
		IDialogInterfaceOnDismissListener _dismissListener;
		IDialogInterfaceOnCancelListener _cancelListener;
		IDialogInterfaceOnShowListener _showListener;
		bool _cancelable = true;

		public Dialog(Context context) { Context = context; }
		/// <summary>
		/// The theme id is ignored here, unlike Android, which applies it to the dialog's window.
		/// </summary>
		public Dialog(Context context, int themeResId) : this(context) { }
		protected Dialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : this(context) { _cancelable = cancelable; _cancelListener = cancelListener; }
		protected Dialog(Context context, bool cancelable, EventHandler cancelHandler) : this(context) { _cancelable = cancelable; if (cancelHandler != null) CancelEvent += cancelHandler; }
		protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Context Context { get; private set; }
		public Window Window => _window ?? (_window = new Window(Context));
		public bool IsShowing { get; private set; }
		/// <summary>The title set on the dialog (what the host prints).</summary>
		public string TitleText { get; private set; }
		public Activity OwnerActivity { get; set; }
		public View CurrentFocus => Window.CurrentFocus;
		public LayoutInflater LayoutInflater => Window.LayoutInflater;

		public event EventHandler DismissEvent;
		public event EventHandler CancelEvent;
		public event EventHandler ShowEvent;
		public event EventHandler<DialogKeyEventArgs> KeyPress;

		public virtual void SetTitle(string title) => TitleText = title;
		public virtual void SetTitle(int titleId) => TitleText = Context.GetString(titleId);
		public virtual void SetTitle(Java.Lang.ICharSequence title) => TitleText = title?.ToString();
		public void SetCancelable(bool flag) => _cancelable = flag;
		/// <summary>
		/// Ignored, so a touch outside the dialog never cancels it here.
		/// </summary>
		public void SetCanceledOnTouchOutside(bool cancel) { }
		public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => _dismissListener = listener;
		public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => _cancelListener = listener;
		public void SetOnShowListener(IDialogInterfaceOnShowListener listener) => _showListener = listener;
		/// <summary>
		/// The listener is dropped and never called, unlike Android, which passes it the key events
		/// sent to the dialog.
		/// </summary>
		public void SetOnKeyListener(IDialogInterfaceOnKeyListener listener) { }
		public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
		public virtual void SetContentView(View view) => Window.SetContentView(view);
		public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) => Window.SetContentView(view, @params);
		public View FindViewById(int id) => Window.FindViewById(id);
		public T FindViewById<T>(int id) where T : View => Window.FindViewById(id) as T;
		/// <summary>
		/// Always true here without touching the window, whereas Android passes the request to the
		/// window, which can refuse or throw once content is set.
		/// </summary>
		public bool RequestWindowFeature(int featureId) => true;
		public bool RequestWindowFeature(WindowFeatures featureId) => true;

		internal void EnsureCreated()
		{
			if (_created) return;
			_created = true;
			OnCreate(null);
		}

		public virtual void Create() => EnsureCreated();

		public virtual void Show()
		{
			if (IsShowing) return;
			EnsureCreated();
			OnStart();
			IsShowing = true;
			if (!StandInDevice.ShownDialogs.Contains(this)) StandInDevice.ShownDialogs.Add(this);
			_showListener?.OnShow(this);
			ShowEvent?.Invoke(this, EventArgs.Empty);
		}

		public virtual void Hide() { IsShowing = false; }

		public virtual void Dismiss()
		{
			if (!IsShowing) return;
			IsShowing = false;
			OnStop();
			_dismissListener?.OnDismiss(this);
			DismissEvent?.Invoke(this, EventArgs.Empty);
		}

		public virtual void Cancel()
		{
			if (!IsShowing) return;
			_cancelListener?.OnCancel(this);
			CancelEvent?.Invoke(this, EventArgs.Empty);
			Dismiss();
		}

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnStop() { }
		public virtual void OnBackPressed() { if (_cancelable) Cancel(); }
		public virtual void OnAttachedToWindow() { }
		public virtual void OnDetachedFromWindow() { }
		public virtual void OnWindowFocusChanged(bool hasFocus) { }
		public virtual bool DispatchTouchEvent(MotionEvent ev) => Window.DecorView.DispatchTouchEvent(ev) || OnTouchEvent(ev);
		public virtual bool OnTouchEvent(MotionEvent e) => false;
		public virtual bool DispatchKeyEvent(KeyEvent e)
		{
			var args = new DialogKeyEventArgs(false, e.KeyCode, e);
			KeyPress?.Invoke(this, args);
			if (args.Handled) return true;
			if (Window.DecorView.DispatchKeyEvent(e)) return true;
			if (e.KeyCode == Keycode.Back && e.Action == KeyEventActions.Up) { OnBackPressed(); return true; }
			return false;
		}
		public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;

		public class DialogKeyEventArgs : EventArgs
		{
			public DialogKeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
			public bool Handled { get; set; }
			public Keycode KeyCode { get; }
			public KeyEvent Event { get; }
		}
	}

	/// <summary>
	/// A dialog with a title, a message or list, a custom view and up to three buttons
	/// (android:id/button1..3). Pressing a button runs its handler and dismisses the dialog, unless
	/// the app has set its own click handler on the button.
	/// </summary>
	public class AlertDialog : Dialog
	{
		string _message;
		View _view;
		readonly Dictionary<int, (string text, EventHandler<DialogClickEventArgs> handler)> _buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
		readonly Dictionary<int, Button> _buttonViews = new Dictionary<int, Button>();
		internal string[] Items;
		internal EventHandler<DialogClickEventArgs> ItemsHandler;
		internal IListAdapter ItemsAdapter;
		internal int CheckedItem = -1;
		internal bool SingleChoice;
		ListView _list;

		public AlertDialog(Context context) : base(context) { }
		public AlertDialog(Context context, int themeResId) : base(context, themeResId) { }
		protected AlertDialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener) { }
		protected AlertDialog(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler) { }
		protected AlertDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>The message text (what the host prints).</summary>
		public string MessageText => _message;
		public ListView ListView { get { EnsureCreated(); return _list; } }

		public void SetMessage(string message) { _message = message; if (_messageView != null) _messageView.Text = message; }
		public void SetMessage(Java.Lang.ICharSequence message) => SetMessage(message?.ToString());
		public void SetView(View view) => _view = view;
		/// <summary>
		/// Icons are dropped here, and no icon view is built.
		/// </summary>
		public void SetIcon(int iconId) { }
		public void SetIcon(Android.Graphics.Drawables.Drawable icon) { }
		public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => _buttons[whichButton] = (text, handler);
		public void SetButton(int whichButton, Java.Lang.ICharSequence text, EventHandler<DialogClickEventArgs> handler) => SetButton(whichButton, text?.ToString(), handler);
		public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogInterface.ButtonPositive, text, handler);

		public Button GetButton(int whichButton)
		{
			EnsureCreated();
			return _buttonViews.TryGetValue(whichButton, out var b) ? b : null;
		}

		TextView _messageView;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			if (Window.ContentParent.ChildCount > 0) return;
			var root = new LinearLayout(Context) { Orientation = Android.Widget.Orientation.Vertical };
			if (TitleText != null) root.AddView(new TextView(Context) { Id = Android.Resource.Id.Title, Text = TitleText });
			if (_message != null) root.AddView(_messageView = new TextView(Context) { Id = Android.Resource.Id.Message, Text = _message });
			if (Items != null || ItemsAdapter != null)
			{
				_list = new ListView(Context) { Id = Android.Resource.Id.List };
				_list.Adapter = ItemsAdapter ?? new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleListItem1, Items);
				if (SingleChoice) { _list.ChoiceMode = ChoiceMode.Single; if (CheckedItem >= 0) _list.SetItemChecked(CheckedItem, true); }
				_list.ItemClick += (s, e) =>
				{
					ItemsHandler?.Invoke(this, new DialogClickEventArgs(e.Position));
					if (!SingleChoice) Dismiss();
				};
				root.AddView(_list);
			}
			var custom = new FrameLayout(Context) { Id = Android.Resource.Id.Custom };
			if (_view != null) custom.AddView(_view);
			root.AddView(custom);
			var bar = new LinearLayout(Context) { Orientation = Android.Widget.Orientation.Horizontal };
			foreach (var which in new[] { DialogInterface.ButtonNeutral, DialogInterface.ButtonNegative, DialogInterface.ButtonPositive })
			{
				var id = which == DialogInterface.ButtonPositive ? Android.Resource.Id.Button1 : which == DialogInterface.ButtonNegative ? Android.Resource.Id.Button2 : Android.Resource.Id.Button3;
				var b = new Button(Context) { Id = id };
				if (_buttons.TryGetValue(which, out var spec))
				{
					b.Text = spec.text;
					var w = which;
					b.SetOnClickListener(new View.ClickListener(_ => { spec.handler?.Invoke(this, new DialogClickEventArgs(w)); Dismiss(); }));
				}
				else b.Visibility = ViewStates.Gone;
				_buttonViews[which] = b;
				bar.AddView(b);
			}
			root.AddView(bar);
			SetContentView(root);
		}

		public class Builder : Java.Lang.Object
		{
			readonly Context _context;
			readonly int _theme;
			string _title, _message;
			View _view;
			bool _cancelable = true;
			readonly Dictionary<int, (string, EventHandler<DialogClickEventArgs>)> _buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
			EventHandler _dismiss, _cancel;
			IDialogInterfaceOnDismissListener _dismissListener;
			IDialogInterfaceOnCancelListener _cancelListener;
			string[] _items;
			IListAdapter _adapter;
			EventHandler<DialogClickEventArgs> _itemsHandler;
			int _checked = -1;
			bool _single;

			public Builder(Context context) { _context = context; }
			public Builder(Context context, int themeResId) { _context = context; _theme = themeResId; }
			public Context Context => _context;

			public Builder SetTitle(string title) { _title = title; return this; }
			public Builder SetTitle(int titleId) { _title = _context.GetString(titleId); return this; }
			public Builder SetTitle(Java.Lang.ICharSequence title) { _title = title?.ToString(); return this; }
			public Builder SetMessage(string message) { _message = message; return this; }
			public Builder SetMessage(int messageId) { _message = _context.GetString(messageId); return this; }
			public Builder SetMessage(Java.Lang.ICharSequence message) { _message = message?.ToString(); return this; }
			public Builder SetView(View view) { _view = view; return this; }
			public Builder SetView(int layoutResId) { _view = LayoutInflater.From(_context).Inflate(layoutResId, null); return this; }
			public Builder SetIcon(int iconId) => this;
			public Builder SetIcon(Android.Graphics.Drawables.Drawable icon) => this;
			public Builder SetCancelable(bool cancelable) { _cancelable = cancelable; return this; }
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _buttons[DialogInterface.ButtonPositive] = (text, handler); return this; }
			public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(_context.GetString(textId), handler);
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _buttons[DialogInterface.ButtonNegative] = (text, handler); return this; }
			public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(_context.GetString(textId), handler);
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { _buttons[DialogInterface.ButtonNeutral] = (text, handler); return this; }
			public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton(_context.GetString(textId), handler);
			public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener l) { _dismissListener = l; return this; }
			public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener l) { _cancelListener = l; return this; }
			public Builder SetOnDismissListener(EventHandler h) { _dismiss = h; return this; }
			public Builder SetOnCancelListener(EventHandler h) { _cancel = h; return this; }
			public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { _items = items; _itemsHandler = handler; return this; }
			public Builder SetAdapter(IListAdapter adapter, EventHandler<DialogClickEventArgs> handler) { _adapter = adapter; _itemsHandler = handler; return this; }
			public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) { _items = items; _checked = checkedItem; _single = true; _itemsHandler = handler; return this; }
			public Builder SetSingleChoiceItems(IListAdapter adapter, int checkedItem, EventHandler<DialogClickEventArgs> handler) { _adapter = adapter; _checked = checkedItem; _single = true; _itemsHandler = handler; return this; }

			public virtual AlertDialog Create()
			{
				var d = new AlertDialog(_context, _theme);
				if (_title != null) d.SetTitle(_title);
				if (_message != null) d.SetMessage(_message);
				if (_view != null) d.SetView(_view);
				d.SetCancelable(_cancelable);
				foreach (var b in _buttons) d.SetButton(b.Key, b.Value.Item1, b.Value.Item2);
				d.Items = _items; d.ItemsAdapter = _adapter; d.ItemsHandler = _itemsHandler; d.CheckedItem = _checked; d.SingleChoice = _single;
				if (_dismissListener != null) d.SetOnDismissListener(_dismissListener);
				if (_cancelListener != null) d.SetOnCancelListener(_cancelListener);
				if (_dismiss != null) d.DismissEvent += _dismiss;
				if (_cancel != null) d.CancelEvent += _cancel;
				return d;
			}

			public AlertDialog Show()
			{
				var d = Create();
				d.Show();
				return d;
			}
		}
	}

	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog(Context context) : base(context) { }
		public ProgressDialog(Context context, int theme) : base(context, theme) { }
		public bool Indeterminate { get; set; }
		public int Progress { get; set; }
		public int Max { get; set; } = 100;
		/// <summary>
		/// The style is ignored here. OnCreate builds no progress bar, so Progress and Max are only
		/// stored.
		/// </summary>
		public void SetProgressStyle(ProgressDialogStyle style) { }
		public static ProgressDialog Show(Context context, string title, string message, bool indeterminate = false, bool cancelable = false)
		{
			var d = new ProgressDialog(context) { Indeterminate = indeterminate };
			d.SetTitle(title);
			d.SetMessage(message);
			d.SetCancelable(cancelable);
			d.Show();
			return d;
		}
	}

	public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

	public class DatePickerDialog : AlertDialog
	{
		public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
		{
			DatePicker = new DatePicker(context);
			DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
			SetView(DatePicker);
			SetButton(DialogInterface.ButtonPositive, "OK", (s, e) => callBack?.Invoke(this, new DateSetEventArgs(DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth)));
			SetButton(DialogInterface.ButtonNegative, "Cancel", (s, e) => Cancel());
		}
		public DatePicker DatePicker { get; }
		public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);

		public class DateSetEventArgs : EventArgs
		{
			public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth) { Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
			public int Year { get; }
			public int MonthOfYear { get; }
			public int DayOfMonth { get; }
			public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
		}
	}

	public enum AlarmType { RtcWakeup = 0, Rtc = 1, ElapsedRealtimeWakeup = 2, ElapsedRealtime = 3 }

	/// <summary>Alarms are recorded; the host decides whether to fire them.</summary>
	public class AlarmManager : Java.Lang.Object
	{
		public List<(AlarmType type, long triggerAtMillis, PendingIntent operation)> Alarms { get; } = new List<(AlarmType, long, PendingIntent)>();
		public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => Alarms.Add((type, triggerAtMillis, operation));
		public void Cancel(PendingIntent operation) => Alarms.RemoveAll(a => a.operation == operation);
	}

	[Flags]
	public enum PendingIntentFlags { OneShot = 0x40000000, NoCreate = 0x20000000, CancelCurrent = 0x10000000, UpdateCurrent = 0x08000000, Immutable = 0x04000000 }

	public sealed class PendingIntent : Java.Lang.Object
	{
		PendingIntent(Context context, Intent intent) { Context = context; Intent = intent; }
		public Context Context { get; }
		public Intent Intent { get; }
		/// <summary>
		/// Each call makes a new object, and requestCode and flags are ignored. Android may instead
		/// return or update an existing matching PendingIntent, and NoCreate can give null.
		/// </summary>
		public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent);
		public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent);
		/// <summary>
		/// Sending always starts an activity here, even for a PendingIntent made by GetBroadcast,
		/// where Android would send a broadcast.
		/// </summary>
		public void Send() => Context.StartActivity(Intent);
	}

	public class ActivityManager : Java.Lang.Object
	{
		public class MemoryInfo : Java.Lang.Object
		{
			public long AvailMem;
			public long TotalMem;
			public long Threshold;
			public bool LowMemory;
		}

		public void GetMemoryInfo(MemoryInfo outInfo)
		{
			// The figures come from the .NET garbage collector of this process, not from the
			// device memory that Android reports.
			var gc = GC.GetGCMemoryInfo();
			outInfo.TotalMem = gc.TotalAvailableMemoryBytes;
			outInfo.AvailMem = Math.Max(0, gc.TotalAvailableMemoryBytes - gc.MemoryLoadBytes);
			outInfo.Threshold = gc.HighMemoryLoadThresholdBytes;
			outInfo.LowMemory = gc.MemoryLoadBytes >= gc.HighMemoryLoadThresholdBytes;
		}

		/// <summary>
		/// This is the memory available to the .NET runtime in megabytes, not the per-app heap
		/// limit Android gives. LargeMemoryClass returns the same number.
		/// </summary>
		public int MemoryClass => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
		public int LargeMemoryClass => MemoryClass;
	}

}

namespace Android.Support.V4.App
{
	using Android.App;

	public class FragmentActivity : Activity
	{
		FragmentManager _fm;
		public FragmentActivity() { }
		protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public virtual FragmentManager SupportFragmentManager => _fm ?? (_fm = new FragmentManager(this, null));
		internal override void DispatchToFragments(int state) => _fm?.MoveAll(state);

		public override void OnBackPressed()
		{
			if (_fm != null && _fm.PopBackStackImmediate()) return;
			base.OnBackPressed();
		}

		/// <summary>
		/// Empty here, so no result reaches a fragment. The support library forwards results of
		/// requests a fragment started to that fragment's OnActivityResult.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
		public virtual void OnAttachFragment(Fragment fragment) { }
	}

	public class Fragment : Java.Lang.Object
	{
		internal int State;
		internal FragmentManager Manager;
		FragmentManager _child;
		Bundle _arguments;

		public Fragment() { }
		protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public FragmentActivity Activity => Manager?.HostActivity;
		public Context Context => Activity;
		public FragmentManager FragmentManager => Manager;
		public FragmentManager ChildFragmentManager => _child ?? (_child = new FragmentManager(null, this));
		internal FragmentManager ChildManagerIfAny => _child;
		public Fragment ParentFragment => Manager?.ParentFragment;
		public Bundle Arguments { get => _arguments; set => _arguments = value; }
		public string Tag { get; internal set; }
		public int Id { get; internal set; }
		public global::Android.Views.View View { get; internal set; }
		public bool IsAdded => Manager != null && !IsRemoving;
		public bool IsDetached { get; internal set; }
		public bool IsRemoving { get; internal set; }
		public bool IsHidden { get; internal set; }
		public bool IsVisible => IsAdded && !IsHidden && View != null && View.Visibility == ViewStates.Visible;
		public bool IsResumed => State >= 4;
		public bool IsInLayout => false;
		/// <summary>
		/// Always false, because state is never saved here.
		/// </summary>
		public bool IsStateSaved => false;
		public bool RetainInstance { get; set; }
		public bool HasOptionsMenu { get; private set; }
		public bool UserVisibleHint { get; set; } = true;
		public Fragment TargetFragment { get; private set; }
		public int TargetRequestCode { get; private set; }
		public Resources Resources => Activity?.Resources ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to Activity");
		public LayoutInflater LayoutInflater => Activity?.LayoutInflater;
		public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to an activity.");
		public Context RequireContext() => RequireActivity();

		public void SetTargetFragment(Fragment fragment, int requestCode) { TargetFragment = fragment; TargetRequestCode = requestCode; }
		public void SetHasOptionsMenu(bool hasMenu) => HasOptionsMenu = hasMenu;
		public string GetString(int resId) => Resources.GetString(resId);
		public void StartActivity(Intent intent) => Activity.StartActivity(intent);
		public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, requestCode);

		public virtual void OnAttach(Context context) { }
		[Obsolete] public virtual void OnAttach(Android.App.Activity activity) { }
		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnViewCreated(global::Android.Views.View view, Bundle savedInstanceState) { }
		public virtual void OnActivityCreated(Bundle savedInstanceState) { }
		public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
		public virtual void OnStart() { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnStop() { }
		public virtual void OnDestroyView() { }
		public virtual void OnDestroy() { }
		public virtual void OnDetach() { }
		public virtual void OnSaveInstanceState(Bundle outState) { }
		public virtual void OnHiddenChanged(bool hidden) { }
		public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
		public virtual void OnConfigurationChanged(Configuration newConfig) { }
		public virtual void OnLowMemory() { }
		public virtual void OnAttachFragment(Fragment childFragment) { }
		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
		public virtual LayoutInflater OnGetLayoutInflater(Bundle savedInstanceState) => Activity.LayoutInflater;

		/// <summary>Moves this fragment up or down its lifecycle (0 none, 1 created, 2 view, 3 started, 4 resumed).</summary>
		// As in the support library, the state is set before OnStart/OnResume/OnPause/OnStop, so IsResumed is true in OnResume.
		internal virtual void MoveToState(int target)
		{
			while (State < target)
			{
				switch (State)
				{
					case 0:
						OnAttach(Activity);
						OnAttach((Android.App.Activity)Activity);
						Manager.HostActivity?.OnAttachFragment(this);
						ParentFragment?.OnAttachFragment(this);
						OnCreate(null);
						State = 1;
						break;
					case 1:
						CreateView();
						State = 2;
						OnActivityCreated(null);
						OnViewStateRestored(null);
						_child?.MoveAll(2);
						break;
					case 2:
						State = 3;
						OnStart();
						_child?.MoveAll(3);
						break;
					case 3:
						State = 4;
						OnResume();
						_child?.MoveAll(4);
						break;
				}
			}
			while (State > target)
			{
				switch (State)
				{
					case 4:
						_child?.MoveAll(3);
						State = 3;
						OnPause();
						break;
					case 3:
						_child?.MoveAll(2);
						State = 2;
						OnStop();
						break;
					case 2:
						_child?.MoveAll(1);
						OnDestroyView();
						DestroyView();
						State = 1;
						break;
					case 1:
						_child?.MoveAll(0);
						OnDestroy();
						OnDetach();
						State = 0;
						break;
				}
			}
		}

		internal virtual void CreateView()
		{
			var container = Id != 0 ? Manager.FindContainer(Id) : null;
			var inflater = OnGetLayoutInflater(null);
			View = OnCreateView(inflater, container, null);
			if (View != null)
			{
				if (container != null) container.AddView(View);
				if (IsHidden) View.Visibility = ViewStates.Gone;
				OnViewCreated(View, null);
			}
		}

		internal virtual void DestroyView()
		{
			(View?.Parent as ViewGroup)?.RemoveView(View);
			View = null;
		}

		public override string ToString() => GetType().Name + (Tag != null ? " tag=" + Tag : "");
	}

	public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
	{
		public const int StyleNormal = 0, StyleNoTitle = 1, StyleNoFrame = 2, StyleNoInput = 3;
		bool _dismissed;
		bool _showsDialogSet;
		bool _showsDialog = true;

		public DialogFragment() { }
		protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Dialog Dialog { get; private set; }
		public bool ShowsDialog { get => _showsDialog; set { _showsDialog = value; _showsDialogSet = true; } }
		public bool Cancelable { get; set; } = true;
		public int Theme { get; private set; }

		/// <summary>
		/// Only the theme is kept here, and the style argument is ignored.
		/// </summary>
		public void SetStyle(int style, int theme) { Theme = theme; }

		public virtual void Show(FragmentManager manager, string tag)
		{
			_dismissed = false;
			manager.BeginTransaction().Add(this, tag).Commit();
		}

		public virtual int Show(FragmentTransaction transaction, string tag)
		{
			_dismissed = false;
			transaction.Add(this, tag);
			return transaction.Commit();
		}

		public void ShowNow(FragmentManager manager, string tag)
		{
			_dismissed = false;
			manager.BeginTransaction().Add(this, tag).CommitNow();
		}

		public virtual void Dismiss() => DismissInternal(false);
		public virtual void DismissAllowingStateLoss() => DismissInternal(true);

		void DismissInternal(bool allowStateLoss)
		{
			if (_dismissed) return;
			_dismissed = true;
			Dialog?.Dismiss();
			if (Manager != null) Manager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
		}

		public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity, Theme);
		public virtual void OnCancel(IDialogInterface dialog) { }
		public virtual void OnDismiss(IDialogInterface dialog)
		{
			if (!_dismissed) DismissInternal(true);
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			if (!_showsDialogSet) _showsDialog = Id == 0;
		}

		public override LayoutInflater OnGetLayoutInflater(Bundle savedInstanceState)
		{
			if (!_showsDialog) return base.OnGetLayoutInflater(savedInstanceState);
			Dialog = OnCreateDialog(savedInstanceState);
			if (Dialog == null) return base.OnGetLayoutInflater(savedInstanceState);
			return Dialog.Context.LayoutInflater;
		}

		internal override void CreateView()
		{
			base.CreateView();
			if (_showsDialog && Dialog != null)
			{
				if (View != null && View.Parent == null) Dialog.SetContentView(View);
				Dialog.OwnerActivity = Activity;
				Dialog.SetCancelable(Cancelable);
				Dialog.SetOnCancelListener(this);
				Dialog.SetOnDismissListener(this);
			}
		}

		/// <summary>As on Android, the dialog is shown in the fragment's OnStart, so a subclass sees it shown after base.OnStart().</summary>
		public override void OnStart()
		{
			base.OnStart();
			if (Dialog != null && _showsDialog && !Dialog.IsShowing && !_dismissed) Dialog.Show();
		}

		internal override void MoveToState(int target)
		{
			base.MoveToState(target);
			if (Dialog == null || !_showsDialog) return;
			if (State >= 3 && !Dialog.IsShowing && !_dismissed) Dialog.Show();
			else if (State < 3 && State >= 2 && Dialog.IsShowing) Dialog.Hide();
		}

		internal override void DestroyView()
		{
			if (Dialog != null)
			{
				_dismissed = true;
				Dialog.Dismiss();
				Dialog = null;
			}
			base.DestroyView();
		}
	}

	public class FragmentManager : Java.Lang.Object
	{
		internal readonly FragmentActivity HostActivityDirect;
		internal readonly Fragment ParentFragment;
		readonly List<Fragment> _added = new List<Fragment>();
		readonly List<FragmentTransaction> _pending = new List<FragmentTransaction>();
		readonly List<FragmentTransaction> _backStack = new List<FragmentTransaction>();
		public event EventHandler BackStackChanged;

		internal FragmentManager(FragmentActivity activity, Fragment parent) { HostActivityDirect = activity; ParentFragment = parent; }

		internal FragmentActivity HostActivity => HostActivityDirect ?? ParentFragment?.Activity;
		internal int HostState => HostActivityDirect != null ? HostActivityDirect.FragmentHostState : ParentFragment?.State ?? 0;

		public IList<Fragment> Fragments => _added.ToList();
		public int BackStackEntryCount => _backStack.Count;
		public bool IsDestroyed => HostState == 0 && HostActivity?.IsDestroyed == true;
		public bool IsStateSaved => false;

		public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
		/// <summary>
		/// Unlike the support library, this also finds fragments in committed transactions that
		/// have not run yet, so a tag is found right after Commit.
		/// </summary>
		public Fragment FindFragmentByTag(string tag) => _added.LastOrDefault(f => f.Tag == tag) ?? _pending.SelectMany(t => t.Adds).LastOrDefault(f => f.Tag == tag);
		public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.Id == id);
		public IBackStackEntry GetBackStackEntryAt(int index) => _backStack[index];

		internal ViewGroup FindContainer(int id)
		{
			var v = ParentFragment != null ? ParentFragment.View?.FindViewById(id) : HostActivity?.FindViewById(id);
			return v as ViewGroup ?? throw new Java.Lang.IllegalArgumentException($"No view found for id 0x{id:x} ({Android.Content.Res.ResourceRegistry.GetName(id)}) for fragment");
		}

		internal void Enqueue(FragmentTransaction t)
		{
			_pending.Add(t);
			StandInDevice.Post(() => ExecutePendingTransactions());
		}

		public bool ExecutePendingTransactions()
		{
			var any = _pending.Count > 0;
			while (_pending.Count > 0)
			{
				var t = _pending[0];
				_pending.RemoveAt(0);
				Run(t, false);
			}
			return any;
		}

		internal void Run(FragmentTransaction t, bool reverse)
		{
			for (int i = 0; i < t.Ops.Count; i++)
			{
				var op = t.Ops[reverse ? t.Ops.Count - 1 - i : i];
				var kind = op.kind;
				// A replace takes off what its container holds when it runs, not when it was queued: it becomes those
				// removes and its add, which a reversal undoes.
				if (kind == Op.Replace)
				{
					t.Ops.RemoveAt(i);
					t.Ops.InsertRange(i, _added.Where(f => f.Id == op.fragment.Id && f != op.fragment).Select(f => (Op.Remove, f)).Append((Op.Add, op.fragment)));
					i--;
					continue;
				}
				// Attach and Detach are not inverted here on reversal, so popping a transaction
				// that detached a fragment detaches it again. The support library turns them into
				// Detach and Attach.
				if (reverse) kind = kind == Op.Add ? Op.Remove : kind == Op.Remove ? Op.Add : kind == Op.Show ? Op.Hide : kind == Op.Hide ? Op.Show : kind;
				switch (kind)
				{
					case Op.Add: AddFragment(op.fragment); break;
					case Op.Remove: RemoveFragment(op.fragment); break;
					case Op.Show: SetHidden(op.fragment, false); break;
					case Op.Hide: SetHidden(op.fragment, true); break;
					case Op.Attach: op.fragment.IsDetached = false; if (op.fragment.State < 2) op.fragment.MoveToState(HostState); break;
					case Op.Detach: op.fragment.IsDetached = true; op.fragment.MoveToState(Math.Min(op.fragment.State, 1)); break;
				}
			}
			if (!reverse && t.BackStackName != null) { _backStack.Add(t); BackStackChanged?.Invoke(this, EventArgs.Empty); }
		}

		void AddFragment(Fragment f)
		{
			if (_added.Contains(f)) return;
			f.Manager = this;
			f.IsRemoving = false;
			_added.Add(f);
			f.MoveToState(HostState);
		}

		void RemoveFragment(Fragment f)
		{
			if (!_added.Contains(f)) return;
			f.IsRemoving = true;
			f.MoveToState(0);
			_added.Remove(f);
			f.Manager = null;
		}

		void SetHidden(Fragment f, bool hidden)
		{
			if (f.IsHidden == hidden) return;
			f.IsHidden = hidden;
			if (f.View != null) f.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
			f.OnHiddenChanged(hidden);
		}

		internal void MoveAll(int state)
		{
			foreach (var f in _added.ToList())
				if (!f.IsDetached) f.MoveToState(state);
		}

		public void PopBackStack() => StandInDevice.Post(() => PopBackStackImmediate());
		public void PopBackStack(string name, int flags) => StandInDevice.Post(() => PopBackStackImmediate(name, flags));
		public bool PopBackStackImmediate()
		{
			ExecutePendingTransactions();
			if (_backStack.Count == 0) return false;
			var t = _backStack[_backStack.Count - 1];
			_backStack.RemoveAt(_backStack.Count - 1);
			Run(t, true);
			BackStackChanged?.Invoke(this, EventArgs.Empty);
			return true;
		}
		public const int PopBackStackInclusive = 1;
		public bool PopBackStackImmediate(string name, int flags)
		{
			ExecutePendingTransactions();
			// Tracing the cases: a null name with flags 0 gives i equal to Count, so nothing is
			// popped and false returns. A null name with PopBackStackInclusive pops only the top
			// entry. On Android these pop the top entry and the whole back stack respectively.
			var i = name == null ? _backStack.Count - 1 : _backStack.FindLastIndex(t => t.BackStackName == name);
			if (i < 0) return false;
			if ((flags & PopBackStackInclusive) == 0) i++;
			if (i >= _backStack.Count) return false;
			while (_backStack.Count > i) PopBackStackImmediate();
			return true;
		}

		public interface IBackStackEntry : IJavaObject
		{
			string Name { get; }
			int Id { get; }
		}

		internal enum Op { Add, Remove, Show, Hide, Attach, Detach, Replace }
	}

	public class FragmentTransaction : Java.Lang.Object, FragmentManager.IBackStackEntry
	{
		readonly FragmentManager _manager;
		internal readonly List<(FragmentManager.Op kind, Fragment fragment)> Ops = new List<(FragmentManager.Op, Fragment)>();
		internal string BackStackName;
		bool _committed;

		public const int TransitNone = 0, TransitFragmentOpen = 4097, TransitFragmentClose = 8194, TransitFragmentFade = 4099;
		internal FragmentTransaction(FragmentManager manager) { _manager = manager; }
		internal IEnumerable<Fragment> Adds => Ops.Where(o => o.kind == FragmentManager.Op.Add || o.kind == FragmentManager.Op.Replace).Select(o => o.fragment);

		public string Name => BackStackName;
		/// <summary>
		/// Here the id is the object's hash code, unlike the support library, where it is a
		/// sequential back stack index.
		/// </summary>
		public int Id => GetHashCode();
		public bool IsEmpty => Ops.Count == 0;

		public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
		public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
		public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
		{
			fragment.Id = containerViewId;
			if (tag != null) fragment.Tag = tag;
			Ops.Add((FragmentManager.Op.Add, fragment));
			return this;
		}
		public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
		public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
		{
			fragment.Id = containerViewId;
			if (tag != null) fragment.Tag = tag;
			Ops.Add((FragmentManager.Op.Replace, fragment));
			return this;
		}
		public FragmentTransaction Remove(Fragment fragment) { Ops.Add((FragmentManager.Op.Remove, fragment)); return this; }
		public FragmentTransaction Show(Fragment fragment) { Ops.Add((FragmentManager.Op.Show, fragment)); return this; }
		public FragmentTransaction Hide(Fragment fragment) { Ops.Add((FragmentManager.Op.Hide, fragment)); return this; }
		public FragmentTransaction Attach(Fragment fragment) { Ops.Add((FragmentManager.Op.Attach, fragment)); return this; }
		public FragmentTransaction Detach(Fragment fragment) { Ops.Add((FragmentManager.Op.Detach, fragment)); return this; }
		public FragmentTransaction AddToBackStack(string name) { BackStackName = name ?? ""; return this; }
		/// <summary>
		/// The transition, the animations and the reordering flag are ignored here, so fragments
		/// change without animation.
		/// </summary>
		public FragmentTransaction SetTransition(int transit) => this;
		public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
		public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
		public FragmentTransaction SetReorderingAllowed(bool reorderingAllowed) => this;
		/// <summary>
		/// Does nothing here. The support library throws if AddToBackStack was already called, and
		/// makes later calls to AddToBackStack throw.
		/// </summary>
		public FragmentTransaction DisallowAddToBackStack() => this;

		/// <summary>Queues the transaction; it runs on the UI queue (or at ExecutePendingTransactions).</summary>
		public int Commit()
		{
			if (_committed) throw new Java.Lang.IllegalStateException("commit already called");
			_committed = true;
			_manager.Enqueue(this);
			return BackStackName != null ? _manager.BackStackEntryCount : -1;
		}
		public int CommitAllowingStateLoss() => Commit();
		public void CommitNow()
		{
			if (_committed) throw new Java.Lang.IllegalStateException("commit already called");
			_committed = true;
			_manager.Run(this, false);
		}
		public void CommitNowAllowingStateLoss() => CommitNow();
	}

	public static class ActivityCompat
	{
		public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
		/// <summary>
		/// Always false, so the app is never told to show a rationale.
		/// </summary>
		public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => false;
		public static void FinishAffinity(Android.App.Activity activity) => activity.FinishAffinity();
	}
}

namespace Android.Support.V4.Content
{
	public static class ContextCompat
	{
		public static Android.Graphics.Color GetColor(Context context, int id) => context.Resources.GetColor(id);
		public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
		public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
	}
}
