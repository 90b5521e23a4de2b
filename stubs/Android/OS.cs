// Stand-in of Xamarin.Android (Mono.Android) for running the app on this machine: Android.OS and
// Android.Util. Handler/Looper post to the stand-in UI queue (Android.Runtime.StandInDevice),
// Log writes to stderr, Build and Environment give plain values of this machine.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Android.OS
{
	public static class SystemClock
	{
		public static long UptimeMillis() => System.Environment.TickCount64;
	}

	public enum BuildVersionCodes
	{
		Base = 1, IceCreamSandwich = 14, JellyBean = 16, JellyBeanMr1 = 17, JellyBeanMr2 = 18, Kitkat = 19,
		Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29,
	}

	public static class Build
	{
		public static string Manufacturer => "StandIn";
		public static string Model => System.Environment.MachineName;
		public static string Brand => "StandIn";
		public static string Device => System.Environment.MachineName;
		public static string Product => "dotnet";
		public static class VERSION
		{
			/// <summary>The API level this stand-in behaves as.</summary>
			public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
			public static string Release => "9";
		}
	}

	public static class Environment
	{
		public static string DirectoryPictures => "Pictures";
		public static string DirectoryDownloads => "Download";
		public static string ExternalStorageState => MediaMounted;
		public const string MediaMounted = "mounted";

		/// <summary>External storage is a folder under the user's home.</summary>
		public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "sdcard"));
		public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(ExternalStorageDirectory, type);
	}

	public class Looper : Java.Lang.Object
	{
		public static Looper MainLooper { get; } = new Looper();
		/// <summary>The UI thread has the main looper; other threads have none.</summary>
		public static Looper MyLooper() => StandInDevice.IsUiThread ? MainLooper : null;
		public Java.Lang.Thread Thread => Java.Lang.Thread.CurrentThread();
	}

	public class Handler : Java.Lang.Object
	{
		public Handler() { }
		public Handler(Looper looper) { }
		public Handler(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public Looper Looper => Looper.MainLooper;
		public bool Post(Action action) { StandInDevice.Post(action); return true; }
		public bool Post(Java.Lang.IRunnable r) { StandInDevice.Post(r.Run); return true; }
		public bool PostDelayed(Action action, long delayMillis) { StandInDevice.Post(action, delayMillis); return true; }
		public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) { StandInDevice.Post(r.Run, delayMillis); return true; }
		public void RemoveCallbacks(Action action) => StandInDevice.RemoveCallbacks(action);
		/// <summary>
		/// The body is empty, so nothing is removed, not even with a null token; on Android a null
		/// token removes all pending callbacks and messages of the handler.
		/// </summary>
		public void RemoveCallbacksAndMessages(Java.Lang.Object token) { }
	}

	public interface IParcelable : IJavaObject { }

	/// <summary>A key/value map, as Android keeps it across activity and fragment starts.</summary>
	public class BaseBundle : Java.Lang.Object
	{
		internal readonly Dictionary<string, object> Map = new Dictionary<string, object>();
		public bool ContainsKey(string key) => Map.ContainsKey(key);
		public void Remove(string key) => Map.Remove(key);
		public void Clear() => Map.Clear();
		public int Size() => Map.Count;
		public bool IsEmpty => Map.Count == 0;
		public ICollection<string> KeySet() => Map.Keys.ToList();
		/// <summary>
		/// Only Java objects, strings, ints, longs, bools and doubles come back here; a stored
		/// float, array or string list gives null, whereas Android returns whatever value is stored
		/// under the key.
		/// </summary>
		public Java.Lang.Object Get(string key) => Map.TryGetValue(key, out var v) ? v as Java.Lang.Object ?? JavaOf(v) : null;
		static Java.Lang.Object JavaOf(object v)
		{
			switch (v)
			{
				case null: return null;
				case string s: return s;
				case int i: return i;
				case long l: return l;
				case bool b: return b;
				case double d: return d;
				default: return null;
			}
		}
		T Value<T>(string key, T defaultValue) => Map.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
		public void PutString(string key, string value) => Map[key] = value;
		public string GetString(string key) => Value<string>(key, null);
		public string GetString(string key, string defaultValue) => Value(key, defaultValue);
		public void PutInt(string key, int value) => Map[key] = value;
		public int GetInt(string key) => Value(key, 0);
		public int GetInt(string key, int defaultValue) => Value(key, defaultValue);
		public void PutLong(string key, long value) => Map[key] = value;
		public long GetLong(string key) => Value(key, 0L);
		public long GetLong(string key, long defaultValue) => Value(key, defaultValue);
		public void PutBoolean(string key, bool value) => Map[key] = value;
		public bool GetBoolean(string key) => Value(key, false);
		public bool GetBoolean(string key, bool defaultValue) => Value(key, defaultValue);
		public void PutDouble(string key, double value) => Map[key] = value;
		public double GetDouble(string key) => Value(key, 0d);
		public void PutFloat(string key, float value) => Map[key] = value;
		public float GetFloat(string key) => Value(key, 0f);
		public void PutStringArray(string key, string[] value) => Map[key] = value;
		public string[] GetStringArray(string key) => Value<string[]>(key, null);
		public void PutIntArray(string key, int[] value) => Map[key] = value;
		public int[] GetIntArray(string key) => Value<int[]>(key, null);
		public void PutStringArrayList(string key, IList<string> value) => Map[key] = value;
		public IList<string> GetStringArrayList(string key) => Value<IList<string>>(key, null);
	}

	public class Bundle : BaseBundle, IParcelable
	{
		public Bundle() { }
		public Bundle(Bundle b) { if (b != null) foreach (var kv in b.Map) Map[kv.Key] = kv.Value; }
		public void PutAll(Bundle b) { foreach (var kv in b.Map) Map[kv.Key] = kv.Value; }
		public void PutBundle(string key, Bundle value) => Map[key] = value;
		public Bundle GetBundle(string key) => Map.TryGetValue(key, out var v) ? v as Bundle : null;
		public void PutParcelable(string key, IParcelable value) => Map[key] = value;
		public Java.Lang.Object GetParcelable(string key) => Map.TryGetValue(key, out var v) ? v as Java.Lang.Object : null;
		public void PutSerializable(string key, Java.Lang.Object value) => Map[key] = value;
		public override string ToString() => "Bundle[{" + string.Join(", ", Map.Select(kv => kv.Key + "=" + kv.Value)) + "}]";
	}

	public sealed class PersistableBundle : BaseBundle { }

	public static class Debug
	{
		/// <summary>Memory figures of this process, in kB as Android gives them.</summary>
		public class MemoryInfo : Java.Lang.Object
		{
			public int TotalPss;
			public int TotalPrivateDirty;
			public int TotalSharedDirty;
			public int DalvikPss, NativePss, OtherPss;
			public int DalvikPrivateDirty, NativePrivateDirty, OtherPrivateDirty;
			public int DalvikSharedDirty, NativeSharedDirty, OtherSharedDirty;
		}

		/// <summary>
		/// The figures come from this process's working set, private memory and managed heap, not
		/// from Android's PSS accounting, and the Other fields are never written.
		/// </summary>
		public static void GetMemoryInfo(MemoryInfo info)
		{
			var p = System.Diagnostics.Process.GetCurrentProcess();
			info.TotalPss = (int)(p.WorkingSet64 / 1024);
			info.TotalPrivateDirty = (int)(p.PrivateMemorySize64 / 1024);
			info.TotalSharedDirty = Math.Max(0, info.TotalPss - info.TotalPrivateDirty);
			info.DalvikPss = info.DalvikPrivateDirty = (int)(GC.GetTotalMemory(false) / 1024);
			info.NativePss = info.NativePrivateDirty = Math.Max(0, info.TotalPrivateDirty - info.DalvikPrivateDirty);
		}

		/// <summary>
		/// This gives the whole process's private memory in bytes, not only the native heap's
		/// allocated bytes as on Android.
		/// </summary>
		public static long NativeHeapAllocatedSize => System.Diagnostics.Process.GetCurrentProcess().PrivateMemorySize64;
	}

}

