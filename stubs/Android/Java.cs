// Stand-in of Xamarin.Android (Mono.Android) for running the app on this machine: the Java.Lang,
// Java.IO, Java.Net, Java.Util and Java.Text types the app uses, over plain .NET.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Runtime;

namespace Java.Lang
{
	public interface ICharSequence : IJavaObject, IEnumerable<char>
	{
		char CharAt(int index);
		int Length();
		ICharSequence SubSequenceFormatted(int start, int end);
		string ToString();
	}

	public interface IRunnable : IJavaObject
	{
		void Run();
	}

	public sealed class String : Object, ICharSequence
	{
		readonly string _s;
		public String(string s) { _s = s ?? ""; }
		public char CharAt(int index) => _s[index];
		public int Length() => _s.Length;
		public ICharSequence SubSequenceFormatted(int start, int end) => new String(_s.Substring(start, end - start));
		public IEnumerator<char> GetEnumerator() => _s.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _s.GetEnumerator();
		public override string ToString() => _s;
		public override bool Equals(object obj) => obj is String o && o._s == _s;
		public override int GetHashCode() => _s.GetHashCode();
	}

	public class Runnable : Object, IRunnable
	{
		readonly Action _action;
		public Runnable() { }
		public Runnable(Action handler) { _action = handler; }
		public virtual void Run() => _action?.Invoke();
	}

	public abstract class Number : Object
	{
		protected Number() { }
		protected Number(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public abstract int IntValue();
		public abstract long LongValue();
		public abstract double DoubleValue();
		public virtual float FloatValue() => (float)DoubleValue();
	}

	public sealed class Integer : Number
	{
		readonly int _value;
		public Integer(int value) { _value = value; }
		public override int IntValue() => _value;
		public override long LongValue() => _value;
		public override double DoubleValue() => _value;
		public static Integer ValueOf(int i) => new Integer(i);
		public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
		public override bool Equals(object obj) => obj is Integer o && o._value == _value;
		public override int GetHashCode() => _value;
	}

	public abstract class Enum : Object
	{
		protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		internal static IntPtr class_ref => IntPtr.Zero;
	}

	public class Throwable : System.Exception, IJavaObject
	{
		public Throwable() { }
		public Throwable(string message) : base(message) { }
		public Throwable(string message, System.Exception inner) : base(message, inner) { }
		public IntPtr Handle => IntPtr.Zero;
		public void Dispose() { }
	}

	public class IllegalStateException : Throwable
	{
		public IllegalStateException() { }
		public IllegalStateException(string message) : base(message) { }
	}

	public sealed class Class : Object
	{
		readonly Type _type;
		Class(Type t) { _type = t; }
		public static Class FromType(Type type) => new Class(type);
		public string Name => _type.FullName;
		public string SimpleName => _type.Name;
		public bool IsInstance(object o) => _type.IsInstanceOfType(o);
	}

	public class IllegalArgumentException : Throwable
	{
		public IllegalArgumentException() { }
		public IllegalArgumentException(string message) : base(message) { }
	}

	public class Thread : Object
	{
		readonly System.Threading.Thread _thread;
		Thread(System.Threading.Thread t) { _thread = t; }
		public static Thread CurrentThread() => new Thread(System.Threading.Thread.CurrentThread);
		public long Id => _thread.ManagedThreadId;
		public string Name { get => _thread.Name; set => _thread.Name = value; }
		/// <summary>
		/// Milliseconds are cast to int here, so a value above Int32.MaxValue wraps, whereas Java's
		/// sleep takes the whole long.
		/// </summary>
		public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);
		public override bool Equals(object obj) => obj is Thread t && t._thread == _thread;
		public override int GetHashCode() => _thread.GetHashCode();
	}

	public static class JavaSystem
	{
		public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		public static long NanoTime() => System.Diagnostics.Stopwatch.GetTimestamp() * (1000000000L / System.Diagnostics.Stopwatch.Frequency);
		public static void Exit(int status) => System.Environment.Exit(status);
		public static void Gc() => GC.Collect();
	}

	public class Runtime : Object
	{
		static readonly Runtime _runtime = new Runtime();
		public static Runtime GetRuntime() => _runtime;
		public long MaxMemory() => GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
		public long TotalMemory() => GC.GetTotalMemory(false);
		/// <summary>
		/// Java's freeMemory is the unused part of totalMemory; here it is the runtime's available
		/// memory minus the bytes in use.
		/// </summary>
		public long FreeMemory() => Math.Max(0, GC.GetGCMemoryInfo().TotalAvailableMemoryBytes - GC.GetTotalMemory(false));
		public void Gc() => GC.Collect();
	}
}

