// Stand-in of Xamarin.Android (Mono.Android / Java.Interop) for running the app on this machine:
// Android.Runtime, Java.Interop and Java.Lang.Object. There is no Java VM here: a "handle" is a
// number naming a managed object in a table, Java fields of bound classes are kept per object,
// and bound Java methods named get*/is*/set* read and write those fields; other Java-only
// methods throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
	public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name) { Name = name; }
		public RegisterAttribute(string name, string signature, string connector) : this(name) { Signature = signature; Connector = connector; }
		public string Name { get; }
		public string Signature { get; set; }
		public string Connector { get; set; }
		public bool DoNotGenerateAcw { get; set; }
		public int ApiSince { get; set; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class PreserveAttribute : Attribute
	{
		public bool AllMembers;
		public bool Conditional;
	}

	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class ResourceDesignerAttribute : Attribute
	{
		public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
		public string FullName { get; }
		public bool IsApplication { get; set; }
	}

	/// <summary>Fills the resource registry from the app's Resource class (named by ResourceDesignerAttribute).</summary>
	public static class ResourceIdManager
	{
		static bool _done;
		public static void UpdateIdValues()
		{
			if (_done) return;
			_done = true;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
				foreach (ResourceDesignerAttribute a in asm.GetCustomAttributes(typeof(ResourceDesignerAttribute), false))
				{
					var t = asm.GetType(a.FullName);
					if (t != null) Android.Content.Res.ResourceRegistry.RegisterResourceClass(t);
				}
		}
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct JValue
	{
		[FieldOffset(0)] internal long j;
		[FieldOffset(0)] internal double d;
		[FieldOffset(0)] internal IntPtr l;
		public JValue(int value) : this() { j = value; }
		public JValue(long value) : this() { j = value; }
		public JValue(bool value) : this() { j = value ? 1 : 0; }
		public JValue(float value) : this() { d = value; }
		public JValue(double value) : this() { d = value; }
		public JValue(IntPtr value) : this() { l = value; }
		public JValue(IJavaObject value) : this() { l = value == null ? IntPtr.Zero : value.Handle; }
	}

	public static class JNINativeWrapper
	{
		/// <summary>
		/// The delegate is returned unchanged here. Xamarin.Android wraps it so that a managed
		/// exception thrown inside a Java callback goes to
		/// AndroidEnvironment.UnhandledExceptionRaiser, so delegates made here get no such routing.
		/// </summary>
		public static Delegate CreateDelegate(Delegate dlg) => dlg;
	}

	public class XAPeerMembers : Java.Interop.JniPeerMembers
	{
		public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
	}

	public static class Extensions
	{
		/// <summary>
		/// Only a managed cast is tried here. Xamarin.Android's JavaCast asks Java whether the
		/// object is an instance of the target type and can return a new wrapper of that type. An
		/// object that implements the wanted interface only on the Java side therefore gives
		/// InvalidCastException here.
		/// </summary>
		public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
		{
			if (instance == null) return null;
			return instance as TResult ?? throw new InvalidCastException($"Unable to convert instance of type '{instance.GetType()}' to type '{typeof(TResult)}'.");
		}
	}

	/// <summary>A java.util.ArrayList seen as a .NET list.</summary>
	public class JavaList<T> : Java.Lang.Object, IList<T>
	{
		/// <summary>
		/// Items are kept in a managed list, not converted to Java values and stored in a
		/// java.util.ArrayList as Xamarin.Android does, so no element ever crosses a handle.
		/// </summary>
		readonly List<T> _items = new List<T>();
		public JavaList() { }
		public JavaList(IEnumerable<T> items) { _items.AddRange(items); }
		public T this[int index] { get => _items[index]; set => _items[index] = value; }
		public int Count => _items.Count;
		public bool IsReadOnly => false;
		public void Add(T item) => _items.Add(item);
		public void Clear() => _items.Clear();
		public bool Contains(T item) => _items.Contains(item);
		public void CopyTo(T[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);
		public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _items.GetEnumerator();
		public int IndexOf(T item) => _items.IndexOf(item);
		public void Insert(int index, T item) => _items.Insert(index, item);
		public bool Remove(T item) => _items.Remove(item);
		public void RemoveAt(int index) => _items.RemoveAt(index);
	}

	/// <summary>A java.util.HashMap seen as a .NET dictionary.</summary>
	public class JavaDictionary<K, V> : Java.Lang.Object, IDictionary<K, V>
	{
		/// <summary>
		/// Entries are kept in a managed dictionary rather than a java.util.HashMap. Key lookup
		/// therefore uses .NET equality and hashing instead of Java's equals and hashCode.
		/// </summary>
		readonly Dictionary<K, V> _map = new Dictionary<K, V>();
		public V this[K key] { get => _map[key]; set => _map[key] = value; }
		public ICollection<K> Keys => _map.Keys;
		public ICollection<V> Values => _map.Values;
		public int Count => _map.Count;
		public bool IsReadOnly => false;
		public void Add(K key, V value) => _map.Add(key, value);
		public void Add(KeyValuePair<K, V> item) => _map.Add(item.Key, item.Value);
		public void Clear() => _map.Clear();
		public bool Contains(KeyValuePair<K, V> item) => ((IDictionary<K, V>)_map).Contains(item);
		public bool ContainsKey(K key) => _map.ContainsKey(key);
		public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) => ((IDictionary<K, V>)_map).CopyTo(array, arrayIndex);
		public IEnumerator<KeyValuePair<K, V>> GetEnumerator() => _map.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _map.GetEnumerator();
		public bool Remove(K key) => _map.Remove(key);
		public bool Remove(KeyValuePair<K, V> item) => ((IDictionary<K, V>)_map).Remove(item);
		public bool TryGetValue(K key, out V value) => _map.TryGetValue(key, out value);
	}

	/// <summary>The handle table: a handle names a managed object (a peer, string or array).</summary>
	public static class JNIEnv
	{
		static readonly object _lock = new object();
		static readonly Dictionary<IntPtr, object> _objects = new Dictionary<IntPtr, object>();
		static readonly Dictionary<string, IntPtr> _names = new Dictionary<string, IntPtr>();
		static readonly Dictionary<IntPtr, string> _nameOf = new Dictionary<IntPtr, string>();
		static long _next = 0x1000;

		internal static IntPtr NewHandle() { lock (_lock) return new IntPtr(_next += 4); }
		internal static IntPtr Bind(IntPtr handle, object value) { lock (_lock) _objects[handle] = value; return handle; }
		internal static IntPtr Add(object value) => value == null ? IntPtr.Zero : Bind(NewHandle(), value);
		internal static void Remove(IntPtr handle) { lock (_lock) _objects.Remove(handle); }
		internal static object Peek(IntPtr handle) { lock (_lock) return handle != IntPtr.Zero && _objects.TryGetValue(handle, out var o) ? o : null; }

		/// <summary>A class or member name is interned as a handle of its own.</summary>
		internal static IntPtr Intern(string name)
		{
			lock (_lock)
			{
				if (!_names.TryGetValue(name, out var h)) { h = new IntPtr(_next += 4); _names[name] = h; _nameOf[h] = name; }
				return h;
			}
		}
		internal static string NameOf(IntPtr h) { lock (_lock) return _nameOf.TryGetValue(h, out var n) ? n : null; }

		public static string GetJniName(Type type)
		{
			var reg = type?.GetCustomAttribute<RegisterAttribute>(false);
			return reg != null ? reg.Name : type?.FullName?.Replace('.', '/');
		}

		internal static IEnumerable<string> JniNamesOf(Type t)
		{
			for (var b = t; b != null; b = b.BaseType) yield return GetJniName(b);
			foreach (var i in t.GetInterfaces()) yield return GetJniName(i);
		}

		/// <summary>
		/// NewGlobalRef returns the same handle and DeleteGlobalRef does nothing, whereas JNI makes
		/// a distinct global reference and frees it. A peer's handle stays in the table until the
		/// peer is disposed, whatever references were taken or deleted.
		/// </summary>
		public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;
		public static void DeleteGlobalRef(IntPtr jobject) { }
		public static void DeleteLocalRef(IntPtr jobject)
		{
			// Strings and arrays made for one call are dropped; peers stay until disposed.
			if (!(Peek(jobject) is Java.Lang.Object)) Remove(jobject);
		}
		public static IntPtr GetObjectClass(IntPtr jobject) => Intern(GetClassNameFromInstance(jobject) ?? "java/lang/Object");
		public static string GetClassNameFromInstance(IntPtr jobject)
		{
			var o = Peek(jobject);
			return o == null ? null : GetJniName(o.GetType());
		}
		public static bool IsInstanceOf(IntPtr jobject, IntPtr jclass)
		{
			var o = Peek(jobject);
			var name = NameOf(jclass) ?? Java.Interop.JniPeerMembers.ClassName(jclass);
			return o != null && (name == null || JniNamesOf(o.GetType()).Contains(name));
		}
		/// <summary>
		/// The class handle is ignored and the name is not checked against any class, so getting
		/// the ID always succeeds. JNI's GetMethodID raises NoSuchMethodError for a missing method.
		/// Here the failure only shows later, when Dispatch finds no get/is/set shape for the name.
		/// </summary>
		public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => Intern(name + "." + signature);

		public static IntPtr NewString(string text) => Add(text);
		public static string GetString(IntPtr value, JniHandleOwnership transfer)
		{
			var s = Peek(value);
			if (transfer != JniHandleOwnership.DoNotTransfer) DeleteLocalRef(value);
			return s?.ToString();
		}
		/// <summary>
		/// The object's own handle is returned rather than a new local reference as in
		/// Xamarin.Android.
		/// </summary>
		public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;
		public static IntPtr NewArray(Array array) => Add(array?.Clone());
		public static IntPtr NewArray<T>(T[] array) => Add(array?.Clone());
		/// <summary>
		/// The transfer argument is ignored, unlike GetString above, so the array stays in the
		/// table even when ownership is handed over. The copy is built with element_type, or with
		/// the stored array's own element type when element_type is null.
		/// </summary>
		public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			var src = Peek(array_ptr) as Array;
			if (src == null) return null;
			var r = Array.CreateInstance(element_type ?? src.GetType().GetElementType(), src.Length);
			Array.Copy(src, r, src.Length);
			return r;
		}
		public static T[] GetArray<T>(IntPtr array_ptr) => (T[])GetArray(array_ptr, JniHandleOwnership.DoNotTransfer, typeof(T));
		public static void CopyArray(IntPtr src, Array dest, Type elementType = null)
		{
			if (Peek(src) is Array a) Array.Copy(a, dest, Math.Min(a.Length, dest.Length));
		}
		public static void CopyArray<T>(IntPtr src, T[] dest) => CopyArray(src, dest, typeof(T));
		public static void CopyArray(Array src, Type elementType, IntPtr dest)
		{
			if (Peek(dest) is Array d) Array.Copy(src, d, Math.Min(src.Length, d.Length));
		}
		public static void CopyArray<T>(T[] src, IntPtr dest) => CopyArray(src, typeof(T), dest);

		/// <summary>
		/// No Java constructor runs. StartCreateInstance ignores the class name, signature and
		/// arguments and returns a fresh handle that names no object until a peer binds it through
		/// SetHandle, and FinishCreateInstance does nothing.
		/// </summary>
		public static IntPtr StartCreateInstance(string jniClassName, string signature, params JValue[] args) => NewHandle();
		public static void FinishCreateInstance(IntPtr instance, string signature, params JValue[] args) { }

		static unsafe object[] Args(JValue* args, int n)
		{
			var r = new object[n];
			for (int i = 0; i < n; i++) r[i] = args[i].j;
			return r;
		}
		static object Call(IntPtr instance, IntPtr method, object arg)
		{
			var self = Peek(instance) ?? throw new NullReferenceException("Java object handle is not known");
			var name = NameOf(method) ?? "";
			var d = name.IndexOf('.');
			return Java.Interop.JniPeerMembers.Dispatch(self, name.Substring(0, d), name.Substring(d + 1), arg);
		}
		public static int CallIntMethod(IntPtr instance, IntPtr method) => Convert.ToInt32(Call(instance, method, null) ?? 0);
		public static bool CallBooleanMethod(IntPtr instance, IntPtr method) => Convert.ToBoolean(Call(instance, method, null) ?? false);
		public static unsafe void CallVoidMethod(IntPtr instance, IntPtr method, JValue* args)
		{
			var sig = NameOf(method) ?? "";
			var n = Java.Interop.JniPeerMembers.ParamCount(sig.Substring(sig.IndexOf('.') + 1));
			Call(instance, method, n == 1 ? args[0].j : Args(args, n));
		}
	}

	/// <summary>Xamarin's hook for a managed exception that no code caught on the UI thread, before the app crashes.</summary>
	public static class AndroidEnvironment
	{
		public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

		/// <summary>
		/// Stand-in helper for the host: offers the exception to the app's handlers, as the runtime does; true when
		/// one handled it (a handler that throws leaves the app to crash).
		/// </summary>
		public static bool RaiseUnhandled(Exception exception)
		{
			var args = new RaiseThrowableEventArgs(exception);
			try { UnhandledExceptionRaiser?.Invoke(null, args); }
			catch (Exception) { return false; }
			return args.Handled;
		}
	}

	public class RaiseThrowableEventArgs : EventArgs
	{
		public RaiseThrowableEventArgs(Exception exception) { Exception = exception; }
		public Exception Exception { get; }
		public bool Handled { get; set; }
	}

	/// <summary>
	/// Host-side view of the stand-in device: the UI thread queue, the activity stack and what
	/// was shown (dialogs, toasts). A console host drives the app through this class.
	/// </summary>
	public static class StandInDevice
	{
		static readonly object _lock = new object();
		static readonly List<(DateTime due, Action work)> _queue = new List<(DateTime, Action)>();

		/// <summary>The thread that runs UI work; the first thread that touches the device becomes it.</summary>
		public static System.Threading.Thread UiThread { get; private set; }

		public static bool IsUiThread => UiThread == null || UiThread == System.Threading.Thread.CurrentThread;

		/// <summary>Makes the calling thread the UI thread and routes its awaits through the UI queue.</summary>
		public static void BecomeUiThread()
		{
			UiThread = System.Threading.Thread.CurrentThread;
			System.Threading.SynchronizationContext.SetSynchronizationContext(new UiSynchronizationContext());
		}

		public static void Post(Action work, long delayMillis = 0)
		{
			lock (_lock) _queue.Add((DateTime.UtcNow.AddMilliseconds(delayMillis), work));
		}

		public static void RemoveCallbacks(Action work)
		{
			lock (_lock) _queue.RemoveAll(q => q.work == work);
		}

		/// <summary>Runs queued UI work that is due; returns how many items ran.</summary>
		public static int Pump(int maxItems = int.MaxValue)
		{
			int ran = 0;
			while (ran < maxItems)
			{
				Action work = null;
				lock (_lock)
				{
					var now = DateTime.UtcNow;
					var i = _queue.FindIndex(q => q.due <= now);
					if (i >= 0) { work = _queue[i].work; _queue.RemoveAt(i); }
				}
				if (work == null) break;
				work();
				ran++;
			}
			return ran;
		}

		/// <summary>Pumps until the queue holds no due work, or the time is up.</summary>
		public static void PumpUntilIdle(int timeoutMillis = 5000)
		{
			var end = DateTime.UtcNow.AddMilliseconds(timeoutMillis);
			while (DateTime.UtcNow < end)
			{
				if (Pump() == 0)
				{
					bool pending;
					lock (_lock) pending = _queue.Count > 0;
					if (!pending) return;
					System.Threading.Thread.Sleep(10);
				}
			}
		}

		public static int PendingCount { get { lock (_lock) return _queue.Count; } }

		/// <summary>Activities started and not finished, the last one is on top.</summary>
		public static List<Android.App.Activity> Activities { get; } = new List<Android.App.Activity>();
		public static Android.App.Activity CurrentActivity => Activities.LastOrDefault();
		/// <summary>Every dialog shown, in order (IsShowing tells which are still open).</summary>
		public static List<Android.App.Dialog> ShownDialogs { get; } = new List<Android.App.Dialog>();
		public static IEnumerable<Android.App.Dialog> OpenDialogs => ShownDialogs.Where(d => d.IsShowing);
		/// <summary>Every toast shown, in order.</summary>
		public static List<Android.Widget.Toast> ShownToasts { get; } = new List<Android.Widget.Toast>();
		/// <summary>Intents the app asked the system to handle that no activity type answered (browser, mail ...).</summary>
		public static List<Android.Content.Intent> SystemIntents { get; } = new List<Android.Content.Intent>();
		/// <summary>Those of them started for a result, with the activity waiting for it and its request code, until answered.</summary>
		public static List<(Android.Content.Intent Intent, Android.App.Activity Caller, int RequestCode)> RequestsForResult { get; } = new List<(Android.Content.Intent, Android.App.Activity, int)>();
		public static Android.App.Application Application { get; internal set; }

		/// <summary>Presses the back key on the top dialog or activity.</summary>
		public static void Back()
		{
			var dlg = OpenDialogs.LastOrDefault();
			if (dlg != null) dlg.OnBackPressed();
			else CurrentActivity?.OnBackPressed();
		}

		sealed class UiSynchronizationContext : System.Threading.SynchronizationContext
		{
			public override void Post(System.Threading.SendOrPostCallback d, object state) => StandInDevice.Post(() => d(state));
			public override void Send(System.Threading.SendOrPostCallback d, object state)
			{
				if (IsUiThread) d(state);
				else
				{
					var done = new System.Threading.ManualResetEventSlim();
					StandInDevice.Post(() => { try { d(state); } finally { done.Set(); } });
					done.Wait();
				}
			}
			public override System.Threading.SynchronizationContext CreateCopy() => this;
		}
	}
}

