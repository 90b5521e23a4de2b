// Stand-in of Xamarin.Android (Mono.Android) for running the app on this machine: Android.Content,
// Android.Content.Res (with the resource registry that maps resource ids to names and layout
// files) and Android.Content.PM.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";
		public const string LayoutInflaterService = "layout_inflater";
		public const string ClipboardService = "clipboard";
		public const string AlarmService = "alarm";
		public const string ActivityService = "activity";
		public const string WindowService = "window";
		public const string ConnectivityService = "connectivity";

		protected Context() { }
		protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		static readonly Resources _resources = new Resources();
		static readonly Dictionary<string, Java.Lang.Object> _services = new Dictionary<string, Java.Lang.Object>();

		public virtual Resources Resources => _resources;
		public virtual Resources.Theme Theme => Resources.AppTheme;
		public virtual Context ApplicationContext => StandInDevice.Application ?? this;
		/// <summary>
		/// The package name is the lowercased namespace of the application class, or "standin.app"
		/// when there is none, whereas Android reads it from the manifest.
		/// </summary>
		public virtual string PackageName => StandInDevice.Application?.GetType().Namespace?.ToLowerInvariant() ?? "standin.app";
		public virtual PackageManager PackageManager { get; } = new PackageManager();
		public virtual ContentResolver ContentResolver { get; } = new ContentResolver();
		public virtual AssetManager Assets => Resources.Assets;
		public virtual Java.IO.File FilesDir => Dir("files");
		public virtual Java.IO.File CacheDir => Dir("cache");
		public virtual Java.IO.File GetExternalFilesDir(string type) => Dir(Path.Combine("external", type ?? ""));
		static Java.IO.File Dir(string name)
		{
			// These folders sit under ".standin" in the user's personal folder, are created on
			// demand and are shared by every context, whereas Android gives each app its own
			// private storage.
			var p = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), ".standin", name);
			Directory.CreateDirectory(p);
			return new Java.IO.File(p);
		}

		LayoutInflater _inflater;
		internal virtual LayoutInflater OwnInflater() => _inflater ?? (_inflater = LayoutInflater.Create(this));
		public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);

		public virtual Java.Lang.Object GetSystemService(string name)
		{
			switch (name)
			{
				case LayoutInflaterService: return OwnInflater();
				case WindowService: return Android.Views.WindowManagerImpl.Instance;
			}
			lock (_services)
			{
				// A service name with no case below, such as "connectivity", is stored and
				// returned as null in this stub, whereas Android returns a manager for each of its
				// listed services.
				if (!_services.TryGetValue(name, out var s))
				{
					switch (name)
					{
						case InputMethodService: s = new Android.Views.InputMethods.InputMethodManager(); break;
						case AlarmService: s = new AlarmManager(); break;
						case ClipboardService: s = new ClipboardManager(); break;
						case ActivityService: s = new ActivityManager(); break;
					}
					_services[name] = s;
				}
				return s;
			}
		}

		public string GetString(int resId) => Resources.GetString(resId);
		public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
		public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id);
		public Android.Graphics.Color GetColor(int id) => Resources.GetColor(id);

		public TypedArray ObtainStyledAttributes(int[] attrs) => Theme.ObtainStyledAttributes(attrs);
		public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => Theme.ObtainStyledAttributes(set, attrs, 0, 0);
		public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => Theme.ObtainStyledAttributes(set, attrs, defStyleAttr, defStyleRes);

		/// <summary>Starts an activity of the intent's component type, or records the intent as handed to the system.</summary>
		public virtual void StartActivity(Intent intent) => Activity.Launch(this, intent, -1, null);
		/// <summary>
		/// The options bundle is dropped here, whereas Android applies it to the launch.
		/// </summary>
		public virtual void StartActivity(Intent intent, Bundle options) => StartActivity(intent);
		public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));

		public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			BroadcastReceiver.Registered.Add((receiver, filter, this));
			// Always null in this stub, whereas Android returns the current sticky broadcast that
			// matches the filter, or null when there is none.
			return null;
		}
		/// <summary>
		/// A receiver that was never registered is silently ignored here, whereas Android throws
		/// IllegalArgumentException.
		/// </summary>
		public virtual void UnregisterReceiver(BroadcastReceiver receiver) => BroadcastReceiver.Registered.RemoveAll(r => r.receiver == receiver);

		/// <summary>Delivers the intent to every registered receiver whose filter has its action.</summary>
		public virtual void SendBroadcast(Intent intent)
		{
			// Receivers run at once on the calling thread and are matched by action only, ignoring
			// categories, data and type, whereas Android delivers broadcasts asynchronously and
			// matches the whole filter.
			foreach (var r in BroadcastReceiver.Registered.ToList())
				if (r.filter.Actions.Contains(intent.Action)) r.receiver.OnReceive(r.context, intent);
		}

		/// <summary>
		/// Every permission reads as granted here, whereas Android returns Denied for a runtime
		/// permission the user has not granted.
		/// </summary>
		public virtual Android.Content.PM.Permission CheckSelfPermission(string permission) => Android.Content.PM.Permission.Granted;
	}

	public class ContextWrapper : Context
	{
		Context _base;
		public ContextWrapper() { }
		public ContextWrapper(Context @base) { _base = @base; }
		protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public Context BaseContext => _base ?? this;
		protected virtual void AttachBaseContext(Context @base) { _base = @base; }
	}

	public class ContextThemeWrapper : ContextWrapper
	{
		public ContextThemeWrapper() { }
		public ContextThemeWrapper(Context @base, int themeResId) : base(@base) { ThemeResId = themeResId; }
		protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public int ThemeResId { get; private set; }
		public virtual void SetTheme(int resid) { ThemeResId = resid; _theme = null; }
		Resources.Theme _theme;
		/// <summary>The theme of the style set by SetTheme or, for an activity, named by its [Activity(Theme = ...)].</summary>
		public override Resources.Theme Theme => _theme ??= new Resources.Theme(Resources, ThemeResId != 0 ? ResourceRegistry.GetName(ThemeResId)
			: GetType().GetCustomAttributes(typeof(ActivityAttribute), true).OfType<ActivityAttribute>().FirstOrDefault()?.Theme?.Replace("@style/", ""));
	}

	public enum ActivityFlags
	{
		NewTask = 0x10000000, ClearTop = 0x04000000, SingleTop = 0x20000000, ClearTask = 0x00008000,
		NoHistory = 0x40000000, ReorderToFront = 0x00020000, NoAnimation = 0x00010000, GrantReadUriPermission = 1,
	}

	public class Intent : Java.Lang.Object, IParcelable
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionSendto = "android.intent.action.SENDTO";
		public const string ActionGetContent = "android.intent.action.GET_CONTENT";
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionPick = "android.intent.action.PICK";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ActionLocaleChanged = "android.intent.action.LOCALE_CHANGED";
		public const string CategoryLauncher = "android.intent.category.LAUNCHER";
		public const string CategoryOpenable = "android.intent.category.OPENABLE";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraStream = "android.intent.extra.STREAM";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraInitialIntents = "android.intent.extra.INITIAL_INTENTS";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		readonly Bundle _extras = new Bundle();

		public Intent() { }
		public Intent(string action) { Action = action; }
		public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
		public Intent(Context packageContext, Type type) { ComponentType = type; }
		public Intent(Intent o)
		{
			Action = o.Action; Data = o.Data; Type = o.Type; ComponentType = o.ComponentType; Flags = o.Flags;
			_extras.PutAll(o._extras);
		}

		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Type { get; set; }
		public ActivityFlags Flags { get; set; }
		/// <summary>The activity class the intent names (explicit intent).</summary>
		public Type ComponentType { get; set; }
		public ComponentName Component => ComponentType == null ? null : new ComponentName(ComponentType.Namespace, ComponentType.FullName);
		public Bundle Extras => _extras.IsEmpty ? null : new Bundle(_extras);
		public ICollection<string> Categories { get; } = new List<string>();

		public Intent SetAction(string action) { Action = action; return this; }
		public Intent SetType(string type) { Type = type; return this; }
		public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
		public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
		public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
		public Intent AddCategory(string category) { Categories.Add(category); return this; }
		public Intent SetClass(Context packageContext, Type type) { ComponentType = type; return this; }
		public string Package { get; set; }
		public Intent SetPackage(string packageName) { Package = packageName; return this; }
		public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
		public ComponentName ExplicitComponent { get; private set; }
		/// <summary>
		/// The component's package is ignored: the class is looked up by full name in the loaded
		/// assemblies, and ComponentType stays null if no assembly holds it.
		/// </summary>
		public Intent SetComponent(ComponentName component) { ExplicitComponent = component; ComponentType = null; foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()) { ComponentType = asm.GetType(component.ClassName, false); if (ComponentType != null) break; } return this; }

		public Intent PutExtra(string name, string value) { _extras.PutString(name, value); return this; }
		public Intent PutExtra(string name, string[] value) { _extras.PutStringArray(name, value); return this; }
		public Intent PutExtra(string name, int value) { _extras.PutInt(name, value); return this; }
		public Intent PutExtra(string name, long value) { _extras.PutLong(name, value); return this; }
		public Intent PutExtra(string name, bool value) { _extras.PutBoolean(name, value); return this; }
		public Intent PutExtra(string name, double value) { _extras.PutDouble(name, value); return this; }
		public Intent PutExtra(string name, Bundle value) { _extras.PutBundle(name, value); return this; }
		public Intent PutExtra(string name, IParcelable value) { _extras.PutParcelable(name, value); return this; }
		public Intent PutExtra(string name, IParcelable[] value) { _extras.Map[name] = value; return this; }
		public Intent PutExtras(Bundle extras) { _extras.PutAll(extras); return this; }
		public bool HasExtra(string name) => _extras.ContainsKey(name);
		public string GetStringExtra(string name) => _extras.GetString(name);
		public string[] GetStringArrayExtra(string name) => _extras.GetStringArray(name);
		public int GetIntExtra(string name, int defaultValue) => _extras.GetInt(name, defaultValue);
		public long GetLongExtra(string name, long defaultValue) => _extras.GetLong(name, defaultValue);
		public bool GetBooleanExtra(string name, bool defaultValue) => _extras.GetBoolean(name, defaultValue);
		public Bundle GetBundleExtra(string name) => _extras.GetBundle(name);

		public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

		public override string ToString() => $"Intent {{ act={Action} dat={Data} typ={Type} cmp={ComponentType?.FullName} }}";
	}

	public class ComponentName : Java.Lang.Object
	{
		public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
		public ComponentName(Context pkg, Type cls) : this(pkg?.PackageName, cls.FullName) { }
		public string PackageName { get; }
		public string ClassName { get; }
	}

	public class IntentFilter : Java.Lang.Object
	{
		public IntentFilter() { }
		public IntentFilter(string action) { AddAction(action); }
		internal readonly List<string> Actions = new List<string>();
		public void AddAction(string action) => Actions.Add(action);
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		internal static readonly List<(BroadcastReceiver receiver, IntentFilter filter, Context context)> Registered = new List<(BroadcastReceiver, IntentFilter, Context)>();
		protected BroadcastReceiver() { }
		protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public abstract void OnReceive(Context context, Intent intent);
	}

	public class ActivityNotFoundException : Java.Lang.Throwable
	{
		public ActivityNotFoundException() { }
		public ActivityNotFoundException(string message) : base(message) { }
	}

	public class ContentResolver : Java.Lang.Object
	{
		public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(uri.Path);
		public Stream OpenOutputStream(Android.Net.Uri uri) => File.Create(uri.Path);
		/// <summary>
		/// Always null here, whereas Android asks the content provider for the MIME type of a
		/// content URI.
		/// </summary>
		public string GetType(Android.Net.Uri uri) => null;
		/// <summary>
		/// Always an empty cursor with the requested columns, whereas Android queries the provider
		/// behind the URI.
		/// </summary>
		public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
			=> new Android.Database.ListCursor(projection ?? new string[0], new List<object[]>());
	}

	public class ClipboardManager : Java.Lang.Object
	{
		public ClipData PrimaryClip { get; set; }
		public bool HasPrimaryClip => PrimaryClip != null;
		public string Text { get => PrimaryClip?.Text; set => PrimaryClip = ClipData.NewPlainText("", value); }
	}

	public class ClipData : Java.Lang.Object
	{
		public string Label { get; private set; }
		public string Text { get; private set; }
		public static ClipData NewPlainText(string label, string text) => new ClipData { Label = label, Text = text };
	}

	public interface IDialogInterface : IJavaObject
	{
		void Cancel();
		void Dismiss();
	}

	public interface IDialogInterfaceOnClickListener : IJavaObject
	{
		void OnClick(IDialogInterface dialog, int which);
	}

	public interface IDialogInterfaceOnCancelListener : IJavaObject
	{
		void OnCancel(IDialogInterface dialog);
	}

	public interface IDialogInterfaceOnDismissListener : IJavaObject
	{
		void OnDismiss(IDialogInterface dialog);
	}

	public interface IDialogInterfaceOnShowListener : IJavaObject
	{
		void OnShow(IDialogInterface dialog);
	}

	public interface IDialogInterfaceOnKeyListener : IJavaObject
	{
		bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e);
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; }
	}

	public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

	public static class DialogInterface
	{
		public const int ButtonPositive = -1;
		public const int ButtonNegative = -2;
		public const int ButtonNeutral = -3;
	}
}

