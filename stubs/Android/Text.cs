// Stand-in of Xamarin.Android (Mono.Android) for running the app on this machine: Android.Text
// (spannable text, watchers, input filters, input types), Android.Text.Style, Android.Text.Method,
// Android.Text.Util and Android.Text.Format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Android.Text
{
	[Flags]
	public enum InputTypes
	{
		Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4,
		NumberFlagSigned = 4096, NumberFlagDecimal = 8192, NumberVariationPassword = 16,
		TextFlagCapCharacters = 4096, TextFlagCapWords = 8192, TextFlagCapSentences = 16384, TextFlagAutoCorrect = 32768,
		TextFlagAutoComplete = 65536, TextFlagMultiLine = 131072, TextFlagImeMultiLine = 262144, TextFlagNoSuggestions = 524288,
		TextVariationUri = 16, TextVariationEmailAddress = 32, TextVariationPersonName = 96, TextVariationPassword = 128,
		TextVariationVisiblePassword = 144, TextVariationWebEditText = 160, TextVariationFilter = 176,
		DatetimeVariationNormal = 0, DatetimeVariationDate = 16, DatetimeVariationTime = 32,
		MaskClass = 15, MaskVariation = 4080, MaskFlags = 16773120,
	}

	[Flags]
	public enum SpanTypes { InclusiveExclusive = 17, InclusiveInclusive = 18, ExclusiveExclusive = 33, ExclusiveInclusive = 34, Paragraph = 51, Composing = 256 }


	public interface ISpanned : ICharSequence
	{
		Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type);
		int GetSpanStart(Java.Lang.Object tag);
		int GetSpanEnd(Java.Lang.Object tag);
		SpanTypes GetSpanFlags(Java.Lang.Object tag);
	}

	public interface ISpannable : ISpanned
	{
		void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
		void RemoveSpan(Java.Lang.Object what);
	}

	public interface IEditable : ISpannable
	{
		IEditable Append(ICharSequence text);
		IEditable Replace(int st, int en, ICharSequence source);
		IEditable Insert(int where, ICharSequence text);
		IEditable Delete(int st, int en);
		void Clear();
	}

	/// <summary>Text with spans: (span object, start, end, flags).</summary>
	public class SpannableStringInternal : Java.Lang.Object, ISpannable
	{
		protected string Chars;
		internal readonly List<(Java.Lang.Object what, int start, int end, SpanTypes flags)> Spans = new List<(Java.Lang.Object, int, int, SpanTypes)>();
		protected SpannableStringInternal(string text) { Chars = text ?? ""; }
		protected SpannableStringInternal(ICharSequence source)
		{
			Chars = source?.ToString() ?? "";
			if (source is SpannableStringInternal s) Spans.AddRange(s.Spans);
		}
		public char CharAt(int index) => Chars[index];
		public int Length() => Chars.Length;
		/// <summary>
		/// The new string carries no spans, unlike Android, whose subSequence copies the spans that
		/// lie in the range.
		/// </summary>
		public ICharSequence SubSequenceFormatted(int start, int end) => new SpannableString(Chars.Substring(start, end - start));
		public IEnumerator<char> GetEnumerator() => Chars.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => Chars.GetEnumerator();
		public override string ToString() => Chars;
		public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
		{
			if (start < 0 || end > Chars.Length || start > end) throw new IndexOutOfRangeException($"setSpan ({start} ... {end}) ends beyond length {Chars.Length}");
			RemoveSpan(what);
			Spans.Add((what, start, end, flags));
		}
		public void SetSpan(Java.Lang.Object what, int start, int end, int flags) => SetSpan(what, start, end, (SpanTypes)flags);
		public void RemoveSpan(Java.Lang.Object what) => Spans.RemoveAll(s => s.what == what);
		public Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type) => Spans.Where(s => s.start < end && s.end > start && (type == null || type.IsInstance(s.what))).Select(s => s.what).ToArray();
		public T[] GetSpans<T>(int start, int end) where T : Java.Lang.Object => Spans.Where(s => s.start <= end && s.end >= start).Select(s => s.what).OfType<T>().ToArray();
		public int GetSpanStart(Java.Lang.Object tag) => Spans.Where(s => s.what == tag).Select(s => s.start).DefaultIfEmpty(-1).First();
		public int GetSpanEnd(Java.Lang.Object tag) => Spans.Where(s => s.what == tag).Select(s => s.end).DefaultIfEmpty(-1).First();
		public SpanTypes GetSpanFlags(Java.Lang.Object tag) => Spans.Where(s => s.what == tag).Select(s => s.flags).FirstOrDefault();
		public override bool Equals(object obj) => obj is SpannableStringInternal s && s.Chars == Chars;
		public override int GetHashCode() => Chars.GetHashCode();
	}

	public class SpannableString : SpannableStringInternal
	{
		public SpannableString(string source) : base(source) { }
		public SpannableString(ICharSequence source) : base(source) { }
		public static SpannableString ValueOf(ICharSequence source) => source as SpannableString ?? new SpannableString(source);
	}

	public class SpannedString : SpannableStringInternal
	{
		public SpannedString(string source) : base(source) { }
		/// <summary>
		/// Unlike Android's immutable SpannedString, this class inherits a public SetSpan and
		/// RemoveSpan, so its spans can still be changed.
		/// </summary>
		public SpannedString(ICharSequence source) : base(source) { }
	}

	public class SpannableStringBuilder : SpannableStringInternal, IEditable
	{
		public SpannableStringBuilder() : base("") { }
		public SpannableStringBuilder(string text) : base(text) { }
		public SpannableStringBuilder(ICharSequence text) : base(text) { }
		public IEditable Append(ICharSequence text) => Replace(Chars.Length, Chars.Length, text);
		public SpannableStringBuilder Append(string text) { Replace(Chars.Length, Chars.Length, new Java.Lang.String(text)); return this; }
		public IEditable Insert(int where, ICharSequence text) => Replace(where, where, text);
		public IEditable Delete(int st, int en) => Replace(st, en, new Java.Lang.String(""));
		public void Clear() => Replace(0, Chars.Length, new Java.Lang.String(""));
		/// <summary>Replaces a range; spans after it move with the text.</summary>
		public IEditable Replace(int st, int en, ICharSequence source)
		{
			var s = source?.ToString() ?? "";
			var delta = s.Length - (en - st);
			Chars = Chars.Substring(0, st) + s + Chars.Substring(en);
			// Only offsets at or after en move by delta, whatever the span flags: replacing 2..4
			// with five characters gives delta 3, so a span at 6..9 becomes 9..12. Unlike
			// Android's SpannableStringBuilder, no input filters run here and no TextWatcher spans
			// are called.
			for (int i = 0; i < Spans.Count; i++)
			{
				var sp = Spans[i];
				if (sp.start >= en) sp.start += delta;
				if (sp.end >= en) sp.end += delta;
				Spans[i] = sp;
			}
			return this;
		}
	}

	public class SpannableFactory : Java.Lang.Object
	{
		public static SpannableFactory Instance { get; } = new SpannableFactory();
		public virtual ISpannable NewSpannable(ICharSequence source) => new SpannableString(source);
		public virtual ISpannable NewSpannable(string source) => new SpannableString(source);
	}

	public static class Selection
	{
		/// <summary>
		/// All three do nothing in this stub, whereas Android records the selection as spans on the
		/// text.
		/// </summary>
		public static void SelectAll(ISpannable text) { }
		public static void RemoveSelection(ISpannable text) { }
		public static void SetSelection(ISpannable text, int index) { }
	}

	public interface ITextWatcher : IJavaObject
	{
		void AfterTextChanged(IEditable s);
		void BeforeTextChanged(ICharSequence s, int start, int count, int after);
		void OnTextChanged(ICharSequence s, int start, int before, int count);
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(ICharSequence text, int start, int before, int after) { Text = text?.ToString() ?? ""; Start = start; BeforeCount = before; AfterCount = after; }
		public IEnumerable<char> Text { get; }
		public int Start { get; }
		public int BeforeCount { get; }
		public int AfterCount { get; }
	}

	public class AfterTextChangedEventArgs : EventArgs
	{
		public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
		public IEditable Editable { get; }
	}

	public interface IInputFilter : IJavaObject
	{
		ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
	}

	/// <summary>Cuts text to at most Max characters.</summary>
	public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
	{
		public InputFilterLengthFilter(int max) { Max = max; }
		public int Max { get; }
		public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
		{
			var keep = Max - (dest.Length() - (dend - dstart));
			if (keep <= 0) return new Java.Lang.String("");
			if (keep >= end - start) return null;
			return source.SubSequenceFormatted(start, start + keep);
		}
	}

	public class TextPaint : Paint
	{
		public TextPaint() { }
		public TextPaint(PaintFlags flags) : base(flags) { }
		public Color LinkColor;
		public int BgColor;
	}

	public static class TextUtils
	{
		public enum TruncateAt { Start = 0, Middle = 1, End = 2, Marquee = 3 }
		public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);
		public static bool IsEmpty(ICharSequence str) => str == null || str.Length() == 0;
		public static string Join(string delimiter, IEnumerable tokens) => string.Join(delimiter, tokens.Cast<object>());
		public static string HtmlEncode(string s) => System.Net.WebUtility.HtmlEncode(s);
	}

}

