// Stand-in of Xamarin.Android (Mono.Android and the Android Support library) for running the app on
// this machine: Android.Net, Android.Webkit, Android.Database, Android.Provider, Android.Media,
// loaders, FileProvider, the framework's Android.Resource ids and Android.Manifest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android
{
	/// <summary>Ids of the framework's own resources; views of the framework layouts are built in code.</summary>
	public sealed class Resource
	{
		public sealed class Attribute
		{
			public const int StateEnabled = 16842910, StatePressed = 16842919, StateSelected = 16842913, StateChecked = 16842912,
				StateActivated = 16843518, StateFocused = 16842908, BorderlessButtonStyle = 16843563, SelectableItemBackground = 16843534,
				TextColorPrimary = 16842806, ActionBarSize = 16843499;
		}
		public sealed class Id
		{
			public const int Content = 16908290, Text1 = 16908308, Text2 = 16908309, Icon = 16908294, Icon1 = 16908295, Icon2 = 16908296,
				Checkbox = 16908289, Button1 = 16908313, Button2 = 16908314, Button3 = 16908315, Custom = 16908331, Title = 16908310,
				Message = 16908299, List = 16908298, Empty = 16908292, Home = 16908332, Summary = 16908304;
		}
		public sealed class Layout
		{
			public const int SimpleListItem1 = 17367043, SimpleListItem2 = 17367044, SimpleSpinnerItem = 17367048, SimpleSpinnerDropDownItem = 17367049,
				SimpleDropDownItem1Line = 17367050, SimpleListItemChecked = 17367045, SimpleListItemSingleChoice = 17367055;

			static Layout()
			{
				TextView Text(Context c, ViewGroup p) => new TextView(c) { Id = Id.Text1 };
				foreach (var id in new[] { SimpleListItem1, SimpleSpinnerItem, SimpleSpinnerDropDownItem, SimpleDropDownItem1Line })
					Android.Content.Res.ResourceRegistry.RegisterBuiltinLayout(id, Text);
				Android.Content.Res.ResourceRegistry.RegisterBuiltinLayout(SimpleListItemChecked, (c, p) => new CheckedTextView(c) { Id = Id.Text1 });
				Android.Content.Res.ResourceRegistry.RegisterBuiltinLayout(SimpleListItemSingleChoice, (c, p) => new CheckedTextView(c) { Id = Id.Text1 });
				Android.Content.Res.ResourceRegistry.RegisterBuiltinLayout(SimpleListItem2, (c, p) =>
				{
					var l = new TwoLineListItem(c);
					l.AddView(new TextView(c) { Id = Id.Text1 });
					l.AddView(new TextView(c) { Id = Id.Text2 });
					return l;
				});
			}
			internal static void Init() { }
		}
		public sealed class Integer
		{
			public const int ConfigShortAnimTime = 17694720, ConfigMediumAnimTime = 17694721, ConfigLongAnimTime = 17694722;
		}
		public sealed class Style
		{
			public const int ThemeHoloLightDialog = 16973935, ThemeHoloLightDialogNoActionBar = 16973937, ThemeHoloLightNoActionBar = 16973934, ThemeDialog = 16973835;
		}
		public sealed class Color
		{
			public const int Transparent = 17170445, White = 17170443, Black = 17170444;
		}
		public sealed class String
		{
			public const int Ok = 17039370, Cancel = 17039360, Yes = 17039379, No = 17039369;
		}
	}

	internal sealed class TwoLineListItem : LinearLayout
	{
		public TwoLineListItem(Context c) : base(c) { Orientation = Orientation.Vertical; }
	}

	public static class Manifest
	{
		public static class Permission
		{
			public const string ReadContacts = "android.permission.READ_CONTACTS";
			public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
			public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
			public const string Camera = "android.permission.CAMERA";
			public const string Internet = "android.permission.INTERNET";
		}
	}
}

namespace Android.Net
{
	public abstract class Uri : Java.Lang.Object, IParcelable
	{
		sealed class Parsed : Uri
		{
			readonly string _s;
			public Parsed(string s) { _s = s; }
			public override string ToString() => _s;
		}