namespace Android.Content.PM
{
	public enum Permission { Granted = 0, Denied = -1 }

	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, SensorLandscape = 6, SensorPortrait = 7, FullSensor = 10, Locked = 14 }

	[Flags]
	public enum ConfigChanges
	{
		Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64,
		Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048,
		Density = 4096, LayoutDirection = 8192, FontScale = 1073741824,
	}

	[Flags]
	public enum PackageInfoFlags { Activities = 1, MetaData = 128, Signatures = 64, MatchDefaultOnly = 65536 }

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName;
		public string VersionName;
		public int VersionCode;
		public long LongVersionCode => VersionCode;
	}

	public class ResolveInfo : Java.Lang.Object
	{
		public ActivityInfo ActivityInfo;
	}

	public class ActivityInfo : Java.Lang.Object
	{
		public string Name;
		public string PackageName;
	}

	public class PackageManager : Java.Lang.Object
	{
		/// <summary>This process is the only installed app; its version comes from the entry assembly.</summary>
		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			var v = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0);
			// Any package name is accepted and flags are ignored, so no NameNotFoundException is
			// thrown as on Android. The version comes from the entry assembly, not a manifest:
			// 2.3.5 gives code 20305 (2*10000 + 3*100 + 5), and a missing build part counts as 0.
			return new PackageInfo { PackageName = packageName, VersionName = v.ToString(), VersionCode = v.Major * 10000 + v.Minor * 100 + Math.Max(0, v.Build) };
		}
		public PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (PackageInfoFlags)flags);
		/// <summary>No other app is installed on this machine.</summary>
		public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) => new List<ResolveInfo>();
		/// <summary>
		/// Always null here, whereas on Android the app's own package gives its launcher intent.
		/// </summary>
		public Intent GetLaunchIntentForPackage(string packageName) => null;
	}
}