namespace Android.Text.Style
{
	public abstract class CharacterStyle : Java.Lang.Object
	{
		public virtual void UpdateDrawState(TextPaint tp) { }
	}

	public class StyleSpan : CharacterStyle
	{
		public StyleSpan(TypefaceStyle style) { Style = style; }
		public TypefaceStyle Style { get; }
	}

	public class UnderlineSpan : CharacterStyle { public override void UpdateDrawState(TextPaint tp) => tp.UnderlineText = true; }

	public class ForegroundColorSpan : CharacterStyle
	{
		public ForegroundColorSpan(Color color) { ForegroundColor = color; }
		public ForegroundColorSpan(int color) { ForegroundColor = new Color(color); }
		public Color ForegroundColor { get; }
		public override void UpdateDrawState(TextPaint tp) => tp.Color = ForegroundColor;
	}

	/// <summary>A tappable piece of text; the host taps it with OnClick(view).</summary>
	public abstract class ClickableSpan : CharacterStyle
	{
		protected ClickableSpan() { }
		protected ClickableSpan(IntPtr javaReference, JniHandleOwnership transfer) { }
		public abstract void OnClick(View widget);
		public override void UpdateDrawState(TextPaint ds) { ds.Color = ds.LinkColor; ds.UnderlineText = true; }
	}

