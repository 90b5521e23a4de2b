// Stand-in of Xamarin.Android (Mono.Android and the Android Support library) for running the app on
// this machine: Android.Widget and Android.Support.V7.Widget. Widgets keep their state (text,
// checked, progress, selection, adapter) and raise their events when it changes; list views build
// one child view per adapter item (no recycling) so a host can see and tap rows.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
	/// <summary>
	/// Adapter views register an observer on their adapter, and on any change they remove all
	/// children and ask the adapter for one view per item. Row taps go back through
	/// PerformItemClick. Selection changes reach listeners only through a task posted to
	/// StandInDevice 16 ms later, with at most one such task pending at a time. Setting a
	/// TextView's text runs the input filters (EditText only) and then the before, on and after
	/// change callbacks, with watchers called ahead of events. RecyclerView creates and binds a
	/// holder per item once both an adapter and a layout manager are set. LinearLayout, the list
	/// views and RecyclerView measure and place children themselves, while RelativeLayout,
	/// GridLayout and the table settings mostly just store their values.
	/// </summary>
	public enum Orientation { Horizontal = 0, Vertical = 1 }
	public enum ToastLength { Short = 0, Long = 1 }
	public enum ChoiceMode { None = 0, Single = 1, Multiple = 2, MultipleModal = 3 }
	public enum ScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }
	public enum SpinnerMode { Dialog = 0, Dropdown = 1 }
	public enum LayoutRules
	{
		LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignBaseline = 4, AlignLeft = 5, AlignTop = 6, AlignRight = 7, AlignBottom = 8,
		AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14,
		CenterVertical = 15, StartOf = 16, EndOf = 17, AlignStart = 18, AlignEnd = 19, AlignParentStart = 20, AlignParentEnd = 21, True = -1,
	}

	public interface ICheckable : IJavaObject
	{
		bool Checked { get; set; }
		void Toggle();
	}

	public interface IAdapter : IJavaObject
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
		int GetItemViewType(int position);
		int ViewTypeCount { get; }
		bool HasStableIds { get; }
		bool IsEmpty { get; }
		void RegisterDataSetObserver(DataSetObserver observer);
		void UnregisterDataSetObserver(DataSetObserver observer);
	}

	public interface IListAdapter : IAdapter
	{
		bool AreAllItemsEnabled();
		bool IsEnabled(int position);
	}

	public interface ISpinnerAdapter : IAdapter
	{
		View GetDropDownView(int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		readonly List<DataSetObserver> _observers = new List<DataSetObserver>();
		protected BaseAdapter() { }
		protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
		public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
		public virtual int GetItemViewType(int position) => 0;
		public virtual int ViewTypeCount => 1;
		public virtual bool HasStableIds => false;
		public virtual bool IsEmpty => Count == 0;
		public virtual bool AreAllItemsEnabled() => true;
		public virtual bool IsEnabled(int position) => true;
		public virtual void RegisterDataSetObserver(DataSetObserver observer) => _observers.Add(observer);
		public virtual void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);
		public virtual void NotifyDataSetChanged() { foreach (var o in _observers.ToList()) o.OnChanged(); }
		public virtual void NotifyDataSetInvalidated() { foreach (var o in _observers.ToList()) o.OnInvalidated(); }
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		protected BaseAdapter() { }
		protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public abstract T this[int position] { get; }
		public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object ?? (this[position] == null ? null : new JavaHolder(this[position]));
	}

	/// <summary>A plain .NET value carried where a Java object is asked for.</summary>
	public sealed class JavaHolder : Java.Lang.Object
	{
		public JavaHolder(object instance) { Instance = instance; }
		public object Instance { get; }
		public override string ToString() => Instance?.ToString();
	}

	public class ArrayAdapter : BaseAdapter
	{
		readonly Context _context;
		readonly int _resource;
		int _dropDownResource;
		readonly int _textViewResourceId;
		protected readonly List<object> Objects;

		public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, 0, new List<object>()) { }
		public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<object> objects)
		{
			_context = context; _resource = _dropDownResource = resource; _textViewResourceId = textViewResourceId; Objects = objects.ToList();
		}
		public ArrayAdapter(Context context, int resource, System.Collections.IList objects) : this(context, resource, 0, objects.Cast<object>().ToList()) { }

		public Context Context => _context;
		public override int Count => Objects.Count;
		public override Java.Lang.Object GetItem(int position) => Objects[position] as Java.Lang.Object ?? new JavaHolder(Objects[position]);
		public override long GetItemId(int position) => position;
		public void SetDropDownViewResource(int resource) => _dropDownResource = resource;
		public void Add(Java.Lang.Object item) { Objects.Add(item); NotifyDataSetChanged(); }
		public void Clear() { Objects.Clear(); NotifyDataSetChanged(); }

		public override View GetView(int position, View convertView, ViewGroup parent) => ViewFor(position, convertView, parent, _resource);
		public override View GetDropDownView(int position, View convertView, ViewGroup parent) => ViewFor(position, convertView, parent, _dropDownResource);

		View ViewFor(int position, View convertView, ViewGroup parent, int resource)
		{
			var view = convertView ?? LayoutInflater.From(_context).Inflate(resource, parent, false);
			// When no text view id is given and the row is not a TextView, the row is returned
			// with no text set; Android's ArrayAdapter throws an IllegalStateException in that
			// case.
			var text = _textViewResourceId == 0 ? view as TextView : view.FindViewById<TextView>(_textViewResourceId);
			if (text != null) text.Text = Objects[position]?.ToString();
			return view;
		}
	}

	public class ArrayAdapter<T> : ArrayAdapter
	{
		public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId) { }
		public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, 0, objects.Cast<object>().ToList()) { }
		public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, 0, objects.Cast<object>().ToList()) { }
		public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, objects.Cast<object>().ToList()) { }
		public T GetItem(int position, bool typed = true) => (T)Objects[position];
		public void Add(T item) { Objects.Add(item); NotifyDataSetChanged(); }
		public void AddAll(ICollection<T> items) { Objects.AddRange(items.Cast<object>()); NotifyDataSetChanged(); }
		public void Remove(T item) { Objects.Remove(item); NotifyDataSetChanged(); }
		public int GetPosition(T item) => Objects.IndexOf(item);
	}

	public interface IExpandableListAdapter : IJavaObject
	{
		int GroupCount { get; }
		int GetChildrenCount(int groupPosition);
		Java.Lang.Object GetGroup(int groupPosition);
		Java.Lang.Object GetChild(int groupPosition, int childPosition);
		long GetGroupId(int groupPosition);
		long GetChildId(int groupPosition, int childPosition);
		bool HasStableIds { get; }
		View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
		bool IsChildSelectable(int groupPosition, int childPosition);
		void RegisterDataSetObserver(DataSetObserver observer);
		void UnregisterDataSetObserver(DataSetObserver observer);
	}

	public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
	{
		readonly List<DataSetObserver> _observers = new List<DataSetObserver>();
		protected BaseExpandableListAdapter() { }
		protected BaseExpandableListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public abstract int GroupCount { get; }
		public abstract int GetChildrenCount(int groupPosition);
		public abstract Java.Lang.Object GetGroup(int groupPosition);
		public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
		public abstract long GetGroupId(int groupPosition);
		public abstract long GetChildId(int groupPosition, int childPosition);
		public abstract bool HasStableIds { get; }
		public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
		public abstract bool IsChildSelectable(int groupPosition, int childPosition);
		public virtual int ChildTypeCount => 1;
		public virtual int GroupTypeCount => 1;
		public virtual int GetChildType(int groupPosition, int childPosition) => 0;
		public virtual int GetGroupType(int groupPosition) => 0;
		public virtual bool IsEmpty => GroupCount == 0;
		public virtual void RegisterDataSetObserver(DataSetObserver observer) => _observers.Add(observer);
		public virtual void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);
		public virtual void NotifyDataSetChanged() { foreach (var o in _observers.ToList()) o.OnChanged(); }
		public virtual void NotifyDataSetInvalidated() { foreach (var o in _observers.ToList()) o.OnInvalidated(); }
		public virtual void OnGroupExpanded(int groupPosition) { }
		public virtual void OnGroupCollapsed(int groupPosition) { }
	}

	public class TextView : View
	{
		public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

		public interface IOnEditorActionListener : IJavaObject { bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e); }

		public class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
			public bool Handled { get; set; }
			public ImeAction ActionId { get; }
			public KeyEvent Event { get; }
		}

		ICharSequence _text = new SpannableStringBuilder("");
		readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();
		IOnEditorActionListener _editorListener;
		IInputFilter[] _filters = new IInputFilter[0];

		public TextView(Context context) : base(context) { }
		public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
		protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
		public event EventHandler<TextChangedEventArgs> TextChanged;
		public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
		public event EventHandler<EditorActionEventArgs> EditorAction;

		/// <summary>The text; setting it runs the input filters and the text-changed events.</summary>
		public string Text { get => _text.ToString(); set => SetText(value ?? "", BufferType.Normal); }
		public ICharSequence TextFormatted { get => _text; set => SetText(value, BufferType.Normal); }
		public IEditable EditableText => _text as IEditable;
		public int Length() => _text.Length();
		/// <summary>No text layout here: the text is taken as one line of equal-width characters across the view.</summary>
		public int GetOffsetForPosition(float x, float y) => Width <= 0 ? -1 : Math.Max(0, Math.Min(_text.Length(), (int)(x / Width * _text.Length())));
		public void SetText(string text, BufferType type) => SetText(new SpannableStringBuilder(text ?? ""), type);
		public void SetText(ICharSequence text, BufferType type) => ReplaceText(text ?? new SpannableStringBuilder(""), true);
		public void SetText(int resid) => Text = Context.GetString(resid);
		public void SetText(char[] text, int start, int len) => Text = new string(text, start, len);
		public void Append(string text) => Text = Text + text;
		public void Append(ICharSequence text) => Text = Text + text;

		internal virtual bool FiltersOnSet => false;

		void ReplaceText(ICharSequence text, bool filter)
		{
			var before = _text.ToString();
			// Filters run only where FiltersOnSet is true, which here means EditText; Android's
			// TextView runs its input filters on every setText call, whatever the view type.
			if (filter && FiltersOnSet)
				foreach (var f in _filters)
				{
					var r = f.FilterFormatted(text, 0, text.Length(), new SpannedString(""), 0, 0);
					if (r != null) text = r;
				}
			var after = text.ToString();
			var old = _text;
			var args = new TextChangedEventArgs(old, 0, before.Length, after.Length);
			foreach (var w in _watchers.ToList()) w.BeforeTextChanged(old, 0, before.Length, after.Length);
			BeforeTextChanged?.Invoke(this, args);
			_text = text is SpannableStringBuilder ? text : new SpannableStringBuilder(text);
			_selection = after.Length;
			OnTextChanged(_text, 0, before.Length, after.Length);
			foreach (var w in _watchers.ToList()) w.OnTextChanged(_text, 0, before.Length, after.Length);
			TextChanged?.Invoke(this, new TextChangedEventArgs(_text, 0, before.Length, after.Length));
			foreach (var w in _watchers.ToList()) w.AfterTextChanged((IEditable)_text);
			AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs((IEditable)_text));
			if (before.Length != after.Length) RequestLayout();
		}

		protected virtual void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter) { }
		public void AddTextChangedListener(ITextWatcher watcher) => _watchers.Add(watcher);
		public void RemoveTextChangedListener(ITextWatcher watcher) => _watchers.Remove(watcher);

		public string Hint { get => HintFormatted?.ToString(); set => HintFormatted = value == null ? null : new Java.Lang.String(value); }
		public ICharSequence HintFormatted { get; set; }
		public void SetHint(int resid) => Hint = Context.GetString(resid);
		public string Error { get; set; }
		public void SetError(string error, Drawable icon) => Error = error;
		public Color CurrentTextColor { get; private set; } = Color.Black;
		public ColorStateList TextColors => ColorStateList.ValueOf(CurrentTextColor);
		public void SetTextColor(Color color) => CurrentTextColor = color;
		/// <summary>
		/// Only the list's default colour is kept, so pressed, disabled and other state colours are
		/// lost; Android's TextView switches between them as the view's state changes.
		/// </summary>
		public void SetTextColor(ColorStateList colors) => CurrentTextColor = new Color(colors.DefaultColor);
		/// <summary>
		/// Hint and link colours, ems, maximum width, horizontal scrolling, all caps, line spacing,
		/// shadow and text appearance calls are ignored here, while Android applies each of them to
		/// the view.
		/// </summary>
		public void SetHintTextColor(Color color) { }
		public void SetHintTextColor(ColorStateList colors) { }
		public void SetLinkTextColor(Color color) { }
		public float TextSize { get; set; } = 14f;
		public void SetTextSize(ComplexUnitType unit, float size) => TextSize = unit == ComplexUnitType.Px ? size : TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);
		public Typeface Typeface { get; set; } = Typeface.Default;
		public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);
		public void SetTypeface(Typeface tf) => Typeface = tf;
		public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
		public virtual InputTypes InputType { get; set; }
		public void SetRawInputType(InputTypes type) => InputType = type;
		public ImeAction ImeOptions { get; set; }
		public int MaxLines { get; private set; } = int.MaxValue;
		public int MinLines { get; private set; }
		public void SetMaxLines(int maxLines) => MaxLines = maxLines;
		public void SetMinLines(int minLines) => MinLines = minLines;
		public void SetLines(int lines) { MaxLines = MinLines = lines; }
		public void SetSingleLine() => SetSingleLine(true);
		/// <summary>
		/// SetSingleLine(false) leaves MaxLines unchanged here; Android resets the view to
		/// unlimited lines.
		/// </summary>
		public void SetSingleLine(bool singleLine) { if (singleLine) MaxLines = 1; }
		public void SetMaxEms(int maxEms) { }
		public void SetEms(int ems) { }
		public void SetMaxWidth(int maxpixels) { }
		public void SetMinWidth(int minpixels) => SetMinimumWidth(minpixels);
		public void SetMinHeight(int minHeight) => SetMinimumHeight(minHeight);
		public void SetHorizontallyScrolling(bool whether) { }
		public void SetAllCaps(bool allCaps) { }
		public void SetLineSpacing(float add, float mult) { }
		public void SetShadowLayer(float radius, float dx, float dy, Color color) { }
		public void SetTextAppearance(Context context, int resId) { }
		public void SetTextAppearance(int resId) { }
		public TextUtils.TruncateAt Ellipsize { get; set; }
		public IMovementMethod MovementMethod { get; set; }
		public bool LinksClickable { get; set; } = true;
		public Android.Text.Util.MatchOptions AutoLinkMask { get; set; }
		public bool TextIsSelectable { get; private set; }
		public void SetTextIsSelectable(bool selectable) => TextIsSelectable = selectable;
		public IKeyListener KeyListener { get; set; }
		public int CompoundDrawablePadding { get; set; }
		public TextPaint Paint { get; } = new TextPaint();
		public PaintFlags PaintFlags { get => Paint.Flags; set => Paint.Flags = value; }
		/// <summary>
		/// Counts only newline-separated lines and gives at least 1, even for empty text; Android
		/// counts the wrapped lines of its text layout.
		/// </summary>
		public int LineCount => System.Math.Max(1, Text.Split('\n').Length);
		public int LineHeight => (int)(TextSize * 1.2f);
		public bool IncludeFontPadding { get; set; } = true;
		public bool CursorVisible { get; set; } = true;
		public TextAlignment TextAlignment { get; set; }

		Drawable[] _compound = new Drawable[4];
		public Drawable[] GetCompoundDrawables() => (Drawable[])_compound.Clone();
		public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom) => _compound = new[] { left, top, right, bottom };
		public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) => _compound = new[] { left, top, right, bottom };
		public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
			=> _compound = new[] { left, top, right, bottom }.Select(id => id == 0 ? null : Resources.GetDrawable(id)).ToArray();
		/// <summary>
		/// Start and end always map to left and right here, whereas Android swaps them for
		/// right-to-left layouts.
		/// </summary>
		public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom) => SetCompoundDrawablesWithIntrinsicBounds(start, top, end, bottom);

		public void SetFilters(IInputFilter[] filters) => _filters = filters ?? new IInputFilter[0];
		public IInputFilter[] GetFilters() => _filters;

		int _selection;
		public int SelectionStart => System.Math.Min(_selection, Text.Length);
		/// <summary>
		/// Only a cursor is kept, never a range, so SelectionEnd always equals SelectionStart;
		/// Android can hold a selected range.
		/// </summary>
		public int SelectionEnd => SelectionStart;
		internal void Select(int index) => _selection = index;

		public void SetOnEditorActionListener(IOnEditorActionListener l) => _editorListener = l;

		/// <summary>The keyboard's action key (Done, Next, Go ...) pressed in this view.</summary>
		public virtual void OnEditorAction(ImeAction actionCode)
		{
			if (EditorAction != null)
			{
				var args = new EditorActionEventArgs(true, actionCode, null);
				EditorAction(this, args);
				if (args.Handled) return;
			}
			else if (_editorListener != null && _editorListener.OnEditorAction(this, actionCode, null)) return;
			if (actionCode == ImeAction.Next) FocusSearch(FocusSearchDirection.Forward)?.RequestFocus();
			else if (actionCode == ImeAction.Done)
				(Context?.GetSystemService(Android.Content.Context.InputMethodService) as InputMethodManager)?.HideSoftInputFromWindow(WindowToken, 0);
		}

		internal override (int w, int h) ContentSize(int widthMeasureSpec, int heightMeasureSpec)
		{
			var lines = Text.Split('\n');
			// Size is estimated without a font, at 0.55 × TextSize per character of the longest
			// line and 1.2 × TextSize per line. For example, "hello\nworld!" at size 14 gives a
			// width of 6 × 14 × 0.55 = 46 and a height of 2 × 16.8 = 33. Empty text still counts
			// as one line.
			var w = (int)(lines.Max(l => l.Length) * TextSize * 0.55f);
			var h = (int)(System.Math.Min(MaxLines, System.Math.Max(MinLines, lines.Length)) * TextSize * 1.2f);
			return (w, h);
		}

		internal override void ApplyXmlAttributes(XmlAttributeSet a)
		{
			base.ApplyXmlAttributes(a);
			var text = a.Android("text");
			if (text != null) _text = new SpannableStringBuilder(XmlAttributeSet.Text(Context, text));
			var hint = a.Android("hint");
			if (hint != null) Hint = XmlAttributeSet.Text(Context, hint);
			var size = a.Android("textSize");
			if (size != null) TextSize = XmlAttributeSet.Dimension(Context, size);
			if (a.Android("gravity") != null) Gravity = XmlAttributeSet.Gravity(a.Android("gravity"));
			if (a.Android("maxLines") != null) MaxLines = a.GetAttributeIntValue(XmlAttributeSet.AndroidNs, "maxLines", MaxLines);
			if (a.Android("singleLine") == "true" || a.Android("lines") == "1") MaxLines = 1;
			if (a.Android("textIsSelectable") == "true") TextIsSelectable = true;
			var color = a.Android("textColor");
			// Only literal "#" colours are read; a colour resource or theme reference in XML
			// leaves the colour black, while Android resolves those references.
			if (color != null && color.StartsWith("#")) CurrentTextColor = Color.ParseColor(color);
			var input = a.Android("inputType");
			if (input != null) InputType = InputTypesParser.Parse(input);
			var ime = a.Android("imeOptions");
			if (ime != null && System.Enum.TryParse<ImeAction>(ime.Replace("action", ""), true, out var act)) ImeOptions = act;
		}
	}

	static class InputTypesParser
	{
		public static InputTypes Parse(string v)
		{
			InputTypes r = 0;
			foreach (var part in v.Split('|'))
			{
				var p = part.Trim();
				// Values not listed here add nothing to the result, whereas Android's inflater
				// understands the full set of inputType names.
				switch (p)
				{
					case "text": r |= InputTypes.ClassText; break;
					case "number": r |= InputTypes.ClassNumber; break;
					case "numberDecimal": r |= InputTypes.ClassNumber | InputTypes.NumberFlagDecimal; break;
					case "numberSigned": r |= InputTypes.ClassNumber | InputTypes.NumberFlagSigned; break;
					case "phone": r |= InputTypes.ClassPhone; break;
					case "datetime": r |= InputTypes.ClassDatetime; break;
					case "date": r |= InputTypes.ClassDatetime | InputTypes.DatetimeVariationDate; break;
					case "textPassword": r |= InputTypes.ClassText | InputTypes.TextVariationPassword; break;
					case "textEmailAddress": r |= InputTypes.ClassText | InputTypes.TextVariationEmailAddress; break;
					case "textMultiLine": r |= InputTypes.ClassText | InputTypes.TextFlagMultiLine; break;
					case "textNoSuggestions": r |= InputTypes.ClassText | InputTypes.TextFlagNoSuggestions; break;
					case "textUri": r |= InputTypes.ClassText | InputTypes.TextVariationUri; break;
					case "textCapSentences": r |= InputTypes.ClassText | InputTypes.TextFlagCapSentences; break;
				}
			}
			return r;
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { Focusable = FocusableInTouchMode = Clickable = true; }
		public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = FocusableInTouchMode = Clickable = true; }
		public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Focusable = FocusableInTouchMode = Clickable = true; }
		protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Focusable = FocusableInTouchMode = Clickable = true; }
		internal override bool FiltersOnSet => true;
		public void SetSelection(int index) { if (index < 0 || index > Text.Length) throw new IndexOutOfRangeException($"setSpan ({index} ... {index}) ends beyond length {Text.Length}"); Select(index); }
		/// <summary>
		/// The start is dropped and only a cursor at stop is kept; Android selects the range from
		/// start to stop.
		/// </summary>
		public void SetSelection(int start, int stop) => SetSelection(stop);
		/// <summary>
		/// Moves the cursor to the end rather than selecting the whole text as Android does.
		/// </summary>
		public void SelectAll() => Select(Text.Length);
		public void ExtendSelection(int index) => Select(index);
	}

	public class AutoCompleteTextView : EditText
	{
		public AutoCompleteTextView(Context context) : base(context) { }
		public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected AutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public IListAdapter Adapter { get; set; }
		public void SetAdapter(IListAdapter adapter) => Adapter = adapter;
		public int Threshold { get; set; } = 2;
		public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
		/// <summary>
		/// No drop-down exists here, so these calls do nothing and IsPopupShowing stays false; on a
		/// device a list of suggestions appears.
		/// </summary>
		public void ShowDropDown() { }
		public void DismissDropDown() { }
		public bool IsPopupShowing => false;
		/// <summary>Picks a suggestion as a tap in the drop-down does.</summary>
		public void PerformCompletion(int position)
		{
			Text = Adapter.GetItem(position)?.ToString();
			// The event arguments carry no parent or row view, unlike a device tap, which passes
			// the drop-down list and the tapped row.
			ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, position, Adapter.GetItemId(position)));
		}
	}

	public class MultiAutoCompleteTextView : AutoCompleteTextView
	{
		public interface ITokenizer : IJavaObject
		{
			int FindTokenStart(ICharSequence text, int cursor);
			int FindTokenEnd(ICharSequence text, int cursor);
			ICharSequence TerminateTokenFormatted(ICharSequence text);
		}
		public MultiAutoCompleteTextView(Context context) : base(context) { }
		public MultiAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public MultiAutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected MultiAutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public ITokenizer Tokenizer { get; private set; }
		public void SetTokenizer(ITokenizer t) => Tokenizer = t;
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { Clickable = Focusable = true; }
		public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = Focusable = true; }
		public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = Focusable = true; }
		protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = Focusable = true; }
	}

	public abstract class CompoundButton : Button, ICheckable
	{
		public interface IOnCheckedChangeListener : IJavaObject { void OnCheckedChanged(CompoundButton buttonView, bool isChecked); }
		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
			public bool IsChecked { get; }
		}

		bool _checked;
		IOnCheckedChangeListener _listener;
		protected CompoundButton(Context context) : base(context) { }
		protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;
		public void SetOnCheckedChangeListener(IOnCheckedChangeListener l) => _listener = l;

		/// <summary>Changing it raises CheckedChange (and the listener).</summary>
		public virtual bool Checked
		{
			get => _checked;
			set
			{
				if (_checked == value) return;
				_checked = value;
				RefreshDrawableState();
				_listener?.OnCheckedChanged(this, value);
				CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
			}
		}
		public virtual void Toggle() => Checked = !Checked;
		public override bool PerformClick() { Toggle(); base.PerformClick(); return true; }
		public Drawable ButtonDrawable { get; set; }
		public void SetButtonDrawable(int resId) => ButtonDrawable = resId == 0 ? null : Resources.GetDrawable(resId);
		public void SetButtonDrawable(Drawable d) => ButtonDrawable = d;
		public ColorStateList ButtonTintList { get; set; }

		protected override int[] OnCreateDrawableState(int extraSpace)
		{
			var s = base.OnCreateDrawableState(extraSpace + 1);
			if (Checked) MergeDrawableStates(s, new[] { Android.Resource.Attribute.StateChecked });
			return s;
		}

		internal override void ApplyXmlAttributes(XmlAttributeSet a)
		{
			base.ApplyXmlAttributes(a);
			if (a.Android("checked") == "true") _checked = true;
		}
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context) { }
		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	public class RadioButton : CompoundButton
	{
		public RadioButton(Context context) : base(context) { }
		public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public override void Toggle() { if (!Checked) base.Toggle(); }
	}

	public class ToggleButton : CompoundButton
	{
		public ToggleButton(Context context) : base(context) { }
		public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected ToggleButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public string TextOn { get; set; }
		public string TextOff { get; set; }
	}

	public class Switch : CompoundButton
	{
		public Switch(Context context) : base(context) { }
		public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		/// <summary>
		/// The defStyleRes argument is not passed on to the base class.
		/// </summary>
		public Switch(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr) { }
		protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public string TextOn { get; set; }
		public string TextOff { get; set; }
		public bool ShowText { get; set; }
		public Drawable ThumbDrawable { get; set; }
		public Drawable TrackDrawable { get; set; }
		/// <summary>
		/// Thumb and track resources are ignored here; Android loads and shows them.
		/// </summary>
		public void SetThumbResource(int resId) { }
		public void SetTrackResource(int resId) { }
	}

	public class CheckedTextView : TextView, ICheckable
	{
		bool _checked;
		public CheckedTextView(Context context) : base(context) { }
		public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected CheckedTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public virtual bool Checked { get => _checked; set { _checked = value; RefreshDrawableState(); } }
		public virtual void Toggle() => Checked = !Checked;
		public Drawable CheckMarkDrawable { get; set; }
		/// <summary>
		/// The resource is ignored and CheckMarkDrawable stays as it was; Android loads the
		/// drawable from the resource.
		/// </summary>
		public void SetCheckMarkDrawable(int resId) { }
	}

	public class ImageView : View
	{
		public enum ScaleType { Matrix = 0, FitXy = 1, FitStart = 2, FitCenter = 3, FitEnd = 4, Center = 5, CenterCrop = 6, CenterInside = 7 }

		public ImageView(Context context) : base(context) { }
		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		Drawable _drawable;
		public Drawable Drawable => _drawable;
		/// <summary>The resource id last set, 0 if the image came from elsewhere.</summary>
		public int ImageResourceId { get; private set; }
		public virtual void SetImageResource(int resId) { ImageResourceId = resId; _drawable = resId == 0 ? null : Resources.GetDrawable(resId); Invalidate(); }
		public virtual void SetImageDrawable(Drawable drawable) { ImageResourceId = 0; _drawable = drawable; Invalidate(); }
		public virtual void SetImageBitmap(Bitmap bm) => SetImageDrawable(bm == null ? null : new BitmapDrawable(Resources, bm));
		/// <summary>
		/// Nothing is loaded from the URI; the drawable only records the URI text as its name, so
		/// its size comes from a drawable with no image behind it.
		/// </summary>
		public virtual void SetImageURI(Android.Net.Uri uri) => SetImageDrawable(new BitmapDrawable { ResourceName = uri?.ToString() });
		public void SetScaleType(ScaleType scaleType) => ScaleTypeValue = scaleType;
		public ScaleType ScaleTypeValue { get; private set; } = ScaleType.FitCenter;
		public virtual void SetAdjustViewBounds(bool adjustViewBounds) => AdjustViewBounds = adjustViewBounds;
		public bool AdjustViewBounds { get; private set; }
		public void SetColorFilter(Color color) => ColorFilterColor = color;
		/// <summary>
		/// A ColorFilter object is ignored, and the colour overload below drops its mode; Android
		/// applies the filter and its blending mode.
		/// </summary>
		public void SetColorFilter(ColorFilter cf) { }
		public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilterColor = color;
		public void ClearColorFilter() => ColorFilterColor = null;
		public Color? ColorFilterColor { get; private set; }
		public int ImageAlpha { get; set; } = 255;
		/// <summary>
		/// Maximum sizes are ignored in measuring here, while Android caps the view's size with
		/// them.
		/// </summary>
		public void SetMaxHeight(int maxHeight) { }
		public void SetMaxWidth(int maxWidth) { }
		public Matrix ImageMatrix { get; set; } = new Matrix();

		internal override (int w, int h) ContentSize(int widthMeasureSpec, int heightMeasureSpec) => (_drawable?.IntrinsicWidth ?? 0, _drawable?.IntrinsicHeight ?? 0);

		internal override void ApplyXmlAttributes(XmlAttributeSet a)
		{
			base.ApplyXmlAttributes(a);
			var src = a.Android("src");
			if (src != null && src != "@null")
			{
				var id = Android.Content.Res.ResourceRegistry.ResolveReference(src);
				if (id != 0 && Android.Content.Res.ResourceRegistry.GetName(id) != null) { ImageResourceId = id; _drawable = new BitmapDrawable { ResourceName = Android.Content.Res.ResourceRegistry.GetName(id), ResourceId = id }; }
			}
		}
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context) { Clickable = Focusable = true; }
		public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = Focusable = true; }
		public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = Focusable = true; }
		protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	public class ProgressBar : View
	{
		int _progress;
		public ProgressBar(Context context) : base(context) { }
		public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		/// <summary>
		/// Max and Min are plain values here: lowering Max below the current Progress leaves
		/// Progress unchanged, whereas Android clamps it at once.
		/// </summary>
		public virtual int Max { get; set; } = 100;
		public virtual int Min { get; set; }
		public bool Indeterminate { get; set; }
		public Drawable IndeterminateDrawable { get; set; }
		public Drawable ProgressDrawable { get; set; }
		public int SecondaryProgress { get; set; }
		public virtual int Progress
		{
			get => _progress;
			set
			{
				// Clamps the value to the range Min..Max, so with 0..100 a value of 150 becomes
				// 100 and −5 becomes 0. Indeterminate is not checked, whereas Android ignores
				// progress changes while the bar is indeterminate.
				var v = System.Math.Max(Min, System.Math.Min(Max, value));
				if (v == _progress) return;
				_progress = v;
				OnProgressRefresh(v, false);
			}
		}
		internal virtual void OnProgressRefresh(int progress, bool fromUser) { }
		public void IncrementProgressBy(int diff) => Progress += diff;
	}

	public class SeekBar : ProgressBar
	{
		public interface IOnSeekBarChangeListener : IJavaObject
		{
			void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
			void OnStartTrackingTouch(SeekBar seekBar);
			void OnStopTrackingTouch(SeekBar seekBar);
		}
		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
			public SeekBar SeekBar { get; } public int Progress { get; } public bool FromUser { get; }
		}
		public class StartTrackingTouchEventArgs : EventArgs { public StartTrackingTouchEventArgs(SeekBar seekBar) { SeekBar = seekBar; } public SeekBar SeekBar { get; } }
		public class StopTrackingTouchEventArgs : EventArgs { public StopTrackingTouchEventArgs(SeekBar seekBar) { SeekBar = seekBar; } public SeekBar SeekBar { get; } }

		IOnSeekBarChangeListener _listener;
		public SeekBar(Context context) : base(context) { }
		public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
		public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;
		public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;
		public void SetOnSeekBarChangeListener(IOnSeekBarChangeListener l) => _listener = l;
		/// <summary>How far the thumb may stick out past the track ends, in pixels.</summary>
		public int ThumbOffset { get; set; }
		/// <summary>The progress change of one arrow-key press.</summary>
		public int KeyProgressIncrement { get; set; } = 1;
		bool _fromUser;
		internal override void OnProgressRefresh(int progress, bool fromUser)
		{
			_listener?.OnProgressChanged(this, progress, _fromUser);
			ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, _fromUser));
		}
		/// <summary>Drags the thumb to a value, as a user does (start, change, stop).</summary>
		public void DragTo(int progress)
		{
			_listener?.OnStartTrackingTouch(this);
			StartTrackingTouch?.Invoke(this, new StartTrackingTouchEventArgs(this));
			_fromUser = true;
			try { Progress = progress; } finally { _fromUser = false; }
			_listener?.OnStopTrackingTouch(this);
			StopTrackingTouch?.Invoke(this, new StopTrackingTouchEventArgs(this));
		}
	}

	public class LinearLayout : ViewGroup
	{
		public new class LayoutParams : MarginLayoutParams
		{
			public float Weight;
			public GravityFlags Gravity = (GravityFlags)(-1);
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
			public LayoutParams(ViewGroup.LayoutParams p) : base(p) { if (p is LayoutParams l) { Weight = l.Weight; Gravity = l.Gravity; } }
			public LayoutParams(MarginLayoutParams source) : this((ViewGroup.LayoutParams)source) { }
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
			{
				Weight = attrs?.GetAttributeFloatValue(XmlAttributeSet.AndroidNs, "layout_weight", 0f) ?? 0f;
				var g = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "layout_gravity");
				if (g != null) Gravity = XmlAttributeSet.Gravity(g);
			}
			protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		}

		public LinearLayout(Context context) : base(context) { }
		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
		protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Orientation Orientation { get; set; }
		public GravityFlags Gravity { get; set; }
		public float WeightSum { get; set; } = -1;
		public bool BaselineAligned { get; set; } = true;
		public Drawable DividerDrawable { get; set; }
		public void SetGravity(GravityFlags gravity) => Gravity = gravity;
		public void SetHorizontalGravity(GravityFlags gravity) => Gravity = gravity;
		public void SetVerticalGravity(GravityFlags gravity) => Gravity = gravity;

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
			Orientation == Orientation.Horizontal ? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent) : new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

		/// <summary>Children in a row or column; leftover space goes to weighted children.</summary>
		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			var vertical = Orientation == Orientation.Vertical;
			int used = 0, cross = 0;
			float weights = 0;
			var visible = Children.Where(c => c.Visibility != ViewStates.Gone).ToList();
			foreach (var c in visible)
			{
				var lp = c.LayoutParameters as LayoutParams;
				weights += lp?.Weight ?? 0;
				if (vertical) MeasureChildWithMargins(c, widthMeasureSpec, 0, heightMeasureSpec, used);
				else MeasureChildWithMargins(c, widthMeasureSpec, used, heightMeasureSpec, 0);
				used += vertical ? c.MeasuredHeight + (lp?.TopMargin ?? 0) + (lp?.BottomMargin ?? 0) : c.MeasuredWidth + (lp?.LeftMargin ?? 0) + (lp?.RightMargin ?? 0);
				cross = System.Math.Max(cross, vertical ? c.MeasuredWidth + (lp?.LeftMargin ?? 0) + (lp?.RightMargin ?? 0) : c.MeasuredHeight + (lp?.TopMargin ?? 0) + (lp?.BottomMargin ?? 0));
			}
			var mainSpec = vertical ? heightMeasureSpec : widthMeasureSpec;
			var pad = vertical ? PaddingTop + PaddingBottom : PaddingLeft + PaddingRight;
			if (weights > 0 && MeasureSpec.GetMode(mainSpec) == MeasureSpecMode.Exactly)
			{
				var extra = MeasureSpec.GetSize(mainSpec) - pad - used;
				var sum = WeightSum > 0 ? WeightSum : weights;
				foreach (var c in visible)
				{
					var lp = c.LayoutParameters as LayoutParams;
					if (lp == null || lp.Weight <= 0) continue;
					var own = vertical ? c.MeasuredHeight : c.MeasuredWidth;
					var size = System.Math.Max(0, own + (int)(extra * lp.Weight / sum));
					if (vertical) c.Measure(ViewGroup.GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight + lp.LeftMargin + lp.RightMargin, lp.Width), MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.Exactly));
					else c.Measure(MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.Exactly), ViewGroup.GetChildMeasureSpec(heightMeasureSpec, PaddingTop + PaddingBottom + lp.TopMargin + lp.BottomMargin, lp.Height));
					used += size - own;
				}
			}
			var w = vertical ? cross + PaddingLeft + PaddingRight : used + pad;
			var h = vertical ? used + pad : cross + PaddingTop + PaddingBottom;
			SetMeasuredDimension(ResolveSize(System.Math.Max(w, SuggestedMinimumWidth), widthMeasureSpec), ResolveSize(System.Math.Max(h, SuggestedMinimumHeight), heightMeasureSpec));
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			// Neither the layout's Gravity nor a child's layout_gravity is used; children start at
			// the top-left padding and follow one another, while Android applies both kinds of
			// gravity. Dividers and baseline alignment are not drawn or applied either.
			var vertical = Orientation == Orientation.Vertical;
			int pos = vertical ? PaddingTop : PaddingLeft;
			foreach (var c in Children)
			{
				if (c.Visibility == ViewStates.Gone) continue;
				var lp = c.LayoutParameters as MarginLayoutParams;
				if (vertical)
				{
					pos += lp?.TopMargin ?? 0;
					var x = PaddingLeft + (lp?.LeftMargin ?? 0);
					c.Layout(x, pos, x + c.MeasuredWidth, pos + c.MeasuredHeight);
					pos += c.MeasuredHeight + (lp?.BottomMargin ?? 0);
				}
				else
				{
					pos += lp?.LeftMargin ?? 0;
					var y = PaddingTop + (lp?.TopMargin ?? 0);
					c.Layout(pos, y, pos + c.MeasuredWidth, y + c.MeasuredHeight);
					pos += c.MeasuredWidth + (lp?.RightMargin ?? 0);
				}
			}
		}

		internal override void ApplyXmlAttributes(XmlAttributeSet a)
		{
			base.ApplyXmlAttributes(a);
			if (a.Android("orientation") == "vertical") Orientation = Orientation.Vertical;
			if (a.Android("gravity") != null) Gravity = XmlAttributeSet.Gravity(a.Android("gravity"));
			if (a.Android("weightSum") != null) WeightSum = a.GetAttributeFloatValue(XmlAttributeSet.AndroidNs, "weightSum", -1);
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public new class LayoutParams : MarginLayoutParams
		{
			/// <summary>
			/// Rules are only stored; RelativeLayout here has no measuring or layout of its own, so
			/// no rule moves a child the way Android's RelativeLayout does.
			/// </summary>
			readonly Dictionary<LayoutRules, int> _rules = new Dictionary<LayoutRules, int>();
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
			public LayoutParams(MarginLayoutParams source) : base(source) { }
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
			protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
			public void AddRule(LayoutRules verb) => _rules[verb] = -1;
			public void AddRule(LayoutRules verb, int subject) => _rules[verb] = subject;
			public void RemoveRule(LayoutRules verb) => _rules.Remove(verb);
			public int[] GetRules() => Enumerable.Range(0, 22).Select(i => _rules.TryGetValue((LayoutRules)i, out var v) ? v : 0).ToArray();
			public bool AlignWithParent;
		}
		public RelativeLayout(Context context) : base(context) { }
		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public GravityFlags Gravity { get; set; }
		public void SetGravity(GravityFlags gravity) => Gravity = gravity;
		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
	}

	public class TableLayout : LinearLayout
	{
		public new class LayoutParams : LinearLayout.LayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(int width, int height, float weight) : base(width, height, weight) { }
			public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
		}
		public TableLayout(Context context) : base(context) { Orientation = Orientation.Vertical; }
		public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Orientation.Vertical; }
		protected TableLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public bool StretchAllColumns { get; set; }
		public bool ShrinkAllColumns { get; set; }
		/// <summary>
		/// Stretch and shrink settings are ignored, so rows are stacked as a plain vertical
		/// LinearLayout without aligned columns.
		/// </summary>
		public void SetColumnStretchable(int columnIndex, bool isStretchable) { }
		public void SetColumnShrinkable(int columnIndex, bool isShrinkable) { }
		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
	}

	public class TableRow : LinearLayout
	{
		public new class LayoutParams : LinearLayout.LayoutParams
		{
			/// <summary>
			/// Column and Span are stored but never read in layout, so cells are laid out as in a
			/// horizontal LinearLayout.
			/// </summary>
			public int Column = -1;
			public int Span = 1;
			public LayoutParams() : base(MatchParent, WrapContent) { }
			public LayoutParams(int column) : this() { Column = column; }
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(int width, int height, float weight) : base(width, height, weight) { }
			public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
		}
		public TableRow(Context context) : base(context) { }
		public TableRow(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected TableRow(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context) { }
		public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public bool FillViewport { get; set; }
		public bool SmoothScrollingEnabled { get; set; } = true;
		public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
		public void SmoothScrollBy(int dx, int dy) => ScrollBy(dx, dy);
		public bool FullScroll(FocusSearchDirection direction) { ScrollTo(0, direction == FocusSearchDirection.Down ? MaxScroll : 0); return true; }
		/// <summary>
		/// Page and arrow scrolling jump to the very start or end here, whereas Android moves by
		/// one page or one small step.
		/// </summary>
		public bool PageScroll(FocusSearchDirection direction) => FullScroll(direction);
		public bool ArrowScroll(FocusSearchDirection direction) => FullScroll(direction);
		int MaxScroll => ChildCount == 0 ? 0 : System.Math.Max(0, GetChildAt(0).Height - (Height - PaddingTop - PaddingBottom));
		public override bool CanScrollVertically(int direction) => direction < 0 ? ScrollY > 0 : ScrollY < MaxScroll;
		/// <summary>
		/// The height spec passed down is at most the viewport height unless it was unspecified;
		/// Android's ScrollView measures its child with an unspecified height so the child can be
		/// taller than the view.
		/// </summary>
		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
			=> base.OnMeasure(widthMeasureSpec, MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Unspecified ? heightMeasureSpec : MeasureSpec.MakeMeasureSpec(MeasureSpec.GetSize(heightMeasureSpec), MeasureSpecMode.AtMost));
		/// <summary>
		/// Fling does nothing here, while Android scrolls with momentum.
		/// </summary>
		public virtual void Fling(int velocityY) { }
	}

	public class HorizontalScrollView : FrameLayout
	{
		public HorizontalScrollView(Context context) : base(context) { }
		public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public bool FillViewport { get; set; }
		public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
		public void SmoothScrollBy(int dx, int dy) => ScrollBy(dx, dy);
		public bool FullScroll(FocusSearchDirection direction) { ScrollTo(direction == FocusSearchDirection.Right ? System.Math.Max(0, (GetChildAt(0)?.Width ?? 0) - Width) : 0, 0); return true; }
		public virtual void Fling(int velocityX) { }
	}

	/// <summary>Base of the adapter views: the adapter's items become child views.</summary>
	public abstract class AdapterView : ViewGroup
	{
		public interface IOnItemClickListener : IJavaObject { void OnItemClick(AdapterView parent, View view, int position, long id); }
		public interface IOnItemLongClickListener : IJavaObject { bool OnItemLongClick(AdapterView parent, View view, int position, long id); }
		public interface IOnItemSelectedListener : IJavaObject { void OnItemSelected(AdapterView parent, View view, int position, long id); void OnNothingSelected(AdapterView parent); }

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
		}
		public class ItemLongClickEventArgs : EventArgs
		{
			public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
			public bool Handled { get; set; } public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
		}
		public class ItemSelectedEventArgs : EventArgs
		{
			public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
		}
		public class NothingSelectedEventArgs : EventArgs
		{
			public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; }
			public AdapterView Parent { get; }
		}

		public const int InvalidPosition = -1;
		public const long InvalidRowId = long.MinValue;

		sealed class Observer : DataSetObserver
		{
			readonly AdapterView _v;
			public Observer(AdapterView v) { _v = v; }
			public override void OnChanged() => _v.DataChanged();
			public override void OnInvalidated() => _v.DataChanged();
		}

		IAdapter _adapter;
		DataSetObserver _observer;
		int _selected = InvalidPosition;
		int _notifiedSelected = InvalidPosition;
		bool _selectionNotifyPosted;

		protected AdapterView(Context context) : base(context) { }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public event EventHandler<ItemClickEventArgs> ItemClick;
		public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
		public event EventHandler<ItemSelectedEventArgs> ItemSelected;
		public event EventHandler<NothingSelectedEventArgs> NothingSelected;

		public IOnItemClickListener OnItemClickListener { get; set; }
		public IOnItemLongClickListener OnItemLongClickListener { get; set; }
		public IOnItemSelectedListener OnItemSelectedListener { get; set; }
		public View EmptyView { get; set; }

		protected IAdapter RawAdapter
		{
			get => _adapter;
			set
			{
				if (_adapter != null && _observer != null) _adapter.UnregisterDataSetObserver(_observer);
				_adapter = value;
				if (_adapter != null) _adapter.RegisterDataSetObserver(_observer = new Observer(this));
				_selected = _adapter != null && _adapter.Count > 0 && SelectsFirstItem ? 0 : InvalidPosition;
				DataChanged();
			}
		}

		internal virtual bool SelectsFirstItem => false;
		public int Count => _adapter?.Count ?? 0;
		/// <summary>
		/// All items count as visible, because every item has a child view here; on a device only
		/// the rows on screen do.
		/// </summary>
		public int FirstVisiblePosition => 0;
		public int LastVisiblePosition => Count - 1;
		public int SelectedItemPosition => _selected;
		public long SelectedItemId => _selected >= 0 && _adapter != null ? _adapter.GetItemId(_selected) : InvalidRowId;
		public Java.Lang.Object SelectedItem => _selected >= 0 && _adapter != null && _selected < _adapter.Count ? _adapter.GetItem(_selected) : null;
		public View SelectedView => ViewForPosition(_selected);
		public Java.Lang.Object GetItemAtPosition(int position) => _adapter?.GetItem(position);
		public long GetItemIdAtPosition(int position) => _adapter?.GetItemId(position) ?? InvalidRowId;
		public int GetPositionForView(View view)
		{
			for (View v = view; v != null; v = v.Parent as View)
				if (v.Parent == this) { var i = IndexOfChild(v); return ChildToPosition(i); }
			return InvalidPosition;
		}
		internal virtual int ChildToPosition(int childIndex) => childIndex;
		internal virtual View ViewForPosition(int position) => position >= 0 ? GetChildAt(position) : null;

		public virtual void SetSelection(int position)
		{
			_selected = _adapter == null || position >= _adapter.Count ? InvalidPosition : position;
			ScheduleSelectionNotify();
		}

		/// <summary>
		/// Selection changes are told to the listeners once per change, as a device tells them after the next frame's
		/// layout (16 ms on): a selection set before it (an adapter set, then SetSelection) is told, its first item is not.
		/// </summary>
		internal void ScheduleSelectionNotify()
		{
			if (_selectionNotifyPosted) return;
			_selectionNotifyPosted = true;
			StandInDevice.Post(() =>
			{
				_selectionNotifyPosted = false;
				if (_selected == _notifiedSelected) return;
				_notifiedSelected = _selected;
				if (_selected >= 0)
				{
					var id = _adapter.GetItemId(_selected);
					OnItemSelectedListener?.OnItemSelected(this, SelectedView, _selected, id);
					ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, SelectedView, _selected, id));
				}
				else
				{
					OnItemSelectedListener?.OnNothingSelected(this);
					NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
				}
			}, 16);
		}

		/// <summary>Taps the item at the position.</summary>
		public virtual bool PerformItemClick(View view, int position, long id)
		{
			if (OnItemClickListener == null && ItemClick == null) return false;
			OnItemClickListener?.OnItemClick(this, view, position, id);
			ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
			return true;
		}

		public bool PerformItemLongClick(View view, int position, long id)
		{
			if (ItemLongClick != null) { var a = new ItemLongClickEventArgs(true, this, view, position, id); ItemLongClick(this, a); return a.Handled; }
			return OnItemLongClickListener?.OnItemLongClick(this, view, position, id) ?? false;
		}

		internal virtual void DataChanged()
		{
			if (_adapter != null && _selected >= _adapter.Count) _selected = _adapter.Count > 0 && SelectsFirstItem ? 0 : InvalidPosition;
			Populate();
			if (EmptyView != null) EmptyView.Visibility = Count == 0 ? ViewStates.Visible : ViewStates.Gone;
			if (SelectsFirstItem) ScheduleSelectionNotify();
		}

		/// <summary>Makes one child per item (no view recycling).</summary>
		internal virtual void Populate()
		{
			RemoveAllViews();
			if (_adapter == null) return;
			for (int i = 0; i < _adapter.Count; i++) AddItemView(_adapter.GetView(i, null, this), i);
		}

		internal void AddItemView(View v, int position)
		{
			if (v == null) return;
			if (v.Parent is ViewGroup g) g.RemoveView(v);
			AddView(v);
			// A row that takes taps itself keeps them, as on a device; others tap the list's item.
			if (!v.HasOnClickListeners) v.SetOnClickListener(new View.ClickListener(x => PerformItemClick(x, position, _adapter?.GetItemId(position) ?? position)));
		}

		internal override (int w, int h) ContentSize(int widthMeasureSpec, int heightMeasureSpec) => (0, 0);
	}

	public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
	{
		protected AdapterView(Context context) : base(context) { }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public virtual T Adapter { get => RawAdapter as T; set => RawAdapter = value; }
	}

	public abstract class AbsListView : AdapterView<IListAdapter>
	{
		public interface IOnScrollListener : IJavaObject
		{
			void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
			void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
		}
		public class ScrollEventArgs : EventArgs
		{
			public ScrollEventArgs(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount) { View = view; FirstVisibleItem = firstVisibleItem; VisibleItemCount = visibleItemCount; TotalItemCount = totalItemCount; }
			public AbsListView View { get; } public int FirstVisibleItem { get; } public int VisibleItemCount { get; } public int TotalItemCount { get; }
		}
		public class ScrollStateChangedEventArgs : EventArgs
		{
			public ScrollStateChangedEventArgs(AbsListView view, ScrollState scrollState) { View = view; ScrollState = scrollState; }
			public AbsListView View { get; } public ScrollState ScrollState { get; }
		}
		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams(int w, int h) : base(w, h) { }
			public LayoutParams(int w, int h, int viewType) : base(w, h) { }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
		}

		readonly HashSet<int> _checked = new HashSet<int>();
		IOnScrollListener _scrollListener;
		protected AbsListView(Context context) : base(context) { }
		protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public event EventHandler<ScrollEventArgs> Scroll;
		public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;
		public ChoiceMode ChoiceMode { get; set; }
		public bool FastScrollEnabled { get; set; }
		public bool SmoothScrollbarEnabled { get; set; }
		public bool ScrollingCacheEnabled { get; set; }
		public bool StackFromBottom { get; set; }
		public bool TextFilterEnabled { get; set; }
		public Drawable Selector { get; set; }
		public void SetSelector(int resId) { }
		public void SetSelector(Drawable sel) => Selector = sel;
		public Color CacheColorHint { get; set; }
		public void SetOnScrollListener(IOnScrollListener l) { _scrollListener = l; l?.OnScroll(this, 0, Count, Count); }
		public int CheckedItemCount => _checked.Count;
		public int CheckedItemPosition => ChoiceMode == ChoiceMode.Single && _checked.Count == 1 ? _checked.First() : InvalidPosition;
		public bool IsItemChecked(int position) => _checked.Contains(position);
		public void ClearChoices() { _checked.Clear(); RefreshChecked(); }
		public virtual void SetItemChecked(int position, bool value)
		{
			if (ChoiceMode == ChoiceMode.None) return;
			if (value && ChoiceMode == ChoiceMode.Single) _checked.Clear();
			if (value) _checked.Add(position); else _checked.Remove(position);
			RefreshChecked();
		}
		void RefreshChecked()
		{
			for (int i = 0; i < ChildCount; i++)
			{
				var p = ChildToPosition(i);
				if (GetChildAt(i) is ICheckable c) c.Checked = _checked.Contains(p);
				else GetChildAt(i).Activated = _checked.Contains(p);
			}
		}
		public override bool PerformItemClick(View view, int position, long id)
		{
			if (ChoiceMode == ChoiceMode.Single) SetItemChecked(position, true);
			else if (ChoiceMode == ChoiceMode.Multiple) SetItemChecked(position, !IsItemChecked(position));
			return base.PerformItemClick(view, position, id) || ChoiceMode != ChoiceMode.None;
		}
		internal override void Populate() { base.Populate(); RefreshChecked(); }
		public void SmoothScrollToPosition(int position) => SetSelection(position);
		public void SmoothScrollToPositionFromTop(int position, int offset) => SetSelection(position);
		public void SmoothScrollBy(int distance, int duration) => ScrollBy(0, distance);
		public void InvalidateViews() => Populate();
		/// <summary>
		/// Does nothing, so SmoothScrollToPosition, SmoothScrollToPositionFromTop and
		/// SetSelectionFromTop have no effect on lists here; Android scrolls the list to that
		/// position.
		/// </summary>
		public override void SetSelection(int position) { }
		internal void RaiseScrollState(ScrollState s)
		{
			_scrollListener?.OnScrollStateChanged(this, s);
			ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs(this, s));
		}
	}

	public class ListView : AbsListView
	{
		public ListView(Context context) : base(context) { }
		public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public Drawable Divider { get; set; }
		public int DividerHeight { get; set; }
		public bool ItemsCanFocus { get; set; }
		/// <summary>
		/// Always 0, even after AddHeaderView or AddFooterView. Those views are added as plain
		/// children that the next Populate removes; Android keeps headers and footers across data
		/// changes and counts them.
		/// </summary>
		public int HeaderViewsCount => 0;
		public int FooterViewsCount => 0;
		public void AddHeaderView(View v) => AddView(v, 0);
		public void AddFooterView(View v) => AddView(v);
		public void SetSelectionFromTop(int position, int y) => SetSelection(position);
		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => LinearMeasure(this, widthMeasureSpec, heightMeasureSpec);
		protected override void OnLayout(bool changed, int l, int t, int r, int b) => LinearLayoutChildren(this);

		internal static void LinearMeasure(ViewGroup g, int widthMeasureSpec, int heightMeasureSpec)
		{
			int h = 0, w = 0;
			for (int i = 0; i < g.ChildCount; i++)
			{
				var c = g.GetChildAt(i);
				if (c.Visibility == ViewStates.Gone) continue;
				c.Measure(GetChildMeasureSpec(widthMeasureSpec, g.PaddingLeft + g.PaddingRight, c.LayoutParameters?.Width ?? LayoutParams.MatchParent), MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
				h += c.MeasuredHeight; w = System.Math.Max(w, c.MeasuredWidth);
			}
			g.SetMeasured(ResolveSize(w + g.PaddingLeft + g.PaddingRight, widthMeasureSpec), ResolveSize(h + g.PaddingTop + g.PaddingBottom, heightMeasureSpec));
		}
		internal static void LinearLayoutChildren(ViewGroup g)
		{
			var y = g.PaddingTop;
			for (int i = 0; i < g.ChildCount; i++)
			{
				var c = g.GetChildAt(i);
				if (c.Visibility == ViewStates.Gone) continue;
				c.Layout(g.PaddingLeft, y, g.PaddingLeft + c.MeasuredWidth, y + c.MeasuredHeight);
				y += c.MeasuredHeight;
			}
		}
	}

	public class GridView : AbsListView
	{
		public GridView(Context context) : base(context) { }
		public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public GridView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		/// <summary>
		/// Columns, column width and spacing are stored only; the grid is measured and laid out as
		/// a single column, unlike Android's GridView.
		/// </summary>
		public int NumColumns { get; set; } = 1;
		public int ColumnWidth { get; set; }
		public int HorizontalSpacing { get; set; }
		public int VerticalSpacing { get; set; }
		public void SetNumColumns(int numColumns) => NumColumns = numColumns;
		public void SetColumnWidth(int columnWidth) => ColumnWidth = columnWidth;
		public void SetHorizontalSpacing(int s) => HorizontalSpacing = s;
		public void SetVerticalSpacing(int s) => VerticalSpacing = s;
		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => ListView.LinearMeasure(this, widthMeasureSpec, heightMeasureSpec);
		protected override void OnLayout(bool changed, int l, int t, int r, int b) => ListView.LinearLayoutChildren(this);
	}

	/// <summary>Group rows and, under each expanded group, its child rows.</summary>
	public class ExpandableListView : ListView
	{
		public interface IOnGroupClickListener : IJavaObject { bool OnGroupClick(ExpandableListView parent, View v, int groupPosition, long id); }
		public interface IOnChildClickListener : IJavaObject { bool OnChildClick(ExpandableListView parent, View v, int groupPosition, int childPosition, long id); }
		public class GroupClickEventArgs : EventArgs
		{
			public GroupClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, long id) { Handled = handled; Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; Id = id; }
			public bool Handled { get; set; } public ExpandableListView Parent { get; } public View ClickedView { get; } public int GroupPosition { get; } public long Id { get; }
		}
		public class ChildClickEventArgs : EventArgs
		{
			public ChildClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id) { Handled = handled; Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; ChildPosition = childPosition; Id = id; }
			public bool Handled { get; set; } public ExpandableListView Parent { get; } public View ClickedView { get; } public int GroupPosition { get; } public int ChildPosition { get; } public long Id { get; }
		}
		public class GroupExpandEventArgs : EventArgs { public GroupExpandEventArgs(int groupPosition) { GroupPosition = groupPosition; } public int GroupPosition { get; } }
		public class GroupCollapseEventArgs : EventArgs { public GroupCollapseEventArgs(int groupPosition) { GroupPosition = groupPosition; } public int GroupPosition { get; } }

		sealed class Observer : DataSetObserver
		{
			readonly ExpandableListView _v;
			public Observer(ExpandableListView v) { _v = v; }
			public override void OnChanged() => _v.PopulateExpandable();
			public override void OnInvalidated() => _v.PopulateExpandable();
		}

		IExpandableListAdapter _adapter;
		Observer _observer;
		readonly HashSet<int> _expanded = new HashSet<int>();
		readonly List<long> _flat = new List<long>();
		IOnGroupClickListener _groupListener;
		IOnChildClickListener _childListener;

		public ExpandableListView(Context context) : base(context) { }
		public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ExpandableListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected ExpandableListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public event EventHandler<GroupClickEventArgs> GroupClick;
		public event EventHandler<ChildClickEventArgs> ChildClick;
		public event EventHandler<GroupExpandEventArgs> GroupExpand;
		public event EventHandler<GroupCollapseEventArgs> GroupCollapse;
		public IExpandableListAdapter ExpandableListAdapter => _adapter;
		public void SetOnGroupClickListener(IOnGroupClickListener l) => _groupListener = l;
		public void SetOnChildClickListener(IOnChildClickListener l) => _childListener = l;
		/// <summary>
		/// Indicator, indicator bounds and child divider settings are ignored here; Android draws
		/// them.
		/// </summary>
		public void SetGroupIndicator(Drawable d) { }
		public void SetChildIndicator(Drawable d) { }
		public void SetIndicatorBounds(int left, int right) { }
		public void SetChildDivider(Drawable d) { }

		public void SetAdapter(IExpandableListAdapter adapter)
		{
			if (_adapter != null && _observer != null) _adapter.UnregisterDataSetObserver(_observer);
			_adapter = adapter;
			if (_adapter != null) _adapter.RegisterDataSetObserver(_observer = new Observer(this));
			PopulateExpandable();
		}

		public bool IsGroupExpanded(int groupPosition) => _expanded.Contains(groupPosition);
		public bool ExpandGroup(int groupPosition) => ExpandGroup(groupPosition, false);
		public bool ExpandGroup(int groupPosition, bool animate)
		{
			if (!_expanded.Add(groupPosition)) return false;
			(_adapter as BaseExpandableListAdapter)?.OnGroupExpanded(groupPosition);
			GroupExpand?.Invoke(this, new GroupExpandEventArgs(groupPosition));
			PopulateExpandable();
			return true;
		}
		public bool CollapseGroup(int groupPosition)
		{
			if (!_expanded.Remove(groupPosition)) return false;
			(_adapter as BaseExpandableListAdapter)?.OnGroupCollapsed(groupPosition);
			GroupCollapse?.Invoke(this, new GroupCollapseEventArgs(groupPosition));
			PopulateExpandable();
			return true;
		}

		public static long GetPackedPositionForGroup(int groupPosition) => ((long)groupPosition & 0x7fffffff) << 32 | 0xffffffffL;
		public static long GetPackedPositionForChild(int groupPosition, int childPosition) => long.MinValue | ((long)groupPosition & 0x7fffffff) << 32 | (childPosition & 0xffffffffL);
		/// <summary>
		/// For the null packed position 0xFFFFFFFF this returns 0, whereas Android returns −1. As
		/// examples, group 2 packs to 0x00000002FFFFFFFF, and child 5 of group 2 packs to
		/// 0x8000000200000005.
		/// </summary>
		public static int GetPackedPositionGroup(long packed) => (int)((packed & 0x7fffffff00000000L) >> 32);
		public static int GetPackedPositionChild(long packed) => (packed & long.MinValue) == 0 ? -1 : (int)(packed & 0xffffffffL);
		public int GetFlatListPosition(long packedPosition) => _flat.IndexOf(packedPosition);
		public long GetExpandableListPosition(int flatListPosition) => flatListPosition >= 0 && flatListPosition < _flat.Count ? _flat[flatListPosition] : 0xffffffffL;

		internal override void Populate() { if (_adapter != null) PopulateExpandable(); else base.Populate(); }

		void PopulateExpandable()
		{
			RemoveAllViews();
			_flat.Clear();
			if (_adapter == null) return;
			for (int g = 0; g < _adapter.GroupCount; g++)
			{
				var expanded = _expanded.Contains(g);
				var gv = _adapter.GetGroupView(g, expanded, null, this);
				var group = g;
				AddView(gv);
				_flat.Add(GetPackedPositionForGroup(g));
				gv.SetOnClickListener(new View.ClickListener(v => ClickGroup(v, group)));
				if (!expanded) continue;
				var n = _adapter.GetChildrenCount(g);
				for (int c = 0; c < n; c++)
				{
					var cv = _adapter.GetChildView(g, c, c == n - 1, null, this);
					var child = c;
					AddView(cv);
					_flat.Add(GetPackedPositionForChild(g, c));
					cv.SetOnClickListener(new View.ClickListener(v => ClickChild(v, group, child)));
				}
			}
		}

		/// <summary>Taps a group row: listeners first, else it expands or collapses.</summary>
		public bool ClickGroup(View v, int groupPosition)
		{
			var id = _adapter.GetGroupId(groupPosition);
			if (GroupClick != null) { var a = new GroupClickEventArgs(true, this, v, groupPosition, id); GroupClick(this, a); if (a.Handled) return true; }
			else if (_groupListener != null && _groupListener.OnGroupClick(this, v, groupPosition, id)) return true;
			if (IsGroupExpanded(groupPosition)) CollapseGroup(groupPosition); else ExpandGroup(groupPosition);
			return true;
		}

		public bool ClickChild(View v, int groupPosition, int childPosition)
		{
			var id = _adapter.GetChildId(groupPosition, childPosition);
			if (ChildClick != null) { var a = new ChildClickEventArgs(true, this, v, groupPosition, childPosition, id); ChildClick(this, a); return a.Handled; }
			return _childListener?.OnChildClick(this, v, groupPosition, childPosition, id) ?? false;
		}
	}

	public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
	{
		protected AbsSpinner(Context context) : base(context) { }
		protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		internal override bool SelectsFirstItem => true;
		public void SetSelection(int position, bool animate) => SetSelection(position);
		public override void SetSelection(int position) { base.SetSelection(position); Populate(); }
		/// <summary>Only the selected item is shown.</summary>
		internal override void Populate()
		{
			RemoveAllViews();
			if (Adapter == null || SelectedItemPosition < 0 || SelectedItemPosition >= Adapter.Count) return;
			AddView(Adapter.GetView(SelectedItemPosition, null, this));
		}
		internal override int ChildToPosition(int childIndex) => SelectedItemPosition;
		internal override View ViewForPosition(int position) => position == SelectedItemPosition ? GetChildAt(0) : null;
	}

	public class Spinner : AbsSpinner
	{
		public Spinner(Context context) : base(context) { Clickable = true; }
		public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
		public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
		public Spinner(Context context, SpinnerMode mode) : base(context) { Clickable = true; }
		public Spinner(Context context, IAttributeSet attrs, int defStyleAttr, SpinnerMode mode) : base(context, attrs, defStyleAttr) { Clickable = true; }
		protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		/// <summary>
		/// The prompt, drop-down size and offsets, and popup background are stored or ignored, and
		/// no drop-down list is ever drawn.
		/// </summary>
		public string Prompt { get; set; }
		public int DropDownWidth { get; set; }
		public int DropDownVerticalOffset { get; set; }
		public int DropDownHorizontalOffset { get; set; }
		public GravityFlags Gravity { get; set; }
		public void SetPopupBackgroundResource(int resId) { }
		public void SetPopupBackgroundDrawable(Drawable d) { }
		/// <summary>A tap opens the choices; the host picks one with SetSelection.</summary>
		public override bool PerformClick() { base.PerformClick(); IsDropDownOpen = true; return true; }
		public bool IsDropDownOpen { get; private set; }
		public override void SetSelection(int position) { IsDropDownOpen = false; base.SetSelection(position); }
	}

	public class DatePicker : FrameLayout
	{
		public DatePicker(Context context) : base(context) { }
		public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public int Year { get; private set; } = DateTime.Today.Year;
		public int Month { get; private set; } = DateTime.Today.Month - 1;
		public int DayOfMonth { get; private set; } = DateTime.Today.Day;
		public long MinDate { get; set; }
		public long MaxDate { get; set; }
		public DateTime DateTime => new DateTime(Year, Month + 1, DayOfMonth);
		/// <summary>
		/// The date is not clamped to MinDate and MaxDate here, and no date-changed listener is
		/// called; Android's DatePicker does both.
		/// </summary>
		public void UpdateDate(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }
	}

	public class Toast : Java.Lang.Object
	{
		public Toast(Context context) { Context = context; }
		public Context Context { get; }
		public string Text { get; private set; }
		public ToastLength Duration { get; set; }
		public View View { get; set; }
		public GravityFlags Gravity { get; private set; }
		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };
		public static Toast MakeText(Context context, ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);
		public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);
		public void SetText(string s) => Text = s;
		public void SetText(int resId) => Text = Context.GetString(resId);
		public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) => Gravity = gravity;
		/// <summary>Recorded in StandInDevice.ShownToasts and written to stderr.</summary>
		public void Show()
		{
			StandInDevice.ShownToasts.Add(this);
			Console.Error.WriteLine("[toast] " + Text);
		}
		/// <summary>
		/// Cancel does nothing, and the toast stays in StandInDevice.ShownToasts.
		/// </summary>
		public void Cancel() { }
		public override string ToString() => Text;
	}

	/// <summary>A floating window showing a content view; open ones are listed in OpenPopups.</summary>
	public class PopupWindow : Java.Lang.Object
	{
		public interface IOnDismissListener : IJavaObject { void OnDismiss(); }
		public static List<PopupWindow> OpenPopups { get; } = new List<PopupWindow>();
		IOnDismissListener _dismissListener;

		public PopupWindow() { }
		public PopupWindow(Context context) { }
		public PopupWindow(Context context, IAttributeSet attrs) { }
		public PopupWindow(View contentView) { ContentView = contentView; }
		public PopupWindow(int width, int height) { Width = width; Height = height; }
		public PopupWindow(View contentView, int width, int height) { ContentView = contentView; Width = width; Height = height; }
		public PopupWindow(View contentView, int width, int height, bool focusable) : this(contentView, width, height) { Focusable = focusable; }
		protected PopupWindow(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public View ContentView { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public bool Focusable { get; set; }
		public bool OutsideTouchable { get; set; }
		public bool Touchable { get; set; } = true;
		public bool IsShowing { get; private set; }
		public int AnimationStyle { get; set; }
		public Drawable BackgroundDrawable { get; private set; }
		public View Anchor { get; private set; }
		public SoftInput SoftInputMode { get; set; }
		public int InputMethodMode { get; set; }
		public bool ClippingEnabled { get; set; } = true;
		public float Elevation { get; set; }
		public event EventHandler DismissEvent;

		public void SetBackgroundDrawable(Drawable background) => BackgroundDrawable = background;
		public void SetOnDismissListener(IOnDismissListener l) => _dismissListener = l;
		public void SetTouchInterceptor(View.IOnTouchListener l) { }
		public void SetWindowLayoutMode(int widthSpec, int heightSpec) { }
		/// <summary>
		/// Returns the full display height whatever the anchor; Android subtracts the anchor's
		/// position and the screen decorations.
		/// </summary>
		public int GetMaxAvailableHeight(View anchor) => (anchor?.Resources ?? StandInDevice.Application.Resources).DisplayMetrics.HeightPixels;
		public int GetMaxAvailableHeight(View anchor, int yOffset) => GetMaxAvailableHeight(anchor) - yOffset;

		public void ShowAsDropDown(View anchor) => ShowAsDropDown(anchor, 0, 0);
		/// <summary>
		/// The offsets and gravity are ignored; only the anchor is recorded, so no position exists
		/// to check.
		/// </summary>
		public void ShowAsDropDown(View anchor, int xoff, int yoff) { Anchor = anchor; Open(); }
		public void ShowAsDropDown(View anchor, int xoff, int yoff, GravityFlags gravity) { Anchor = anchor; Open(); }
		public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y) { Anchor = parent; Open(); }
		public void Update() { }
		public void Update(int width, int height) { Width = width; Height = height; }
		public void Update(View anchor, int width, int height) { Anchor = anchor; Width = width; Height = height; }
		/// <summary>
		/// The x and y arguments are ignored, and only the size is kept.
		/// </summary>
		public void Update(int x, int y, int width, int height) { Width = width; Height = height; }

		void Open()
		{
			if (IsShowing) return;
			IsShowing = true;
			OpenPopups.Add(this);
			ContentView?.DispatchAttached(true);
		}

		public virtual void Dismiss()
		{
			if (!IsShowing) return;
			IsShowing = false;
			OpenPopups.Remove(this);
			ContentView?.DispatchAttached(false);
			_dismissListener?.OnDismiss();
			DismissEvent?.Invoke(this, EventArgs.Empty);
		}
	}

	public class PopupMenu : Java.Lang.Object
	{
		public interface IOnMenuItemClickListener : IJavaObject { bool OnMenuItemClick(IMenuItem item); }
		public class MenuItemClickEventArgs : EventArgs
		{
			public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
			public bool Handled { get; set; }
			public IMenuItem Item { get; }
		}
		readonly MenuImpl _menu = new MenuImpl();
		public PopupMenu(Context context, View anchor) { Anchor = anchor; }
		public View Anchor { get; }
		public IMenu Menu => _menu;
		public bool IsShowing { get; private set; }
		public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
		public event EventHandler<DismissEventArgs> DismissEvent;
		public void Show() { IsShowing = true; if (!OpenMenus.Contains(this)) OpenMenus.Add(this); }
		public void Dismiss() { IsShowing = false; OpenMenus.Remove(this); DismissEvent?.Invoke(this, new DismissEventArgs(this)); }
		public static List<PopupMenu> OpenMenus { get; } = new List<PopupMenu>();
		/// <summary>Picks a menu item as a tap does.</summary>
		public bool ClickItem(IMenuItem item)
		{
			// With no MenuItemClick handler the result is still true, whereas Android's PopupMenu
			// reports false when no listener is set.
			var a = new MenuItemClickEventArgs(true, item);
			MenuItemClick?.Invoke(this, a);
			Dismiss();
			return a.Handled;
		}
		public class DismissEventArgs : EventArgs { public DismissEventArgs(PopupMenu menu) { Menu = menu; } public PopupMenu Menu { get; } }
	}
}