namespace Android.Content.Res
{
	using Android.Graphics;
	using Android.Graphics.Drawables;

	public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

	[Flags]
	public enum ScreenLayout { SizeMask = 15, SizeSmall = 1, SizeNormal = 2, SizeLarge = 3, SizeXlarge = 4 }

	public class Configuration : Java.Lang.Object
	{
		/// <summary>
		/// These are fixed for every Resources object in this stub, whereas Android fills them from
		/// the device and changes them with rotation, locale or font settings.
		/// </summary>
		public Java.Util.Locale Locale = Java.Util.Locale.Default;
		public Orientation Orientation = Orientation.Portrait;
		public ScreenLayout ScreenLayout = ScreenLayout.SizeNormal;
		public int ScreenWidthDp = 1080;
		public int ScreenHeightDp = 1920;
		public int SmallestScreenWidthDp = 1080;
		public float FontScale = 1f;
		public int DensityDpi = 160;
	}

	/// <summary>The app's assets are files under the resource folder's sibling "Assets".</summary>
	public class AssetManager : Java.Lang.Object
	{
		public Stream Open(string fileName) => File.OpenRead(System.IO.Path.Combine(ResourceRegistry.AssetsDirectory ?? "", fileName));
		public string[] List(string path)
		{
			var d = System.IO.Path.Combine(ResourceRegistry.AssetsDirectory ?? "", path);
			return Directory.Exists(d) ? Directory.GetFileSystemEntries(d).Select(System.IO.Path.GetFileName).ToArray() : new string[0];
		}
	}