namespace Android.Util
{
	/// <summary>Log lines go to stderr as "D/tag: message".</summary>
	public static class Log
	{
		/// <summary>
		/// This always returns 0, whereas Android's log calls return the number of bytes written.
		/// </summary>
		static int Write(char level, string tag, string msg)
		{
			Console.Error.WriteLine($"{level}/{tag}: {msg}");
			return 0;
		}
		static string F(string format, object[] args) => args == null || args.Length == 0 ? format : string.Format(format, args);
		public static int Verbose(string tag, string msg) => Write('V', tag, msg);
		public static int Verbose(string tag, string format, params object[] args) => Write('V', tag, F(format, args));
		public static int Debug(string tag, string msg) => Write('D', tag, msg);
		public static int Debug(string tag, string format, params object[] args) => Write('D', tag, F(format, args));
		public static int Info(string tag, string msg) => Write('I', tag, msg);
		public static int Info(string tag, string format, params object[] args) => Write('I', tag, F(format, args));
		public static int Warn(string tag, string msg) => Write('W', tag, msg);
		public static int Warn(string tag, string format, params object[] args) => Write('W', tag, F(format, args));
		public static int Error(string tag, string msg) => Write('E', tag, msg);
		public static int Error(string tag, string format, params object[] args) => Write('E', tag, F(format, args));
		public static int Error(string tag, Java.Lang.Throwable tr, string msg) => Write('E', tag, msg + System.Environment.NewLine + tr);
	}