namespace Android.Support.V4.View
{
	public static class ViewCompat
	{
		public static void SetElevation(Android.Views.View view, float elevation) => view.Elevation = elevation;
		public static bool IsAttachedToWindow(Android.Views.View view) => view.IsAttachedToWindow;
		public static void PostInvalidateOnAnimation(Android.Views.View view) => view.PostInvalidateOnAnimation();
		public static bool CanScrollVertically(Android.Views.View view, int direction) => view.CanScrollVertically(direction);
	}
}

namespace Android.Support.V7.Widget
{
	using Android.Widget;

	/// <summary>A list whose adapter builds view holders; every item gets a holder and a child view.</summary>
	public class RecyclerView : ViewGroup
	{
		public abstract class Adapter : Java.Lang.Object
		{
			readonly List<AdapterDataObserver> _observers = new List<AdapterDataObserver>();
			protected Adapter() { }
			protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
			public abstract int ItemCount { get; }
			public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
			public abstract void OnBindViewHolder(ViewHolder holder, int position);
			public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);
			public virtual int GetItemViewType(int position) => 0;
			public virtual long GetItemId(int position) => NoId;
			public bool HasStableIds { get; set; }
			public virtual void OnViewRecycled(Java.Lang.Object holder) { }
			public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }
			public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }
			public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
			public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }
			public void RegisterAdapterDataObserver(AdapterDataObserver observer) => _observers.Add(observer);
			public void UnregisterAdapterDataObserver(AdapterDataObserver observer) => _observers.Remove(observer);
			void Changed() { foreach (var o in _observers.ToList()) o.OnChanged(); }
			public void NotifyDataSetChanged() => Changed();
			/// <summary>
			/// Every item notification rebuilds all items through OnChanged; Android updates only
			/// the affected range and can animate the change.
			/// </summary>
			public void NotifyItemChanged(int position) => Changed();
			public void NotifyItemChanged(int position, Java.Lang.Object payload) => Changed();
			public void NotifyItemRangeChanged(int positionStart, int itemCount) => Changed();
			public void NotifyItemInserted(int position) => Changed();
			public void NotifyItemRemoved(int position) => Changed();
			public void NotifyItemMoved(int fromPosition, int toPosition) => Changed();
			public void NotifyItemRangeInserted(int positionStart, int itemCount) => Changed();
			public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Changed();
		}

		public abstract class AdapterDataObserver : Java.Lang.Object
		{
			/// <summary>
			/// Only the whole-set change callback exists; Android's observer also gets range
			/// inserted, removed, moved and changed callbacks.
			/// </summary>
			public virtual void OnChanged() { }
		}

		public abstract class ViewHolder : Java.Lang.Object
		{
			protected ViewHolder(Android.Views.View itemView) { ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null"); }
			protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
			public Android.Views.View ItemView { get; set; }
			public int AdapterPosition { get; internal set; } = NoPosition;
			public int LayoutPosition => AdapterPosition;
			[Obsolete] public int Position => AdapterPosition;
			public int OldPosition => NoPosition;
			public long ItemId { get; internal set; } = NoId;
			public int ItemViewType { get; internal set; }
			public bool IsRecyclable { get; private set; } = true;
			public void SetIsRecyclable(bool recyclable) => IsRecyclable = recyclable;
		}

		public abstract class LayoutManager : Java.Lang.Object
		{
			protected LayoutManager() { }
			protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
			public abstract LayoutParams GenerateDefaultLayoutParams();
			public RecyclerView RecyclerView { get; internal set; }
			public virtual bool CanScrollVertically() => true;
			public virtual bool CanScrollHorizontally() => false;
			/// <summary>
			/// Does nothing by default, so RecyclerView.ScrollToPosition and SmoothScrollToPosition
			/// only scroll when a subclass overrides it; Android's layout managers scroll to the
			/// item.
			/// </summary>
			public virtual void ScrollToPosition(int position) { }
			public int ChildCount => RecyclerView?.ChildCount ?? 0;
			public Android.Views.View GetChildAt(int index) => RecyclerView?.GetChildAt(index);
			public virtual Android.Views.View FindViewByPosition(int position)
			{
				for (int i = 0; i < ChildCount; i++) { var c = GetChildAt(i); if (RecyclerView.GetChildAdapterPosition(c) == position) return c; }
				return null;
			}
			public int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;
			public virtual bool AutoMeasureEnabled { get; set; }
			/// <summary>Sizes the RecyclerView; by default its children are stacked top to bottom.</summary>
			public virtual void OnMeasure(Recycler recycler, State state, int widthSpec, int heightSpec) => ListView.LinearMeasure(RecyclerView, widthSpec, heightSpec);
			public virtual void OnLayoutChildren(Recycler recycler, State state) => ListView.LinearLayoutChildren(RecyclerView);
			public void SetMeasuredDimension(int widthSize, int heightSize) => RecyclerView.SetMeasured(widthSize, heightSize);
		}

		/// <summary>Every item keeps its view here (no recycling), so the recycler holds nothing.</summary>
		public sealed class Recycler : Java.Lang.Object { internal Recycler() { } }

		public abstract class ItemDecoration : Java.Lang.Object
		{
			protected ItemDecoration() { }
			protected ItemDecoration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
			public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
			public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state) { }
			public virtual void GetItemOffsets(Rect outRect, Android.Views.View view, RecyclerView parent, State state) { }
		}

		public abstract class OnScrollListener : Java.Lang.Object
		{
			public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
			public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
		}

		public class State : Java.Lang.Object
		{
			internal State(int count) { ItemCount = count; }
			public int ItemCount { get; }
			/// <summary>
			/// There is never a pre-layout pass, and no structure change is ever reported.
			/// </summary>
			public bool IsPreLayout => false;
			public bool DidStructureChange() => false;
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
			public LayoutParams(MarginLayoutParams source) : base(source) { }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
			public LayoutParams(LayoutParams source) : base(source) { }
			protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
			internal ViewHolder Holder;
			public int ViewAdapterPosition => Holder?.AdapterPosition ?? NoPosition;
			public int ViewLayoutPosition => ViewAdapterPosition;
			public bool IsItemChanged => false;
			public bool IsItemRemoved => false;
		}

		public const int NoPosition = -1;
		public const long NoId = -1;
		public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;

		sealed class Observer : AdapterDataObserver
		{
			readonly RecyclerView _v;
			public Observer(RecyclerView v) { _v = v; }
			public override void OnChanged() => _v.Populate();
		}

		Adapter _adapter;
		Observer _observer;
		LayoutManager _layout;
		readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
		readonly List<OnScrollListener> _scrollListeners = new List<OnScrollListener>();
		readonly List<ViewHolder> _holders = new List<ViewHolder>();

		public RecyclerView(Context context) : base(context) { }
		public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
		protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Adapter GetAdapter() => _adapter;
		public virtual void SetAdapter(Adapter adapter)
		{
			if (_adapter != null) { _adapter.UnregisterAdapterDataObserver(_observer); _adapter.OnDetachedFromRecyclerView(this); }
			_adapter = adapter;
			if (_adapter != null) { _adapter.RegisterAdapterDataObserver(_observer = new Observer(this)); _adapter.OnAttachedToRecyclerView(this); }
			Populate();
		}
		public LayoutManager GetLayoutManager() => _layout;
		public virtual void SetLayoutManager(LayoutManager layout) { _layout = layout; if (layout != null) layout.RecyclerView = this; Populate(); }
		public bool HasFixedSize { get; private set; }
		public void SetHasFixedSize(bool hasFixedSize) => HasFixedSize = hasFixedSize;
		public bool NestedScrollingEnabled { get; set; } = true;
		public void AddItemDecoration(ItemDecoration decor) { _decorations.Add(decor); Invalidate(); }
		public void AddItemDecoration(ItemDecoration decor, int index) { _decorations.Insert(index < 0 ? _decorations.Count : index, decor); Invalidate(); }
		public void RemoveItemDecoration(ItemDecoration decor) => _decorations.Remove(decor);
		public int ItemDecorationCount => _decorations.Count;
		public void AddOnScrollListener(OnScrollListener l) => _scrollListeners.Add(l);
		public void RemoveOnScrollListener(OnScrollListener l) => _scrollListeners.Remove(l);
		public void ClearOnScrollListeners() => _scrollListeners.Clear();
		/// <summary>
		/// Always idle, and the stored scroll listeners are never called, since nothing here
		/// scrolls by touch.
		/// </summary>
		public int ScrollState => ScrollStateIdle;
		public void ScrollToPosition(int position) => _layout?.ScrollToPosition(position);
		public void SmoothScrollToPosition(int position) => ScrollToPosition(position);
		public void SmoothScrollBy(int dx, int dy) => ScrollBy(dx, dy);
		public void StopScroll() { }
		public bool IsComputingLayout => false;
		public int GetChildAdapterPosition(Android.Views.View child) => (child.LayoutParameters as LayoutParams)?.ViewAdapterPosition ?? NoPosition;
		public int GetChildLayoutPosition(Android.Views.View child) => GetChildAdapterPosition(child);
		public long GetChildItemId(Android.Views.View child) => (child.LayoutParameters as LayoutParams)?.Holder?.ItemId ?? NoId;
		public ViewHolder GetChildViewHolder(Android.Views.View child) => (child.LayoutParameters as LayoutParams)?.Holder;
		public ViewHolder FindViewHolderForAdapterPosition(int position) => _holders.FirstOrDefault(h => h.AdapterPosition == position);
		public ViewHolder FindViewHolderForLayoutPosition(int position) => FindViewHolderForAdapterPosition(position);
		public ViewHolder FindViewHolderForItemId(long id) => _holders.FirstOrDefault(h => h.ItemId == id);
		public Android.Views.View FindChildViewUnder(float x, float y)
		{
			for (int i = ChildCount - 1; i >= 0; i--) { var c = GetChildAt(i); if (x >= c.Left && x < c.Right && y >= c.Top && y < c.Bottom) return c; }
			return null;
		}
		public void InvalidateItemDecorations() => Invalidate();

		/// <summary>Creates and binds a holder for every adapter position.</summary>
		internal void Populate()
		{
			RemoveAllViews();
			_holders.Clear();
			if (_adapter == null || _layout == null) return;
			for (int i = 0; i < _adapter.ItemCount; i++)
			{
				var type = _adapter.GetItemViewType(i);
				var holder = _adapter.OnCreateViewHolder(this, type);
				holder.ItemViewType = type;
				holder.AdapterPosition = i;
				holder.ItemId = _adapter.GetItemId(i);
				var lp = holder.ItemView.LayoutParameters as LayoutParams ?? (holder.ItemView.LayoutParameters != null ? new LayoutParams(holder.ItemView.LayoutParameters) : _layout.GenerateDefaultLayoutParams());
				lp.Holder = holder;
				holder.ItemView.LayoutParameters = lp;
				// Payloads are always empty, so partial binds never happen.
				_adapter.OnBindViewHolder(holder, i, new List<Java.Lang.Object>());
				if (holder.ItemView.Parent is ViewGroup g) g.RemoveView(holder.ItemView);
				AddView(holder.ItemView, lp);
				_holders.Add(holder);
				// OnViewAttachedToWindow is called right after adding, whether or not the list is
				// attached to a window; OnViewRecycled and OnViewDetachedFromWindow are never
				// called.
				_adapter.OnViewAttachedToWindow(holder);
			}
		}

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => _layout?.GenerateDefaultLayoutParams() ?? new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			if (_layout != null) _layout.OnMeasure(_recycler, new State(_adapter?.ItemCount ?? 0), widthMeasureSpec, heightMeasureSpec);
			else ListView.LinearMeasure(this, widthMeasureSpec, heightMeasureSpec);
		}
		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			if (_layout != null) _layout.OnLayoutChildren(_recycler, new State(_adapter?.ItemCount ?? 0));
			else ListView.LinearLayoutChildren(this);
		}
		readonly Recycler _recycler = new Recycler();

		public override void Draw(Canvas c)
		{
			var state = new State(_adapter?.ItemCount ?? 0);
			// GetItemOffsets is never called, so decorations draw but add no spacing around items,
			// unlike Android.
			foreach (var d in _decorations) d.OnDraw(c, this, state);
			base.Draw(c);
			foreach (var d in _decorations) d.OnDrawOver(c, this, state);
		}
	}

	public class GridLayout : Android.Widget.GridLayout
	{
		public GridLayout(Context context) : base(context) { }
		public GridLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected GridLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}
}