	public class ColorStateList : Java.Lang.Object
	{
		public ColorStateList(int[][] states, int[] colors) { States = states; Colors = colors; }
		public int[][] States { get; }
		public int[] Colors { get; }
		public int DefaultColor => Colors.Length > 0 ? Colors[Colors.Length - 1] : 0;
		public static ColorStateList ValueOf(Color color) => new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });
		public int GetColorForState(int[] stateSet, int defaultColor)
		{
			for (int i = 0; i < States.Length; i++)
				if (States[i].All(s => s > 0 ? stateSet.Contains(s) : !stateSet.Contains(-s))) return Colors[i];
			return defaultColor;
		}
	}

	/// <summary>
	/// Resource ids and names. The app's Resource class (found through ResourceDesignerAttribute
	/// or given by RegisterResourceClass) gives the ids; layouts are read from
	/// ResourceDirectory/layout/NAME.xml and values from ResourceDirectory/values/*.xml.
	/// </summary>
	public static class ResourceRegistry
	{
		static readonly object _lock = new object();
		static readonly Dictionary<int, (string kind, string name)> _byId = new Dictionary<int, (string, string)>();
		static readonly Dictionary<string, int> _byName = new Dictionary<string, int>();
		static readonly Dictionary<int, Func<Context, ViewGroup, View>> _builtinLayouts = new Dictionary<int, Func<Context, ViewGroup, View>>();
		static Dictionary<string, string> _values;
		static readonly Dictionary<string, XElement> _styles = new Dictionary<string, XElement>();
		static int _nextId = 0x7f7f0000;
		static bool _frameworkDone;

		/// <summary>Folder holding layout/ and values/; default: the ANDROID_RESOURCES_DIR environment variable.</summary>
		public static string ResourceDirectory { get; set; } = System.Environment.GetEnvironmentVariable("ANDROID_RESOURCES_DIR");
		public static string AssetsDirectory { get; set; } = System.Environment.GetEnvironmentVariable("ANDROID_ASSETS_DIR");

		/// <summary>Registers every int constant of the nested classes (Id, Layout, Drawable ...) of a Resource class.</summary>
		public static void RegisterResourceClass(Type resourceClass)
		{
			foreach (var nested in resourceClass.GetNestedTypes())
			{
				if (nested.Name == "Styleable") continue;
				var kind = nested.Name.ToLowerInvariant();
				foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
					if (f.FieldType == typeof(int)) Register(kind, f.Name, (int)f.GetValue(null));
			}
		}

		public static void Register(string kind, string name, int id)
		{
			lock (_lock)
			{
				_byId[id] = (kind, name);
				_byName[kind + "/" + name] = id;
			}
		}

		static void Ensure()
		{
			ResourceIdManager.UpdateIdValues();
			if (_frameworkDone) return;
			_frameworkDone = true;
			RegisterFramework(typeof(Android.Resource), "android:");
			Android.Resource.Layout.Init();
		}

		static void RegisterFramework(Type t, string prefix)
		{
			foreach (var nested in t.GetNestedTypes())
				foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
					if (f.FieldType == typeof(int))
					{
						// Layouts name some ids as Android does (@android:id/button1); the host shows the name below.
						Register(nested.Name.ToLowerInvariant(), prefix + f.Name.ToLowerInvariant(), (int)f.GetValue(null));
						Register(nested.Name.ToLowerInvariant(), prefix + ToResourceName(f.Name), (int)f.GetValue(null));
					}
		}

		/// <summary>Text1 -> text1, SimpleListItem1 -> simple_list_item_1.</summary>
		static string ToResourceName(string pascal)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < pascal.Length; i++)
			{
				var c = pascal[i];
				if (i > 0 && (char.IsUpper(c) || (char.IsDigit(c) && !char.IsDigit(pascal[i - 1]) && pascal.Length > 6))) sb.Append('_');
				sb.Append(char.ToLowerInvariant(c));
			}
			return sb.ToString();
		}

		public static (string kind, string name) Lookup(int id)
		{
			Ensure();
			lock (_lock) return _byId.TryGetValue(id, out var r) ? r : (null, null);
		}

		public static string GetName(int id) => Lookup(id).name;

		/// <summary>Id of kind/name; with create, an unknown name gets a new id (as "@+id/name" does).</summary>
		public static int GetId(string kind, string name, bool create = false)
		{
			Ensure();
			lock (_lock)
			{
				if (_byName.TryGetValue(kind + "/" + name, out var id)) return id;
				if (!create) return 0;
				id = ++_nextId;
				_byId[id] = (kind, name);
				_byName[kind + "/" + name] = id;
				return id;
			}
		}

		/// <summary>Resolves "@+id/x", "@id/x", "@android:id/x", "@drawable/y" ... to an id; 0 if not a reference.</summary>
		public static int ResolveReference(string value)
		{
			if (string.IsNullOrEmpty(value) || (value[0] != '@' && value[0] != '?')) return 0;
			var s = value.Substring(1);
			var create = s.StartsWith("+");
			if (create) s = s.Substring(1);
			var android = s.StartsWith("android:");
			if (android) s = s.Substring(8);
			var slash = s.IndexOf('/');
			if (slash < 0) return 0;
			var kind = s.Substring(0, slash);
			if (kind == "attr") kind = "attribute";
			if (kind == "dimen") kind = "dimension";
			return GetId(kind, (android ? "android:" : "") + s.Substring(slash + 1), create);
		}

		public static void RegisterBuiltinLayout(int layoutId, Func<Context, ViewGroup, View> factory)
		{
			lock (_lock) _builtinLayouts[layoutId] = factory;
		}

		internal static Func<Context, ViewGroup, View> BuiltinLayout(int layoutId)
		{
			lock (_lock) return _builtinLayouts.TryGetValue(layoutId, out var f) ? f : null;
		}

		public static string GetLayoutPath(int layoutId)
		{
			var (kind, name) = Lookup(layoutId);
			if (kind != "layout") throw new Resources.NotFoundException($"Resource ID #0x{layoutId:x} is not a known layout");
			if (ResourceDirectory == null) throw new Resources.NotFoundException("ResourceRegistry.ResourceDirectory (ANDROID_RESOURCES_DIR) is not set; layout " + name + " cannot be read");
			var path = System.IO.Path.Combine(ResourceDirectory, "layout", name + ".xml");
			if (!File.Exists(path)) throw new Resources.NotFoundException("Layout file not found: " + path);
			return path;
		}

		/// <summary>"kind/name" -> text of the values/*.xml entries (string, color, dimen, integer, bool).</summary>
		public static string GetValue(string kind, string name)
		{
			lock (_lock)
			{
				if (_values == null)
				{
					_values = new Dictionary<string, string>();
					var dir = ResourceDirectory == null ? null : System.IO.Path.Combine(ResourceDirectory, "values");
					if (dir != null && Directory.Exists(dir))
						foreach (var file in Directory.GetFiles(dir, "*.xml"))
							foreach (var e in XDocument.Load(file).Root.Elements())
							{
								var n = (string)e.Attribute("name");
								if (n == null) continue;
								if (e.Name.LocalName == "style") _styles[n.Replace('.', '_')] = e;
								var k = e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName;
								if (k == "dimen") k = "dimension";
								_values[k + "/" + n] = e.Value;
							}
					// The framework's own colours (@android:color/...), as the device holds them.
					_values["color/android:transparent"] = "#00000000"; _values["color/android:white"] = "#ffffffff"; _values["color/android:black"] = "#ff000000";
				}
				return _values.TryGetValue(kind + "/" + name, out var v) ? v : null;
			}
		}

		/// <summary>Item attr of a style or of its parents (the parent attribute, else the name before the last dot).</summary>
		public static string GetStyleItem(string style, string attr)
		{
			GetValue("", "");
			for (int depth = 0; depth < 16 && !string.IsNullOrEmpty(style); depth++)
			{
				style = style.Replace('.', '_');
				XElement e;
				lock (_lock) _styles.TryGetValue(style, out e);
				var item = e?.Elements("item").FirstOrDefault(x => (string)x.Attribute("name") == attr);
				if (item != null) return item.Value.Trim();
				var parent = ((string)e?.Attribute("parent"))?.Replace("@style/", "");
				style = parent ?? (style.Contains('_') ? style.Substring(0, style.LastIndexOf('_')) : null);
			}
			return null;
		}

		/// <summary>Value of a resource id: follows @kind/name references in values.</summary>
		internal static string ValueOf(int id, string kind)
		{
			var (k, name) = Lookup(id);
			if (name == null) return null;
			var v = GetValue(kind ?? k, name);
			for (int i = 0; i < 8 && v != null && v.StartsWith("@"); i++)
			{
				var r = Lookup(ResolveReference(v));
				if (r.name == null) break;
				v = GetValue(r.kind, r.name);
			}
			return v;
		}

		internal static float ParseDimension(string v, DisplayMetrics m)
		{
			if (string.IsNullOrEmpty(v)) return 0;
			var units = new[] { ("dip", ComplexUnitType.Dip), ("dp", ComplexUnitType.Dip), ("sp", ComplexUnitType.Sp), ("px", ComplexUnitType.Px), ("pt", ComplexUnitType.Pt), ("in", ComplexUnitType.In), ("mm", ComplexUnitType.Mm) };
			foreach (var (suffix, unit) in units)
				if (v.EndsWith(suffix) && float.TryParse(v.Substring(0, v.Length - suffix.Length), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f))
					return TypedValue.ApplyDimension(unit, f, m);
			return float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var p) ? p : 0;
		}
	}

	public class Resources : Java.Lang.Object
	{
		public class NotFoundException : Java.Lang.Throwable
		{
			public NotFoundException() { }
			public NotFoundException(string message) : base(message) { }
		}

		internal Theme AppTheme { get; }
		public Resources() { AppTheme = new Theme(this); }

		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
		public Configuration Configuration { get; } = new Configuration();
		public AssetManager Assets { get; } = new AssetManager();

		string Value(int id, string kind)
		{
			var v = ResourceRegistry.ValueOf(id, kind);
			if (v == null) throw new NotFoundException($"{kind} resource ID #0x{id:x} ({ResourceRegistry.GetName(id)}) has no value");
			return v;
		}

		public string GetString(int id) => Value(id, "string").Replace("\\'", "'").Replace("\\n", "\n");
		public string GetString(int id, params Java.Lang.Object[] formatArgs) => Java.Text.JavaFormat.Format(GetString(id), formatArgs);
		public string GetText(int id) => GetString(id);
		public string[] GetStringArray(int id) => Value(id, "string-array").Split('\n').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
		public Color GetColor(int id) => Color.ParseColor(Value(id, "color"));
		public Color GetColor(int id, Theme theme) => GetColor(id);
		/// <summary>
		/// A color resource always becomes a one-state list here, whereas Android also reads
		/// selector files from res/color, with a color for each state.
		/// </summary>
		public ColorStateList GetColorStateList(int id) => ColorStateList.ValueOf(GetColor(id));
		public float GetDimension(int id) => ResourceRegistry.ParseDimension(Value(id, "dimension"), DisplayMetrics);
		public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));
		public int GetDimensionPixelOffset(int id) => (int)GetDimension(id);
		public int GetInteger(int id) => int.Parse(Value(id, "integer"));
		public bool GetBoolean(int id) => bool.Parse(Value(id, "bool"));
		/// <summary>
		/// defPackage is ignored and name must be the bare entry name, whereas Android also accepts
		/// the "package:type/entry" form in name.
		/// </summary>
		public int GetIdentifier(string name, string defType, string defPackage) => ResourceRegistry.GetId(defType, name);
		public string GetResourceEntryName(int resid) => ResourceRegistry.GetName(resid) ?? throw new NotFoundException($"Unable to find resource ID #0x{resid:x}");
		/// <summary>
		/// Gives only the entry name, whereas Android returns the full "package:type/entry" form.
		/// </summary>
		public string GetResourceName(int resid) => GetResourceEntryName(resid);

		/// <summary>A drawable of this resource (named, no pixels on this machine).</summary>
		public Drawable GetDrawable(int id)
		{
			var (kind, name) = ResourceRegistry.Lookup(id);
			if (kind == "color") return new ColorDrawable(GetColor(id));
			if (name == null) throw new NotFoundException($"Resource ID #0x{id:x}");
			return new BitmapDrawable { ResourceName = name, ResourceId = id };
		}
		public Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);

		public sealed class Theme : Java.Lang.Object
		{
			readonly Resources _res;
			readonly string _style;
			internal Theme(Resources res, string style = null) { _res = res; _style = style; }
			public Resources Resources => _res;
			public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(_res, attrs, null, _style);
			/// <summary>
			/// defStyleAttr, defStyleRes and this theme's style are ignored, so only attributes
			/// written in the set get values, whereas Android falls back to the default style and
			/// the theme.
			/// </summary>
			public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(_res, attrs, set);
			/// <summary>
			/// Always false with outValue untouched, whereas Android resolves the attribute through
			/// the theme.
			/// </summary>
			public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs) => false;
			/// <summary>
			/// Does nothing here, whereas Android merges the style's attributes into the theme.
			/// </summary>
			public void ApplyStyle(int resId, bool force) { }
		}
	}

	/// <summary>Values of the attributes of one element (or theme) in the order of the attr ids asked for.</summary>
	public class TypedArray : Java.Lang.Object
	{
		readonly Resources _res;
		readonly string[] _values;

		internal TypedArray(Resources res, int[] attrs, IAttributeSet set, string style = null)
		{
			_res = res;
			_values = new string[attrs.Length];
			if (style != null)
				for (int i = 0; i < attrs.Length; i++)
					_values[i] = ResourceRegistry.GetStyleItem(style, ResourceRegistry.GetName(attrs[i]));
			if (set == null) return;
			for (int i = 0; i < attrs.Length; i++)
			{
				var name = ResourceRegistry.GetName(attrs[i]);
				if (name == null) continue;
				if (name.StartsWith("android:")) name = name.Substring(8);
				for (int a = 0; a < set.AttributeCount; a++)
				{
					var an = set.GetAttributeName(a);
					if (an == name || an.EndsWith(":" + name)) { _values[i] = set.GetAttributeValue(a); break; }
				}
			}
		}

		public int Length() => _values.Length;
		public int IndexCount => _values.Count(v => v != null);
		public bool HasValue(int index) => _values[index] != null;
		public string GetString(int index) => _values[index] != null && _values[index].StartsWith("@string/") ? _res.GetString(ResourceRegistry.ResolveReference(_values[index])) : _values[index];
		public string GetText(int index) => GetString(index);
		public bool GetBoolean(int index, bool defValue) => _values[index] == null ? defValue : bool.Parse(_values[index]);
		public int GetInt(int index, int defValue) => _values[index] == null ? defValue : int.Parse(_values[index]);
		public int GetInteger(int index, int defValue) => GetInt(index, defValue);
		public float GetFloat(int index, float defValue) => _values[index] == null ? defValue : float.Parse(_values[index], System.Globalization.CultureInfo.InvariantCulture);
		public int GetResourceId(int index, int defValue) => _values[index] == null ? defValue : ResourceRegistry.ResolveReference(_values[index]) is int id && id != 0 ? id : defValue;
		float Dimension(int index) => _values[index].StartsWith("@") ? _res.GetDimension(ResourceRegistry.ResolveReference(_values[index])) : ResourceRegistry.ParseDimension(_values[index], _res.DisplayMetrics);
		public float GetDimension(int index, float defValue) => _values[index] == null ? defValue : Dimension(index);
		public int GetDimensionPixelSize(int index, int defValue) => _values[index] == null ? defValue : (int)Math.Round(Dimension(index));
		public int GetDimensionPixelOffset(int index, int defValue) => _values[index] == null ? defValue : (int)Dimension(index);
		public int GetLayoutDimension(int index, int defValue) => _values[index] == "match_parent" || _values[index] == "fill_parent" ? -1 : _values[index] == "wrap_content" ? -2 : GetDimensionPixelSize(index, defValue);
		public Color GetColor(int index, int defValue) => _values[index] == null ? new Color(defValue) : _values[index].StartsWith("@") ? _res.GetColor(ResourceRegistry.ResolveReference(_values[index])) : Color.ParseColor(_values[index]);
		public Drawable GetDrawable(int index)
		{
			if (_values[index] == null) return null;
			if (_values[index].StartsWith("#")) return new ColorDrawable(Color.ParseColor(_values[index]));
			var id = ResourceRegistry.ResolveReference(_values[index]);
			return id == 0 ? null : _res.GetDrawable(id);
		}
		public void Recycle() { }
	}
}
