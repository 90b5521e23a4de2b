// Stands in for MvvmCross (MvvmCross 6) Android bindable views (MvvmCross.Platforms.Android.Binding.
// Views) on top of the Android stand-in: MvxAdapter shows an ItemsSource (following
// INotifyCollectionChanged) with one MvxListItemView per item, inflated from the item template and
// bound to the item; MvxSpinner, MvxListView and MvxGridView carry such an adapter, read the
// MvxItemTemplate / MvxDropDownItemTemplate layout attributes, and the lists run their ItemClick /
// ItemLongClick commands with the tapped item.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.WeakSubscription;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    using Context = global::Android.Content.Context;

    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }

    public interface IMvxAdapter : IListAdapter, ISpinnerAdapter
    {
        IEnumerable ItemsSource { get; set; }
        int ItemTemplateId { get; set; }
        int DropDownItemTemplateId { get; set; }
        object GetRawItem(int position);
        int GetPosition(object value);
    }

    public interface IMvxListItemView : IMvxDataConsumer, IMvxBindingContextOwner
    {
        int TemplateId { get; }
        View Content { get; }
    }

    public class MvxAdapter : BaseAdapter, IMvxAdapter
    {
        readonly EventHandler _collectionChangedHandler;
        IEnumerable _itemsSource;
        IDisposable _subscription;

        public MvxAdapter(Context context) : this(context, MvxAndroidBindingContextHelpers.Current()) { }

        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            Context = context;
            BindingContext = bindingContext ?? new MvxAndroidBindingContext(context, new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(context)));
            _collectionChangedHandler = (s, e) => MvxBindingServices.Dispatcher.RequestMainThreadAction(NotifyDataSetChanged);
        }

        public MvxAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            _collectionChangedHandler = (s, e) => MvxBindingServices.Dispatcher.RequestMainThreadAction(NotifyDataSetChanged);
        }

        protected Context Context { get; }

        protected IMvxAndroidBindingContext BindingContext { get; }

        public int ItemTemplateId { get; set; }

        public int DropDownItemTemplateId { get; set; }

        public virtual IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                // Assigning the same collection instance again returns at once, so the list never
                // reloads; MvvmCross's adapter has a ReloadOnAllItemsSourceSets switch to reload
                // in that case, which this stub lacks.
                if (ReferenceEquals(_itemsSource, value)) return;
                _subscription?.Dispose();
                _subscription = null;
                _itemsSource = value;
                if (value is System.Collections.Specialized.INotifyCollectionChanged observable)
                    _subscription = observable.WeakSubscribe("CollectionChanged", _collectionChangedHandler);
                NotifyDataSetChanged();
            }
        }

        public override int Count => _itemsSource == null ? 0 : _itemsSource is ICollection c ? c.Count : _itemsSource.Cast<object>().Count();

        public virtual object GetRawItem(int position) => _itemsSource is IList list ? list[position] : _itemsSource?.Cast<object>().ElementAt(position);

        /// <summary>The index of the item (by Equals) in ItemsSource, or -1.</summary>
        public virtual int GetPosition(object value)
        {
            int i = 0;
            foreach (var item in _itemsSource ?? new object[0])
            {
                if (Equals(item, value)) return i;
                i++;
            }
            return -1;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            var item = GetRawItem(position);
            return item as Java.Lang.Object ?? new JavaHolder(item);
        }

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent, ItemTemplateId);

        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent, DropDownItemTemplateId);

        protected virtual View GetView(int position, View convertView, ViewGroup parent, int templateId) =>
            _itemsSource == null ? null : GetBindableView(convertView, GetRawItem(position), parent, templateId);

        /// <summary>Reuses convertView when it is an item view of the same template; with no template the
        /// item's text is shown in a TextView.</summary>
        protected virtual View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            if (templateId == 0)
            {
                // With no template, a bare TextView is created in code, where MvvmCross inflates
                // its simple item layout (SimpleViewLayoutId) and puts the item's text into it.
                var text = convertView as TextView ?? new TextView(Context);
                text.Text = dataContext?.ToString();
                return text;
            }
            if (convertView is IMvxListItemView existing && existing.TemplateId == templateId)
            {
                BindBindableView(dataContext, existing);
                return convertView;
            }
            var view = CreateBindableView(dataContext, parent, templateId);
            BindBindableView(dataContext, view);
            return view as View;
        }

        protected virtual IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId) =>
            new MvxListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);

        protected virtual void BindBindableView(object source, IMvxListItemView viewToUse) => viewToUse.DataContext = source;

        protected override void Dispose(bool disposing)
        {
            if (disposing) { _subscription?.Dispose(); _subscription = null; }
            base.Dispose(disposing);
        }
    }

    /// <summary>One row: the template inflated (and bound) in its own binding context, with the row item as data context.</summary>
    public class MvxListItemView : FrameLayout, IMvxListItemView
    {
        public MvxListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(context)
        {
            TemplateId = templateId;
            BindingContext = new MvxAndroidBindingContext(context, layoutInflaterHolder, dataContext);
            Content = AndroidBindingContext.BindingInflate(templateId, parent, false);
            AddView(Content);
        }

        public IMvxBindingContext BindingContext { get; set; }

        protected IMvxAndroidBindingContext AndroidBindingContext => (IMvxAndroidBindingContext)BindingContext;

        public virtual object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public int TemplateId { get; }

        public View Content { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) BindingContext?.ClearAllBindings();
            base.Dispose(disposing);
        }
    }

    static class MvxListViewHelpers
    {
        public static int TemplateId(IAttributeSet attrs, string name)
        {
            var value = attrs?.GetAttributeValue(null, name);
            return value == null ? 0 : global::Android.Content.Res.ResourceRegistry.ResolveReference(value);
        }

        /// <summary>A new adapter takes over the items and templates of the one it replaces.</summary>
        public static void CarryOver(IMvxAdapter existing, IMvxAdapter value)
        {
            // This stub fills in only a zero template id or a null ItemsSource on the new adapter
            // and keeps any values it already has, while MvvmCross's Adapter setter overwrites the
            // new adapter's values with the old adapter's.
            if (existing == null || value == null || ReferenceEquals(existing, value)) return;
            if (value.ItemTemplateId == 0) value.ItemTemplateId = existing.ItemTemplateId;
            if (value.DropDownItemTemplateId == 0) value.DropDownItemTemplateId = existing.DropDownItemTemplateId;
            if (value.ItemsSource == null) value.ItemsSource = existing.ItemsSource;
        }

        public static void Execute(ICommand command, IMvxAdapter adapter, int position)
        {
            var item = adapter?.GetRawItem(position);
            // A null item is still passed to CanExecute and Execute here, while MvvmCross's list
            // and grid skip the command when the item at that position is null.
            if (command != null && command.CanExecute(item)) command.Execute(item);
        }
    }

    /// <summary>
    /// This stub has no HandleItemSelected command, which the MvvmCross spinner runs with the
    /// selected item.
    /// </summary>
    public class MvxSpinner : Spinner
    {
        public MvxSpinner(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context)) { }

        public MvxSpinner(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs)
        {
            adapter.ItemTemplateId = MvxListViewHelpers.TemplateId(attrs, "MvxItemTemplate");
            adapter.DropDownItemTemplateId = MvxListViewHelpers.TemplateId(attrs, "MvxDropDownItemTemplate");
            Adapter = adapter;
        }

        protected MvxSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new IMvxAdapter Adapter
        {
            get => base.Adapter as IMvxAdapter;
            set
            {
                MvxListViewHelpers.CarryOver(Adapter, value);
                base.Adapter = value;
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter?.ItemTemplateId ?? 0;
            set => Adapter.ItemTemplateId = value;
        }

        public int DropDownItemTemplateId
        {
            get => Adapter?.DropDownItemTemplateId ?? 0;
            set => Adapter.DropDownItemTemplateId = value;
        }
    }

    public class MvxListView : ListView
    {
        public MvxListView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context)) { }

        public MvxListView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs)
        {
            if (adapter != null)
            {
                adapter.ItemTemplateId = MvxListViewHelpers.TemplateId(attrs, "MvxItemTemplate");
                Adapter = adapter;
            }
            base.ItemClick += (s, e) => MvxListViewHelpers.Execute(ItemClick, Adapter, e.Position);
            base.ItemLongClick += (s, e) => MvxListViewHelpers.Execute(ItemLongClick, Adapter, e.Position);
        }

        protected MvxListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new IMvxAdapter Adapter
        {
            get => base.Adapter as IMvxAdapter;
            set
            {
                MvxListViewHelpers.CarryOver(Adapter, value);
                base.Adapter = value;
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter?.ItemTemplateId ?? 0;
            set => Adapter.ItemTemplateId = value;
        }

        public new ICommand ItemClick { get; set; }

        public new ICommand ItemLongClick { get; set; }
    }

    public class MvxGridView : GridView
    {
        public MvxGridView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context)) { }

        public MvxGridView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs)
        {
            if (adapter != null)
            {
                adapter.ItemTemplateId = MvxListViewHelpers.TemplateId(attrs, "MvxItemTemplate");
                Adapter = adapter;
            }
            base.ItemClick += (s, e) => MvxListViewHelpers.Execute(ItemClick, Adapter, e.Position);
            base.ItemLongClick += (s, e) => MvxListViewHelpers.Execute(ItemLongClick, Adapter, e.Position);
        }

        protected MvxGridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new IMvxAdapter Adapter
        {
            get => base.Adapter as IMvxAdapter;
            set
            {
                MvxListViewHelpers.CarryOver(Adapter, value);
                base.Adapter = value;
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter?.ItemTemplateId ?? 0;
            set => Adapter.ItemTemplateId = value;
        }

        public new ICommand ItemClick { get; set; }

        public new ICommand ItemLongClick { get; set; }
    }
}

namespace MvvmCross.Binding.Droid.Views
{
    /// <summary>The grid view under its MvvmCross 5 namespace, still imported by some app files.</summary>
    public class MvxGridView : MvvmCross.Platforms.Android.Binding.Views.MvxGridView
    {
        public MvxGridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