namespace Java.Interop
{
	using Android.Runtime;

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method)]
	public sealed class JavaTypeParametersAttribute : Attribute
	{
		public JavaTypeParametersAttribute(string[] typeParameters) { TypeParameters = typeParameters; }
		public string[] TypeParameters { get; }
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
	public sealed class ExportAttribute : Attribute
	{
		public ExportAttribute() { }
		public ExportAttribute(string name) { Name = name; }
		public string Name { get; }
	}

	public interface IJavaPeerable : IDisposable { }

	public static class JavaObjectExtensions
	{
		public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => Android.Runtime.Extensions.JavaCast<TResult>(instance);
	}

	public struct JniObjectReference
	{
		public JniObjectReference(IntPtr handle) { Handle = handle; }
		public IntPtr Handle { get; }
		public bool IsValid => Handle != IntPtr.Zero;
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct JniArgumentValue
	{
		[FieldOffset(0)] internal long j;
		[FieldOffset(0)] internal double d;
		public JniArgumentValue(bool value) : this() { j = value ? 1 : 0; }
		public JniArgumentValue(sbyte value) : this() { j = value; }
		public JniArgumentValue(char value) : this() { j = value; }
		public JniArgumentValue(short value) : this() { j = value; }
		public JniArgumentValue(int value) : this() { j = value; }
		public JniArgumentValue(long value) : this() { j = value; }
		public JniArgumentValue(float value) : this() { d = value; }
		public JniArgumentValue(double value) : this() { d = value; }
		public JniArgumentValue(IntPtr value) : this() { j = value; }
		public JniArgumentValue(JniObjectReference value) : this() { j = value.Handle; }
		internal object Boxed(char kind) => kind == 'D' || kind == 'F' ? d : (object)j;
	}

	public sealed class JniType
	{
		internal JniType(string name) { Name = name; PeerReference = new JniObjectReference(JNIEnv.Intern(name)); }
		public string Name { get; }
		public JniObjectReference PeerReference { get; }
	}

	/// <summary>
	/// Members of one bound Java class. Fields are kept per object (statics per class); methods
	/// are emulated as bean accessors: setX stores field X, getX/isX read it.
	/// </summary>
	public class JniPeerMembers
	{
		static readonly Dictionary<IntPtr, string> _classNames = new Dictionary<IntPtr, string>();
		static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, Dictionary<string, object>> _fields =
			new System.Runtime.CompilerServices.ConditionalWeakTable<object, Dictionary<string, object>>();

		public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			JniPeerType = new JniType(jniPeerTypeName);
			lock (_classNames) _classNames[JniPeerType.PeerReference.Handle] = jniPeerTypeName;
			InstanceFields = new JniInstanceFields(this);
			InstanceMethods = new JniInstanceMethods(this);
			StaticFields = new JniStaticFields(this);
			StaticMethods = new JniStaticMethods(this);
		}

		internal static string ClassName(IntPtr h) { lock (_classNames) return _classNames.TryGetValue(h, out var n) ? n : null; }

		public string JniPeerTypeName { get; }
		public Type ManagedPeerType { get; }
		public JniType JniPeerType { get; }
		public JniInstanceFields InstanceFields { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniStaticFields StaticFields { get; }
		public JniStaticMethods StaticMethods { get; }

		internal static Dictionary<string, object> FieldsOf(object owner) => _fields.GetValue(owner, _ => new Dictionary<string, object>());

		static string FieldName(string encoded) { var i = encoded.IndexOf('.'); return i < 0 ? encoded : encoded.Substring(0, i); }

		internal static object Get(object owner, string encodedMember)
		{
			var f = FieldsOf(owner);
			lock (f) return f.TryGetValue(FieldName(encodedMember), out var v) ? v : null;
		}
		internal static void Set(object owner, string encodedMember, object value)
		{
			var f = FieldsOf(owner);
			lock (f) f[FieldName(encodedMember)] = value;
		}

		internal static int ParamCount(string signature)
		{
			int n = 0, i = signature.IndexOf('(') + 1;
			while (i > 0 && i < signature.Length && signature[i] != ')')
			{
				while (signature[i] == '[') i++;
				if (signature[i] == 'L') i = signature.IndexOf(';', i);
				i++; n++;
			}
			return n;
		}

		static char ParamKind(string signature)
		{
			var i = signature.IndexOf('(') + 1;
			return i > 0 && i < signature.Length ? signature[i] : 'V';
		}

		/// <summary>Runs a bound Java method on an object that has no Java code behind it.</summary>
		internal static object Dispatch(object self, string name, string signature, object arg)
		{
			foreach (var prefix in new[] { "get", "is" })
				if (name.StartsWith(prefix) && name.Length > prefix.Length && char.IsUpper(name[prefix.Length]) && ParamCount(signature) == 0)
					return Get(self, char.ToLowerInvariant(name[prefix.Length]) + name.Substring(prefix.Length + 1));
			if (name.StartsWith("set") && name.Length > 3 && ParamCount(signature) == 1)
			{
				Set(self, char.ToLowerInvariant(name[3]) + name.Substring(4), arg);
				return null;
			}
			throw new NotSupportedException($"Java method {self.GetType().Name}.{name}{signature} has no code on this machine (no Java VM).");
		}

		internal static unsafe object Arg(string signature, JniArgumentValue* args)
		{
			var n = ParamCount(signature);
			if (n == 0 || args == null) return null;
			if (n == 1) return args[0].Boxed(ParamKind(signature));
			var r = new object[n];
			for (int i = 0; i < n; i++) r[i] = args[i].j;
			return r;
		}
	}

	public sealed class JniInstanceFields
	{
		readonly JniPeerMembers _m;
		internal JniInstanceFields(JniPeerMembers m) { _m = m; }

		public int GetInt32Value(string encodedMember, IJavaObject self) => Convert.ToInt32(JniPeerMembers.Get(self, encodedMember) ?? 0);
		public double GetDoubleValue(string encodedMember, IJavaObject self) => Convert.ToDouble(JniPeerMembers.Get(self, encodedMember) ?? 0d);
		public bool GetBooleanValue(string encodedMember, IJavaObject self) => Convert.ToBoolean(JniPeerMembers.Get(self, encodedMember) ?? false);
		public JniObjectReference GetObjectValue(string encodedMember, IJavaObject self) => new JniObjectReference((IntPtr)Convert.ToInt64(JniPeerMembers.Get(self, encodedMember) ?? 0L));
		public void SetValue(string encodedMember, IJavaObject self, int value) => JniPeerMembers.Set(self, encodedMember, value);
		public void SetValue(string encodedMember, IJavaObject self, double value) => JniPeerMembers.Set(self, encodedMember, value);
		public void SetValue(string encodedMember, IJavaObject self, bool value) => JniPeerMembers.Set(self, encodedMember, value);
		public void SetValue(string encodedMember, IJavaObject self, JniObjectReference value) => JniPeerMembers.Set(self, encodedMember, (long)value.Handle);
	}

	public sealed class JniStaticFields
	{
		readonly JniPeerMembers _m;
		internal JniStaticFields(JniPeerMembers m) { _m = m; }
		public int GetInt32Value(string encodedMember) => Convert.ToInt32(JniPeerMembers.Get(_m, encodedMember) ?? 0);
		public JniObjectReference GetObjectValue(string encodedMember) => new JniObjectReference((IntPtr)Convert.ToInt64(JniPeerMembers.Get(_m, encodedMember) ?? 0L));
	}

	public sealed unsafe class JniInstanceMethods
	{
		readonly JniPeerMembers _m;
		internal JniInstanceMethods(JniPeerMembers m) { _m = m; }

		static object Invoke(string encodedMember, object self, JniArgumentValue* args)
		{
			var i = encodedMember.IndexOf('.');
			var sig = encodedMember.Substring(i + 1);
			return JniPeerMembers.Dispatch(self, encodedMember.Substring(0, i), sig, JniPeerMembers.Arg(sig, args));
		}

		/// <summary>
		/// As with JNIEnv.StartCreateInstance, no Java constructor runs: the signature, declaring
		/// type and parameters are ignored and a fresh, unbound handle comes back.
		/// </summary>
		public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => new JniObjectReference(JNIEnv.NewHandle());

		/// <summary>The Java super constructor: a view gets the context passed as the first argument.</summary>
		public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
		{
			if (self is Android.Views.View v && constructorSignature.StartsWith("(Landroid/content/Context;") && parameters != null)
				v.AttachContext(JNIEnv.Peek((IntPtr)parameters[0].j) as Android.Content.Context);
		}

		public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Invoke(encodedMember, self, parameters);
		public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Convert.ToBoolean(Invoke(encodedMember, self, parameters) ?? false);
		public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Convert.ToInt32(Invoke(encodedMember, self, parameters) ?? 0);
		public double InvokeVirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Convert.ToDouble(Invoke(encodedMember, self, parameters) ?? 0d);
		public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => new JniObjectReference((IntPtr)Convert.ToInt64(Invoke(encodedMember, self, parameters) ?? 0L));
		public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => InvokeVirtualObjectMethod(encodedMember, self, parameters);
	}

	public sealed unsafe class JniStaticMethods
	{
		readonly JniPeerMembers _m;
		internal JniStaticMethods(JniPeerMembers m) { _m = m; }
		public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
		{
			var i = encodedMember.IndexOf('.');
			var sig = encodedMember.Substring(i + 1);
			return new JniObjectReference((IntPtr)Convert.ToInt64(JniPeerMembers.Dispatch(_m, encodedMember.Substring(0, i), sig, JniPeerMembers.Arg(sig, parameters)) ?? 0L));
		}
	}
}

namespace Java.Lang
{
	using Android.Runtime;
	using Java.Interop;

	[Register("java/lang/Object", DoNotGenerateAcw = true)]
	public partial class Object : IJavaObject, IJavaPeerable
	{
		IntPtr _handle;
		readonly bool _peerOfJava;

		public Object() { }

		public Object(IntPtr handle, JniHandleOwnership transfer)
		{
			_peerOfJava = true;
			SetHandle(handle, transfer);
		}

		/// <summary>A managed-made object gets its handle when first asked for it.</summary>
		public IntPtr Handle
		{
			get
			{
				if (_handle == IntPtr.Zero && !_peerOfJava) _handle = JNIEnv.Add(this);
				return _handle;
			}
		}

		protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
		{
			_handle = value;
			if (value != IntPtr.Zero) JNIEnv.Bind(value, this);
		}

		static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
		public virtual JniPeerMembers JniPeerMembers => _members;
		protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;
		protected virtual Type ThresholdType => GetType();

		public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
			=> (T)GetObject(handle, transfer, typeof(T));

		public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
			=> GetObject<T>(handle, transfer);

		/// <summary>
		/// The transfer and type arguments are ignored. A handle not in the table gives null, and
		/// an IJavaObject already there comes back as is, so GetObject&lt;T&gt; throws
		/// InvalidCastException when it is not a T. Xamarin.Android can instead create a new peer
		/// of the requested type for the handle. A stored string or int is wrapped in a new String
		/// or Integer, and any other value in a plain Object.
		/// </summary>
		public static IJavaObject GetObject(IntPtr handle, JniHandleOwnership transfer, Type type = null)
		{
			var o = JNIEnv.Peek(handle);
			if (o == null) return null;
			if (o is IJavaObject j) return j;
			return Wrap(o);
		}

		static IJavaObject Wrap(object o)
		{
			switch (o)
			{
				case string s: return new String(s);
				case int i: return new Integer(i);
				default: return new Object { _value = o };
			}
		}

		object _value;

		public bool IsDisposed => _disposed;
		bool _disposed;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (_disposed) return;
			_disposed = true;
			if (_handle != IntPtr.Zero) JNIEnv.Remove(_handle);
			_handle = IntPtr.Zero;
		}

		/// <summary>
		/// With no wrapped value this falls back to .NET's object.ToString, the managed type name,
		/// whereas Xamarin.Android calls Java's toString on the instance.
		/// </summary>
		public override string ToString() => _value?.ToString() ?? base.ToString();
		public override bool Equals(object obj) => _value != null && obj is Object o ? Equals(_value, o._value) : base.Equals(obj);
		public override int GetHashCode() => _value?.GetHashCode() ?? base.GetHashCode();

		public static implicit operator Object(string value) => value == null ? null : new String(value);
		public static implicit operator Object(int value) => new Integer(value);
		public static implicit operator Object(long value) => new Object { _value = value };
		public static implicit operator Object(bool value) => new Object { _value = value };
		public static implicit operator Object(double value) => new Object { _value = value };
		public static implicit operator Object(float value) => new Object { _value = value };
		public static explicit operator string(Object value) => value?.ToString();
		public static explicit operator int(Object value) => Convert.ToInt32(value is Number n ? n.IntValue() : value._value);
		public static explicit operator long(Object value) => Convert.ToInt64(value is Number n ? n.LongValue() : value._value);
		public static explicit operator bool(Object value) => Convert.ToBoolean(value._value);
		public static explicit operator double(Object value) => Convert.ToDouble(value is Number n ? n.DoubleValue() : value._value);
	}
}