		public static Uri Parse(string uriString) => new Parsed(uriString);
		public static Uri FromFile(Java.IO.File file) => new Parsed("file://" + file.AbsolutePath);
		public static Uri Empty { get; } = new Parsed("");

		System.Uri Net => System.Uri.TryCreate(ToString(), UriKind.Absolute, out var u) ? u : null;
		public string Scheme { get { var s = ToString(); var i = s.IndexOf(':'); return i > 0 ? s.Substring(0, i) : null; } }
		/// <summary>
		/// Path and Query stay percent-encoded here, where Android's getPath and getQuery return
		/// decoded text; a string System.Uri cannot read as absolute gives null.
		/// </summary>
		public string Path => Net?.IsFile == true ? Net.LocalPath : Net?.AbsolutePath;
		public string Host => Net?.Host;
		public int Port => Net?.Port ?? -1;
		public string Query => Net?.Query.TrimStart('?');
		public string LastPathSegment => Net?.Segments.LastOrDefault()?.Trim('/');
		public IList<string> PathSegments => Net?.Segments.Select(s => s.Trim('/')).Where(s => s.Length > 0).ToList() ?? new List<string>();
		public string GetQueryParameter(string key)
		{
			foreach (var part in (Query ?? "").Split('&'))
			{
				var kv = part.Split(new[] { '=' }, 2);
				if (System.Uri.UnescapeDataString(kv[0]) == key) return kv.Length > 1 ? System.Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
			}
			return null;
		}
		public override bool Equals(object obj) => obj is Uri u && u.ToString() == ToString();
		public override int GetHashCode() => ToString().GetHashCode();
	}
}

namespace Android.Net.Http
{
	public class SslCertificate : Java.Lang.Object
	{
		/// <summary>
		/// The validity dates are not kept.
		/// </summary>
		public SslCertificate(string issuedTo, string issuedBy, DateTime validNotBefore, DateTime validNotAfter) { IssuedTo = new DName(issuedTo); IssuedBy = new DName(issuedBy); }
		public DName IssuedTo { get; }
		public DName IssuedBy { get; }

		/// <summary>A distinguished name such as "CN=host, O=Company, OU=Unit".</summary>
		public class DName : Java.Lang.Object
		{
			readonly string _dName;
			public DName(string dName) { _dName = dName ?? ""; }
			public string GetDName() => _dName;
			public string CName => Part("CN");
			public string OName => Part("O");
			public string UName => Part("OU");
			string Part(string key) => _dName.Split(',').Select(p => p.Trim()).Where(p => p.StartsWith(key + "=")).Select(p => p.Substring(key.Length + 1)).FirstOrDefault() ?? "";
		}
	}

	public class SslError : Java.Lang.Object
	{
		public const int SslUntrusted = 3, SslExpired = 1, SslIdmismatch = 2, SslNotyetvalid = 0, SslDateInvalid = 4, SslInvalid = 5;
		public SslError(int error, SslCertificate certificate, string url) { PrimaryError = error; Certificate = certificate; Url = url; }
		public int PrimaryError { get; }
		public SslCertificate Certificate { get; }
		public string Url { get; }
		/// <summary>
		/// Only the primary error is checked; Android's hasError also knows other errors added to
		/// the same SslError.
		/// </summary>
		public bool HasError(int error) => PrimaryError == error;
	}
}

namespace Android.Webkit
{
	using AngleSharp;
	public enum MixedContentHandling { AlwaysAllow = 0, NeverAllow = 1, CompatibilityMode = 2 }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class JavascriptInterfaceAttribute : Attribute { }

	public interface IValueCallback : IJavaObject { void OnReceiveValue(Java.Lang.Object value); }

	public interface IWebResourceRequest : IJavaObject
	{
		Android.Net.Uri Url { get; }
		string Method { get; }
		bool IsForMainFrame { get; }
		IDictionary<string, string> RequestHeaders { get; }
	}

	public class WebResourceResponse : Java.Lang.Object
	{
		public WebResourceResponse(string mimeType, string encoding, Stream data) { MimeType = mimeType; Encoding = encoding; Data = data; }
		public string MimeType { get; set; }
		public string Encoding { get; set; }
		public Stream Data { get; set; }
	}