	/// <summary>The attributes of one layout XML element.</summary>
	public interface IAttributeSet : IJavaObject
	{
		int AttributeCount { get; }
		string GetAttributeName(int index);
		string GetAttributeValue(int index);
		string GetAttributeValue(string namespaceUri, string name);
		int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);
		bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue);
		int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue);
		float GetAttributeFloatValue(string namespaceUri, string attribute, float defaultValue);
		string IdAttribute { get; }
		string StyleAttribute { get; }
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		/// <summary>
		/// These fields start as a fixed 1080 by 1920 screen at 160 dpi; on Android, a newly
		/// constructed DisplayMetrics holds zeros until something fills it.
		/// </summary>
		public float Density = 1f;
		public float ScaledDensity = 1f;
		public DisplayMetricsDensity DensityDpi = DisplayMetricsDensity.Medium;
		public int WidthPixels = 1080;
		public int HeightPixels = 1920;
		public float Xdpi = 160f;
		public float Ydpi = 160f;
	}

	public enum DisplayMetricsDensity { Low = 120, Medium = 160, High = 240, Xhigh = 320, Xxhigh = 480, Xxxhigh = 640 }

	public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

	public class TypedValue : Java.Lang.Object
	{
		public int Data;
		public int ResourceId;
		public int Type;
		public string String;

		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			switch (unit)
			{
				case ComplexUnitType.Dip: return value * metrics.Density;
				case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
				case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
				case ComplexUnitType.In: return value * metrics.Xdpi;
				case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
				default: return value;
			}
		}
	}

	public class SparseArray : Java.Lang.Object
	{
		readonly SortedDictionary<int, Java.Lang.Object> _map = new SortedDictionary<int, Java.Lang.Object>();
		public SparseArray() { }
		public SparseArray(int capacity) { }
		public SparseArray(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public Java.Lang.Object Get(int key) => _map.TryGetValue(key, out var v) ? v : null;
		public void Put(int key, Java.Lang.Object value) => _map[key] = value;
		public void Remove(int key) => _map.Remove(key);
		public void Clear() => _map.Clear();
		public int Size() => _map.Count;
		public int KeyAt(int index) => _map.Keys.ElementAt(index);
		public Java.Lang.Object ValueAt(int index) => _map.Values.ElementAt(index);
	}

	public class SparseArray<E> : SparseArray where E : Java.Lang.Object
	{
		public new E Get(int key) => (E)base.Get(key);
		public void Put(int key, E value) => base.Put(key, value);
		public new E ValueAt(int index) => (E)base.ValueAt(index);
	}

	public class SparseIntArray : Java.Lang.Object
	{
		readonly SortedDictionary<int, int> _map = new SortedDictionary<int, int>();
		public SparseIntArray() { }
		public SparseIntArray(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public int Get(int key) => Get(key, 0);
		public int Get(int key, int valueIfKeyNotFound) => _map.TryGetValue(key, out var v) ? v : valueIfKeyNotFound;
		public void Put(int key, int value) => _map[key] = value;
		public void Delete(int key) => _map.Remove(key);
		public void Clear() => _map.Clear();
		public int Size() => _map.Count;
		public int KeyAt(int index) => _map.Keys.ElementAt(index);
		public int ValueAt(int index) => _map.Values.ElementAt(index);
	}
}