	public class URLSpan : ClickableSpan
	{
		public URLSpan(string url) { URL = url; }
		public string URL { get; }
		public override void OnClick(View widget) => widget.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(URL)));
	}
}

namespace Android.Text.Method
{
	public interface IMovementMethod : IJavaObject { }
	public interface IKeyListener : IJavaObject { InputTypes InputType { get; } }

	public class BaseMovementMethod : Java.Lang.Object, IMovementMethod { }
	public class ScrollingMovementMethod : BaseMovementMethod
	{
		public static IMovementMethod Instance { get; } = new ScrollingMovementMethod();
	}
	public class LinkMovementMethod : ScrollingMovementMethod
	{
		/// <summary>
		/// Neither movement method handles touches here, so unlike Android's LinkMovementMethod,
		/// nothing turns a tap into a ClickableSpan.OnClick.
		/// </summary>
		public static new IMovementMethod Instance { get; } = new LinkMovementMethod();
	}

	/// <summary>Accepts only the given characters when keys are typed.</summary>
	public class DigitsKeyListener : Java.Lang.Object, IKeyListener, IInputFilter
	{
		readonly string _accepted;
		DigitsKeyListener(string accepted) { _accepted = accepted; }
		public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener(accepted);
		public static DigitsKeyListener GetInstance(bool sign, bool @decimal) => new DigitsKeyListener("0123456789" + (sign ? "-+" : "") + (@decimal ? "." : ""));
		/// <summary>
		/// Always the plain number class, whereas Android adds the signed and decimal flags for a
		/// listener made with them.
		/// </summary>
		public InputTypes InputType => InputTypes.ClassNumber;
		public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
		{
			// A character is kept or dropped only by whether it is in the accepted set. With sign
			// allowed, "1-2" passes whole, whereas Android's signed listener accepts a sign only
			// at the start and at most one decimal point.
			var s = source.ToString().Substring(start, end - start);
			var kept = new string(s.Where(c => _accepted.IndexOf(c) >= 0).ToArray());
			return kept == s ? null : new Java.Lang.String(kept);
		}
	}

}