namespace Java.IO
{
	/// <summary>A path on this machine's file system.</summary>
	public class File : Java.Lang.Object
	{
		readonly string _path;
		public File(string path) { _path = path; }
		public File(File dir, string name) { _path = System.IO.Path.Combine(dir.AbsolutePath, name); }
		public File(string dir, string name) { _path = System.IO.Path.Combine(dir, name); }
		public string AbsolutePath => System.IO.Path.GetFullPath(_path);
		public string Path => _path;
		public string Name => System.IO.Path.GetFileName(_path);
		public string Parent => System.IO.Path.GetDirectoryName(_path);
		public File ParentFile => Parent == null ? null : new File(Parent);
		public bool Exists() => System.IO.File.Exists(_path) || System.IO.Directory.Exists(_path);
		public bool IsDirectory => System.IO.Directory.Exists(_path);
		public bool IsFile => System.IO.File.Exists(_path);
		public long Length() => IsFile ? new System.IO.FileInfo(_path).Length : 0;
		public bool Mkdirs()
		{
			if (Exists()) return false;
			System.IO.Directory.CreateDirectory(_path);
			return true;
		}
		/// <summary>
		/// Unlike Java's mkdir, which fails when the parent is missing, this creates every missing
		/// parent as mkdirs does.
		/// </summary>
		public bool Mkdir() => Mkdirs();
		public bool Delete()
		{
			if (IsFile) { System.IO.File.Delete(_path); return true; }
			// A non-empty directory makes Directory.Delete throw an IOException, where Java's
			// delete returns false.
			if (IsDirectory) { System.IO.Directory.Delete(_path); return true; }
			return false;
		}
		public bool CreateNewFile()
		{
			if (Exists()) return false;
			System.IO.File.Create(_path).Dispose();
			return true;
		}
		public File[] ListFiles()
		{
			if (!IsDirectory) return null;
			var l = new List<File>();
			foreach (var e in System.IO.Directory.GetFileSystemEntries(_path)) l.Add(new File(e));
			return l.ToArray();
		}
		public override string ToString() => _path;
	}
}

namespace Java.Net
{
	public abstract class URLConnection : Java.Lang.Object
	{
		public abstract IDictionary<string, IList<string>> HeaderFields { get; }
		public abstract long LastModified { get; }
	}

	public abstract class HttpURLConnection : URLConnection
	{
		public abstract int ResponseCode { get; }
	}

	public static class URLEncoder
	{
		/// <summary>application/x-www-form-urlencoded, spaces as '+'.</summary>
		public static string Encode(string s, string enc)
		{
			var e = System.Text.Encoding.GetEncoding(enc);
			var sb = new System.Text.StringBuilder();
			foreach (var b in e.GetBytes(s))
			{
				var c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '*' || c == '_') sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(b.ToString("X2"));
			}
			return sb.ToString();
		}
	}
}

namespace Java.Util
{
	public class Locale : Java.Lang.Object
	{
		readonly CultureInfo _culture;
		public Locale(CultureInfo culture) { _culture = culture; }
		public Locale(string language) : this(new CultureInfo(language)) { }
		public static Locale Default => new Locale(CultureInfo.CurrentCulture);
		public string Language => _culture.TwoLetterISOLanguageName;
		/// <summary>
		/// Everything after the first hyphen is returned, so zh-Hans-CN gives Hans-CN, where Java's
		/// getCountry gives CN.
		/// </summary>
		public string Country => _culture.Name.Contains("-") ? _culture.Name.Substring(_culture.Name.IndexOf('-') + 1) : "";
		public string DisplayName => _culture.DisplayName;
		public override string ToString() => _culture.Name.Replace('-', '_');
	}
}

namespace Java.Text
{
	/// <summary>Java's String.format for the forms resource strings use: %s %d %f, %1$s, %%, %n.</summary>
	public static class JavaFormat
	{
		public static string Format(string format, params object[] args)
		{
			int next = 0;
			return System.Text.RegularExpressions.Regex.Replace(format, @"%(?:(\d+)\$)?([-#+ 0,(]*)(\d+)?(?:\.(\d+))?([sSdfn%])", m =>
			{
				var conv = m.Groups[5].Value;
				if (conv == "%") return "%";
				// Java's %n gives the platform line separator; here it is always a newline.
				if (conv == "n") return "\n";
				var i = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
				// A missing argument formats as null here, where Java throws a
				// MissingFormatArgumentException.
				var a = i < args.Length ? args[i] : null;
				string r;
				if (conv == "f") r = Convert.ToDouble(a?.ToString(), CultureInfo.InvariantCulture).ToString("F" + (m.Groups[4].Success ? m.Groups[4].Value : "6"), CultureInfo.CurrentCulture);
				else r = a?.ToString() ?? "null";
				if (conv == "S") r = r.ToUpperInvariant();
				// Only the '-' flag and the width count: a '0' or ',' flag still pads with spaces
				// and adds no grouping, and a precision on %s does not truncate as Java's does.
				if (m.Groups[3].Success) { var w = int.Parse(m.Groups[3].Value); r = m.Groups[2].Value.Contains("-") ? r.PadRight(w) : r.PadLeft(w); }
				return r;
			});
		}
	}

	public class NumberFormat : Java.Lang.Object
	{
		/// <summary>The format of the current culture; decimal numbers use a DecimalFormat.</summary>
		public static NumberFormat Instance => new DecimalFormat(CultureInfo.CurrentCulture);
	}

	public class DecimalFormat : NumberFormat
	{
		internal DecimalFormat(CultureInfo c) { DecimalFormatSymbols = new DecimalFormatSymbols(c); }
		public DecimalFormatSymbols DecimalFormatSymbols { get; set; }
	}

	public class DecimalFormatSymbols : Java.Lang.Object
	{
		internal DecimalFormatSymbols(CultureInfo c)
		{
			DecimalSeparator = c.NumberFormat.NumberDecimalSeparator[0];
			GroupingSeparator = c.NumberFormat.NumberGroupSeparator.Length > 0 ? c.NumberFormat.NumberGroupSeparator[0] : ',';
		}
		public char DecimalSeparator { get; set; }
		public char GroupingSeparator { get; set; }
	}
}