	public class SslErrorHandler : Handler
	{
		public bool? Proceeded { get; private set; }
		public virtual void Proceed() => Proceeded = true;
		public virtual void Cancel() => Proceeded = false;
	}

	public class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
		public bool BuiltInZoomControls { get; set; }
		public bool DisplayZoomControls { get; set; } = true;
		public bool DomStorageEnabled { get; set; }
		public bool LoadWithOverviewMode { get; set; }
		public bool UseWideViewPort { get; set; }
		public bool AllowFileAccess { get; set; } = true;
		public MixedContentHandling MixedContentMode { get; set; } = MixedContentHandling.NeverAllow;
		/// <summary>
		/// A fixed string, not the device browser's user agent.
		/// </summary>
		public string UserAgentString { get; set; } = "StandIn WebView";
		public string DefaultTextEncodingName { get; set; } = "UTF-8";
	}

	public class WebViewClient : Java.Lang.Object
	{
		public WebViewClient() { }
		protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
		public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request.Url?.ToString());
		public virtual WebResourceResponse ShouldInterceptRequest(WebView view, string url) => null;
		public virtual WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request) => ShouldInterceptRequest(view, request.Url?.ToString());
		public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
		public virtual void OnPageFinished(WebView view, string url) { }
		public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
		public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error) => handler.Cancel();
	}

	public enum ClientError { Unknown = -1, HostLookup = -2, Connect = -6, Timeout = -8, FileNotFound = -14 }

	public class WebChromeClient : Java.Lang.Object { }

	/// <summary>
	/// A browser view: LoadUrl and PostUrl fetch the page over HTTP(S), asking the client first (ShouldInterceptRequest)
	/// and telling it of the load's start and end, of a failed load and of a certificate the device does not trust
	/// (OnReceivedSslError: its handler's Proceed or Cancel decides). Host names resolve through the device's setting
	/// MIVINOR_WEB_HOSTS ("name=ip:port;..."), others through DNS. AngleSharp parses the page and runs the scripts
	/// handed to EvaluateJavascript on it (AngleSharp.Js); the page's texts, inputs and buttons show as child views
	/// (TextView, EditText, Button), and a button posts its form with the inputs' values to the form's action.
	/// </summary>
	public class WebView : AbsoluteLayout
	{
		WebViewClient _client;
		AngleSharp.Dom.IDocument _document;
		System.Net.Http.HttpClient _http;
		readonly Dictionary<string, Java.Lang.Object> _js = new Dictionary<string, Java.Lang.Object>();
		public WebView(Context context) : base(context) { }
		public WebView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
		public WebView(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
		protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public WebSettings Settings { get; } = new WebSettings();
		public string Url { get; private set; }
		public string LoadedData { get; private set; }
		public byte[] PostedData { get; private set; }
		public List<string> Loaded { get; } = new List<string>();
		/// <summary>
		/// Always 100, whether or not a load is in progress.
		/// </summary>
		public int Progress => 100;
		public string Title { get; private set; }

		public void SetWebViewClient(WebViewClient client) => _client = client;
		public void SetWebChromeClient(WebChromeClient client) { }
		public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => _js[interfaceName] = obj;
		public Java.Lang.Object GetJavascriptInterface(string name) => _js.TryGetValue(name, out var o) ? o : null;

		public void LoadUrl(string url)
		{
			if (url.StartsWith("javascript:")) { EvaluateJavascript(url.Substring(11), null); return; }
			// Android does not call ShouldOverrideUrlLoading for loads the app starts with
			// LoadUrl; here the client is asked and can cancel them.
			if (_client != null && _client.ShouldOverrideUrlLoading(this, url)) return;
			Fetch(url, null);
		}
		/// <summary>
		/// The extra headers are ignored.
		/// </summary>
		public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) => LoadUrl(url);
		public void PostUrl(string url, byte[] postData) { PostedData = postData; Fetch(url, postData); }
		public void LoadData(string data, string mimeType, string encoding) => Navigate("data:" + mimeType, data);
		public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => Navigate(baseUrl ?? "about:blank", data);

		void Navigate(string url, string data)
		{
			Url = url;
			LoadedData = data;
			Loaded.Add(url);
			_client?.OnPageStarted(this, url, null);
			System.Threading.Tasks.Task.Run(async () =>
			{
				var document = await Parse(data ?? "", url);
				StandInDevice.Post(() => { Show(document); _client?.OnPageFinished(this, url); });
			});
		}

		/// <summary>Off the UI thread, as on a device: the client's interception, the request, the page's parsing.</summary>
		void Fetch(string url, byte[] postData)
		{
			Url = url;
			Loaded.Add(url);
			_client?.OnPageStarted(this, url, null);
			System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					var method = postData == null ? "GET" : "POST";
					var intercepted = _client?.ShouldInterceptRequest(this, new WebResourceRequest(Android.Net.Uri.Parse(url), method));
					string page;
					if (intercepted != null)
						page = new StreamReader(intercepted.Data).ReadToEnd();
					else
					{
						var request = new System.Net.Http.HttpRequestMessage(new System.Net.Http.HttpMethod(method), url);
						if (postData != null)
							request.Content = new System.Net.Http.ByteArrayContent(postData) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } };
						using var response = await Http().SendAsync(request);
						page = await response.Content.ReadAsStringAsync();
					}
					var document = await Parse(page, url);
					StandInDevice.Post(() => { if (Url != url) return; LoadedData = page; Show(document); _client?.OnPageFinished(this, url); });
				}
				catch (Exception e)
				{
					// Every failure, whatever its cause, is reported as ClientError.Connect with
					// the innermost exception's message.
					StandInDevice.Post(() => { _client?.OnReceivedError(this, ClientError.Connect, e.GetBaseException().Message, url); _client?.OnPageFinished(this, url); });
				}
			});
		}

		static System.Threading.Tasks.Task<AngleSharp.Dom.IDocument> Parse(string page, string url) =>
			BrowsingContext.New(Configuration.Default.WithJs()).OpenAsync(r => r.Content(page).Address(url));

		System.Net.Http.HttpClient Http() => _http ?? (_http = new System.Net.Http.HttpClient(new System.Net.Http.SocketsHttpHandler
		{
			ConnectCallback = async (context, token) =>
			{
				var mapped = (System.Environment.GetEnvironmentVariable("MIVINOR_WEB_HOSTS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries)
					.Select(h => h.Split('=')).FirstOrDefault(h => h[0] == context.DnsEndPoint.Host)?[1].Split(':');
				var socket = new System.Net.Sockets.Socket(System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
				await socket.ConnectAsync(mapped == null ? context.DnsEndPoint : new System.Net.IPEndPoint(System.Net.IPAddress.Parse(mapped[0]), int.Parse(mapped[1])), token);
				return new System.Net.Sockets.NetworkStream(socket, true);
			},
			SslOptions = { RemoteCertificateValidationCallback = (sender, certificate, chain, errors) => errors == System.Net.Security.SslPolicyErrors.None || AskClient(certificate, errors) }
		}));

		/// <summary>As a device: the client decides on a certificate the device does not trust, on the UI thread.</summary>
		bool AskClient(System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Net.Security.SslPolicyErrors errors)
		{
			var handler = new SslErrorHandler();
			var error = new Android.Net.Http.SslError(errors.HasFlag(System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch) ? Android.Net.Http.SslError.SslIdmismatch : Android.Net.Http.SslError.SslUntrusted,
				new Android.Net.Http.SslCertificate(certificate.Subject, certificate.Issuer, DateTime.MinValue, DateTime.MaxValue), Url);
			// After posting, the thread doing the TLS handshake polls every 20 ms until the client
			// calls Proceed or Cancel, and waits on forever if it calls neither.
			StandInDevice.Post(() => { if (_client != null) _client.OnReceivedSslError(this, handler, error); else handler.Cancel(); });
			while (handler.Proceeded == null) System.Threading.Thread.Sleep(20);
			return handler.Proceeded.Value;
		}

		/// <summary>The page's texts, inputs (hidden ones not) and buttons as child views.</summary>
		void Show(AngleSharp.Dom.IDocument document)
		{
			_document = document;
			Title = document.Title;
			RemoveAllViews();
			foreach (var element in document.Body?.QuerySelectorAll("h1, h2, p, label, input, button") ?? Enumerable.Empty<AngleSharp.Dom.IElement>())
			{
				var type = element.GetAttribute("type")?.ToLowerInvariant();
				if (element.LocalName == "input" && type == "hidden") continue;
				if (element.LocalName == "button" || type == "submit" || type == "button")
				{
					var button = new Button(Context) { Text = element is AngleSharp.Html.Dom.IHtmlInputElement i ? i.Value : element.TextContent.Trim() };
					button.Click += (s, e) => Submit(element);
					AddView(button);
				}
				else if (element is AngleSharp.Html.Dom.IHtmlInputElement input)
				{
					var edit = new EditText(Context) { Text = input.Value };
					edit.TextChanged += (s, e) => input.Value = edit.Text;
					AddView(edit);
				}
				else AddView(new TextView(Context) { Text = element.TextContent.Trim() });
			}
		}

		void Submit(AngleSharp.Dom.IElement button)
		{
			var form = button.Closest("form") as AngleSharp.Html.Dom.IHtmlFormElement;
			if (form == null) return;
			var body = string.Join("&", form.QuerySelectorAll("input").OfType<AngleSharp.Html.Dom.IHtmlInputElement>()
				.Where(i => !string.IsNullOrEmpty(i.Name) && (i.Type != "submit" || i == button))
				.Select(i => System.Uri.EscapeDataString(i.Name) + "=" + System.Uri.EscapeDataString(i.Value)));
			var action = new System.Uri(new System.Uri(Url), form.GetAttribute("action") ?? "").ToString();
			if (form.Method.Equals("post", StringComparison.OrdinalIgnoreCase)) PostUrl(action, System.Text.Encoding.UTF8.GetBytes(body));
			else LoadUrl(action.Split('?')[0] + "?" + body);
		}

		/// <summary>Runs the script on the loaded page; the callback gets its result JSON-encoded, as on a device.</summary>
		public void EvaluateJavascript(string script, IValueCallback resultCallback)
		{
			Loaded.Add("javascript:" + script);
			// The script runs at once on the calling thread, and only the callback is posted to
			// the UI queue.
			var result = _document == null ? null : AngleSharp.Js.JsApiExtensions.ExecuteScript(_document, script);
			StandInDevice.Post(() => resultCallback?.OnReceiveValue(new Java.Lang.String(System.Text.Json.JsonSerializer.Serialize(result))));
		}

		sealed class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
		{
			public WebResourceRequest(Android.Net.Uri url, string method) { Url = url; Method = method; }
			public Android.Net.Uri Url { get; }
			public string Method { get; }
			public bool IsForMainFrame => true;
			public IDictionary<string, string> RequestHeaders { get; } = new Dictionary<string, string>();
		}

		/// <summary>
		/// Does not cancel a fetch already under way; its result is still shown if Url has not
		/// changed.
		/// </summary>
		public void StopLoading() { }
		/// <summary>
		/// Reloads the last data without fetching again, even when the page came from the network.
		/// </summary>
		public void Reload() { if (Url != null) Navigate(Url, LoadedData); }
		public bool CanGoBack() => Loaded.Count(u => !u.StartsWith("javascript:")) > 1;
		/// <summary>
		/// Does nothing, though CanGoBack can be true; ClearHistory likewise leaves Loaded as it
		/// is.
		/// </summary>
		public void GoBack() { }
		public void ClearCache(bool includeDiskFiles) { }
		public void ClearHistory() { }
		public void Destroy() { }
		public void OnPause() { }
		public void OnResume() { }
		public static void SetWebContentsDebuggingEnabled(bool enabled) { }
	}

	public class MimeTypeMap : Java.Lang.Object
	{
		static readonly Dictionary<string, string> _map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			["pdf"] = "application/pdf", ["png"] = "image/png", ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["gif"] = "image/gif",
			["txt"] = "text/plain", ["html"] = "text/html", ["htm"] = "text/html", ["xml"] = "text/xml", ["csv"] = "text/csv",
			["zip"] = "application/zip", ["xls"] = "application/vnd.ms-excel", ["xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
			["doc"] = "application/msword", ["docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
			["json"] = "application/json", ["stp"] = "application/step", ["step"] = "application/step", ["dxf"] = "image/vnd.dxf",
		};
		public static MimeTypeMap Singleton { get; } = new MimeTypeMap();
		public string GetMimeTypeFromExtension(string extension) => extension != null && _map.TryGetValue(extension, out var m) ? m : null;
		public string GetExtensionFromMimeType(string mimeType) => _map.FirstOrDefault(kv => kv.Value == mimeType).Key;
		public bool HasExtension(string extension) => extension != null && _map.ContainsKey(extension);
		/// <summary>
		/// Any query or fragment stays in the result, so a.pdf?x=1 gives pdf?x=1, where Android's
		/// getFileExtensionFromUrl drops them.
		/// </summary>
		public static string GetFileExtensionFromUrl(string url) => System.IO.Path.GetExtension(url ?? "").TrimStart('.');
	}
}

namespace Android.Widget
{
	public class AbsoluteLayout : ViewGroup
	{
		public AbsoluteLayout(Context context) : base(context) { }
		public AbsoluteLayout(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
		protected AbsoluteLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}
}

namespace Android.Database
{
	public abstract class DataSetObserver : Java.Lang.Object
	{
		protected DataSetObserver() { }
		protected DataSetObserver(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public virtual void OnChanged() { }
		public virtual void OnInvalidated() { }
	}

	public interface ICursor : IJavaObject
	{
		int Count { get; }
		int Position { get; }
		bool IsAfterLast { get; }
		bool MoveToFirst();
		bool MoveToNext();
		bool MoveToPosition(int position);
		int GetColumnIndex(string columnName);
		string GetString(int columnIndex);
		int GetInt(int columnIndex);
		long GetLong(int columnIndex);
		void Close();
	}

	/// <summary>A cursor over rows held in memory.</summary>
	public sealed class ListCursor : Java.Lang.Object, ICursor
	{
		readonly string[] _columns;
		readonly List<object[]> _rows;
		public ListCursor(string[] columns, List<object[]> rows) { _columns = columns; _rows = rows; }
		public int Count => _rows.Count;
		public int Position { get; private set; } = -1;
		public bool IsAfterLast => Position >= _rows.Count;
		public bool MoveToFirst() { Position = 0; return _rows.Count > 0; }
		public bool MoveToNext() { if (Position < _rows.Count) Position++; return Position < _rows.Count; }
		/// <summary>
		/// The position is kept as given, out of range too; Android's cursor moves to -1 or to
		/// Count instead.
		/// </summary>
		public bool MoveToPosition(int position) { Position = position; return position >= 0 && position < _rows.Count; }
		public int GetColumnIndex(string columnName) => Array.IndexOf(_columns, columnName);
		public string GetString(int columnIndex) => _rows[Position][columnIndex]?.ToString();
		public int GetInt(int columnIndex) => Convert.ToInt32(_rows[Position][columnIndex]);
		public long GetLong(int columnIndex) => Convert.ToInt64(_rows[Position][columnIndex]);
		public void Close() { }
	}
}

namespace Android.Content
{
	public class Loader : Java.Lang.Object
	{
		public Loader(Context context) { Context = context; }
		public Context Context { get; }
		public int Id { get; internal set; }
		internal virtual Java.Lang.Object LoadInBackground() => null;
	}

	/// <summary>Queries the content resolver (this machine has no contacts or media providers: no rows).</summary>
	public class CursorLoader : Loader
	{
		readonly Android.Net.Uri _uri;
		readonly string[] _projection;
		readonly string _selection, _sortOrder;
		readonly string[] _selectionArgs;
		public CursorLoader(Context context, Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) : base(context)
		{ _uri = uri; _projection = projection; _selection = selection; _selectionArgs = selectionArgs; _sortOrder = sortOrder; }
		internal override Java.Lang.Object LoadInBackground() => (Java.Lang.Object)Context.ContentResolver.Query(_uri, _projection, _selection, _selectionArgs, _sortOrder);
	}
}

namespace Android.App
{
	public class LoaderManager : Java.Lang.Object
	{
		public interface ILoaderCallbacks : IJavaObject
		{
			Loader OnCreateLoader(int id, Bundle args);
			void OnLoadFinished(Loader loader, Java.Lang.Object data);
			void OnLoaderReset(Loader loader);
		}
		readonly Dictionary<int, Loader> _loaders = new Dictionary<int, Loader>();

		/// <summary>Creates the loader and delivers its result on the UI queue.</summary>
		public Loader InitLoader(int id, Bundle args, ILoaderCallbacks callback)
		{
			if (!_loaders.TryGetValue(id, out var loader))
			{
				loader = callback.OnCreateLoader(id, args);
				loader.Id = id;
				_loaders[id] = loader;
			}
			// LoadInBackground runs on the UI queue, not on a worker, and again on each
			// InitLoader, where Android hands a loader that has already loaded its last result.
			StandInDevice.Post(() => callback.OnLoadFinished(loader, loader.LoadInBackground()));
			return loader;
		}
		/// <summary>
		/// Only forgets the loader; Android's destroyLoader can also call OnLoaderReset.
		/// </summary>
		public void DestroyLoader(int id) => _loaders.Remove(id);
	}

}

namespace Android.Provider
{
	public static class MediaStore
	{
		public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
		public const string ExtraOutput = "output";
		public static class Images { public static class Media { public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media"); public const string InterfaceConstsData = "_data"; } }
	}

	public static class ContactsContract
	{
		public static class CommonDataKinds
		{
			public static class Email
			{
				public static Android.Net.Uri ContentUri => Android.Net.Uri.Parse("content://com.android.contacts/data/emails");
				public static class InterfaceConsts
				{
					public const string Data1 = "data1";
					public const string Data4 = "data4";
				}
			}
		}
	}
}

namespace Android.Media
{
	public enum Orientation { Undefined = 0, Normal = 1, FlipHorizontal = 2, Rotate180 = 3, FlipVertical = 4, Transpose = 5, Rotate90 = 6, Transverse = 7, Rotate270 = 8 }

	/// <summary>Reads the EXIF orientation tag of a JPEG file.</summary>
	public class ExifInterface : Java.Lang.Object
	{
		public const string TagOrientation = "Orientation";
		readonly string _path;
		public ExifInterface(string filename) { _path = filename; }

		public int GetAttributeInt(string tag, int defaultValue)
		{
			// Only the orientation tag is read; any other tag gives the default.
			if (tag != TagOrientation || !File.Exists(_path)) return defaultValue;
			var b = File.ReadAllBytes(_path);
			for (int i = 2; i + 4 < b.Length && b[i] == 0xff; )
			{
				int marker = b[i + 1], len = b[i + 2] << 8 | b[i + 3];
				// Only the first Exif segment's first directory is searched.
				if (marker == 0xe1 && len > 14 && b[i + 4] == 'E' && b[i + 5] == 'x')
				{
					int t = i + 10;
					bool le = b[t] == 'I';
					int U16(int o) => le ? b[o] | b[o + 1] << 8 : b[o] << 8 | b[o + 1];
					int U32(int o) => le ? U16(o) | U16(o + 2) << 16 : U16(o) << 16 | U16(o + 2);
					int ifd = t + U32(t + 4);
					int n = U16(ifd);
					for (int e = 0; e < n; e++)
					{
						int entry = ifd + 2 + e * 12;
						if (U16(entry) == 0x0112) return U16(entry + 8);
					}
					return defaultValue;
				}
				i += 2 + len;
			}
			return defaultValue;
		}
	}
}

namespace Android.Support.V4.Content
{
	/// <summary>
	/// Android's FileProvider maps the file to a name from its configured paths and rejects files
	/// outside them; here the absolute path goes into the URI as it is.
	/// </summary>
	public class FileProvider : Java.Lang.Object
	{
		/// <summary>A content URI naming the file (the file path is kept in it).</summary>
		public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) => Android.Net.Uri.Parse("content://" + authority + "/" + System.Uri.EscapeUriString(file.AbsolutePath.TrimStart('/')));
	}
}

namespace Android.Nfc
{
	public sealed class NfcAdapter : Java.Lang.Object
	{
		/// <summary>This machine has no NFC.</summary>
		public static NfcAdapter GetDefaultAdapter(Context context) => null;
	}
}

namespace Android.Renderscripts
{
	public class RenderScript : Java.Lang.Object { }
}

namespace Android.App.Admin
{
	public class DevicePolicyManager : Java.Lang.Object { }
}