namespace Android.Text.Util
{
	/// <summary>Finds e-mail addresses in a text (the comma-separated recipients of a mail field).</summary>
	public class Rfc822Tokenizer : Java.Lang.Object, MultiAutoCompleteTextView.ITokenizer
	{
		public int FindTokenStart(ICharSequence text, int cursor)
		{
			var s = text.ToString();
			var i = cursor;
			while (i > 0 && s[i - 1] != ',' && s[i - 1] != ';') i--;
			while (i < cursor && s[i] == ' ') i++;
			return i;
		}
		public int FindTokenEnd(ICharSequence text, int cursor)
		{
			var s = text.ToString();
			var i = cursor;
			while (i < s.Length && s[i] != ',' && s[i] != ';') i++;
			return i;
		}
		public ICharSequence TerminateTokenFormatted(ICharSequence text) => new Java.Lang.String(text + ", ");
	}

	[Flags]
	public enum MatchOptions { WebUrls = 1, EmailAddresses = 2, PhoneNumbers = 4, MapAddresses = 8, All = 15 }

	public static class Linkify
	{
		/// <summary>Marks web addresses and e-mail addresses in the view's text with URL spans.</summary>
		public static bool AddLinks(TextView text, MatchOptions mask)
		{
			var s = new SpannableString(text.TextFormatted);
			var found = false;
			// Only web and e-mail matches are linked, and the PhoneNumbers and MapAddresses bits
			// do nothing here. Unlike Android, old URL spans are not removed first and no movement
			// method is set on the view.
			if ((mask & MatchOptions.WebUrls) != 0)
				foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(s.ToString(), @"(https?://|www\.)[^\s]+"))
				{ s.SetSpan(new Android.Text.Style.URLSpan(m.Value.StartsWith("www.") ? "http://" + m.Value : m.Value), m.Index, m.Index + m.Length, SpanTypes.ExclusiveExclusive); found = true; }
			if ((mask & MatchOptions.EmailAddresses) != 0)
				foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(s.ToString(), @"[\w.+-]+@[\w-]+(\.[\w-]+)+"))
				{ s.SetSpan(new Android.Text.Style.URLSpan("mailto:" + m.Value), m.Index, m.Index + m.Length, SpanTypes.ExclusiveExclusive); found = true; }
			if (found) text.TextFormatted = s;
			return found;
		}
	}
}

namespace Android.Text.Format
{
	/// <summary>
	/// Is24HourFormat ignores its context and reads the host's current culture, whereas Android
	/// reads the device's own time setting.
	/// </summary>
	public class DateFormat : Java.Lang.Object
	{
		/// <summary>True when the current culture writes times with a 24-hour clock.</summary>
		public static bool Is24HourFormat(Context context) => !System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains("t");
	}
}