namespace Android.Widget
{
	public class GridLayout : ViewGroup
	{
		public new class LayoutParams : MarginLayoutParams
		{
			public Spec RowSpec, ColumnSpec;
			public LayoutParams() : base(WrapContent, WrapContent) { }
			public LayoutParams(Spec rowSpec, Spec columnSpec) : this() { RowSpec = rowSpec; ColumnSpec = columnSpec; }
			public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
			public void SetGravity(GravityFlags gravity) { }
		}
		public class Spec : Java.Lang.Object { internal Spec(int start, int size, float weight) { Start = start; Size = size; Weight = weight; } public int Start { get; } public int Size { get; } public float Weight { get; } }
		public static readonly int Undefined = int.MinValue;
		public static Spec InvokeSpec(int start) => new Spec(start, 1, 0);
		public static Spec InvokeSpec(int start, int size) => new Spec(start, size, 0);
		public static Spec InvokeSpec(int start, float weight) => new Spec(start, 1, weight);
		public static Spec InvokeSpec(int start, int size, float weight) => new Spec(start, size, weight);

		public GridLayout(Context context) : base(context) { }
		public GridLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected GridLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		/// <summary>
		/// Counts, specs and weights are only stored; this GridLayout has no measuring or layout of
		/// its own, unlike Android's GridLayout.
		/// </summary>
		public int ColumnCount { get; set; } = Undefined;
		public int RowCount { get; set; } = Undefined;
		public bool UseDefaultMargins { get; set; }
		public void SetColumnCount(int count) => ColumnCount = count;
		public void SetRowCount(int count) => RowCount = count;
		public int Orientation { get; set; }
		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams();
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
	}
}

namespace Android.Support.V4.Widget
{
	/// <summary>
	/// Derives from ScrollView here, while Android's NestedScrollView derives from FrameLayout;
	/// nested scrolling is not modelled.
	/// </summary>
	public class NestedScrollView : Android.Widget.ScrollView
	{
		public NestedScrollView(Context context) : base(context) { }
		public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected NestedScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}
}
