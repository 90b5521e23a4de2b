// Stands in for MvvmCross (MvvmCross 6) Android binding contexts (MvvmCross.Platforms.Android.Binding.
// BindingContext, MvvmCross.Platforms.Android.Views, MvvmCross.Platforms.Android.Binding.Context) on
// top of the Android stand-in (stubs/Android): BindingInflate inflates a layout through a clone of the
// holder's LayoutInflater whose factory resolves MvvmCross/custom view tags and collects each view's
// "MvxBind" attribute; once the layout is built those texts become bindings in the context.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.Context;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    using Context = global::Android.Content.Context;

    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }
        View BindingInflate(int resourceId, ViewGroup viewGroup);
        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToParent);
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        readonly Context _context;

        static MvxAndroidBindingContext() => MvxAndroidBindingBuilder.EnsureRegistered();

        public MvxAndroidBindingContext(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null)
            : base(source)
        {
            _context = context;
            LayoutInflaterHolder = layoutInflaterHolder;
        }

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }

        /// <summary>Inflates as LayoutInflater.Inflate(resourceId, viewGroup) does, binding the MvxBind attributes.</summary>
        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup) => BindingInflate(resourceId, viewGroup, viewGroup != null);

        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToParent)
        {
            var inflater = LayoutInflaterHolder.LayoutInflater;
            var clone = inflater.CloneInContext(_context ?? inflater.Context);
            var factory = new MvxBindingLayoutInflaterFactory(clone, clone.Factory2, clone.Factory);
            clone.Factory = null;
            clone.Factory2 = factory;
            View view;
            using (MvxAndroidBindingContextHelpers.Push(this))
                view = clone.Inflate(resourceId, viewGroup, attachToParent);
            foreach (var (target, text) in factory.BindingTexts)
            {
                try
                {
                    foreach (var description in MvxBindingDescriptionParser.Parse(text))
                        RegisterBinding(target, new MvxFullBinding(target, description));
                }
                catch (FormatException ex)
                {
                    MvxBindingLog.Error("Invalid MvxBind on {0}: {1}", target.GetType().Name, ex.Message);
                }
            }
            return view;
        }
    }

    public static class MvxAndroidBindingContextHelpers
    {
        [ThreadStatic] static IMvxAndroidBindingContext _current;

        /// <summary>The context whose layout is being inflated on this thread (adapters of inflated lists take it), or null.</summary>
        public static IMvxAndroidBindingContext Current() => _current;

        internal static IDisposable Push(IMvxAndroidBindingContext context) => new Scope(context);

        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup) =>
            ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup);

        sealed class Scope : IDisposable
        {
            readonly IMvxAndroidBindingContext _previous = _current;
            public Scope(IMvxAndroidBindingContext context) { _current = context; }
            public void Dispose() => _current = _previous;
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.Context
{
    using Context = global::Android.Content.Context;

    /// <summary>Layout factory used by BindingInflate: creates views whose tag the plain inflater cannot
    /// resolve (e.g. "MvxListView", "Mvx.MvxSpinner", custom views from the view assemblies) and records
    /// the MvxBind text of each view.</summary>
    public class MvxBindingLayoutInflaterFactory : Java.Lang.Object, LayoutInflater.IFactory2
    {
        readonly LayoutInflater _inflater;
        readonly LayoutInflater.IFactory2 _inner2;
        readonly LayoutInflater.IFactory _inner;

        public MvxBindingLayoutInflaterFactory(LayoutInflater inflater, LayoutInflater.IFactory2 inner2, LayoutInflater.IFactory inner)
        {
            _inflater = inflater;
            _inner2 = inner2;
            _inner = inner;
        }

        public List<(View view, string text)> BindingTexts { get; } = new List<(View, string)>();

        public View OnCreateView(string name, Context context, IAttributeSet attrs) => OnCreateView(null, name, context, attrs);

        public View OnCreateView(View parent, string name, Context context, IAttributeSet attrs)
        {
            var view = _inner2?.OnCreateView(parent, name, context, attrs) ?? _inner?.OnCreateView(name, context, attrs);
            var bind = attrs?.GetAttributeValue(null, "MvxBind");
            if (view == null)
            {
                var type = MvxAndroidBindingBuilder.ResolveViewType(name);
                bool plainAndroid = type != null && !name.Contains(".") && type.Namespace != null && type.Namespace.StartsWith("Android.");
                if (type != null && (!plainAndroid || bind != null)) view = _inflater.CreateView(type.FullName, null, attrs);
                else if (type == null && bind != null && name.Contains(".")) view = _inflater.CreateView(name, null, attrs);
            }
            if (view != null && bind != null) BindingTexts.Add((view, bind));
            return view;
        }
    }
}

namespace MvvmCross.Platforms.Android.Views
{
    public class MvxSimpleLayoutInflaterHolder : IMvxLayoutInflaterHolder
    {
        public MvxSimpleLayoutInflaterHolder(LayoutInflater layoutInflater) { LayoutInflater = layoutInflater; }
        public LayoutInflater LayoutInflater { get; }
    }

    /// <summary>The base context of a bound activity, carrying the activity as binding context owner.</summary>
    public class MvxContextWrapper : ContextWrapper
    {
        protected MvxContextWrapper(Context @base, IMvxBindingContextOwner bindingContextOwner) : base(@base)
        {
            BindingContextOwner = bindingContextOwner;
        }

        public IMvxBindingContextOwner BindingContextOwner { get; }

        /// <summary>
        /// Unlike MvvmCross, whose MvxContextWrapper also overrides GetSystemService to hand out a
        /// LayoutInflater that binds MvxBind attributes, this stub only wraps the context and keeps
        /// the owner; views inflated through the wrapped context get no bindings here unless they
        /// go through BindingInflate.
        /// </summary>
        public static ContextWrapper Wrap(Context @base, IMvxBindingContextOwner bindingContextOwner) => new MvxContextWrapper(@base, bindingContextOwner);
    }
}
