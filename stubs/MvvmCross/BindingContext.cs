// Stands in for MvvmCross (MvvmCross 6) binding contexts and fluent binding sets
// (MvvmCross.Binding.BindingContext): a context holds the data context and its bindings (setting the
// data context rebinds them all); CreateBindingSet<TView, TViewModel>().Bind(view).For(...).To(...)
// .WithConversion(...).OneWay()/TwoWay()/OneTime() collects descriptions that Apply() turns into
// bindings in the owner's context; AddBindings parses a text binding ("Target Source, Converter=...").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings;
using MvvmCross.Converters;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext : IMvxDataConsumer
    {
        event EventHandler DataContextChanged;

        /// <summary>Gives the binding the current data context and keeps it until cleared.</summary>
        void RegisterBinding(object target, IMvxUpdateableBinding binding);

        void ClearBindings(object target);

        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        readonly List<KeyValuePair<object, IMvxUpdateableBinding>> _bindings = new List<KeyValuePair<object, IMvxUpdateableBinding>>();
        object _dataContext;

        public MvxBindingContext() { }

        public MvxBindingContext(object dataContext) { _dataContext = dataContext; }

        public event EventHandler DataContextChanged;

        public object DataContext
        {
            get => _dataContext;
            set
            {
                if (ReferenceEquals(_dataContext, value)) return;
                _dataContext = value;
                List<KeyValuePair<object, IMvxUpdateableBinding>> bindings;
                lock (_bindings) bindings = _bindings.ToList();
                foreach (var b in bindings) b.Value.DataContext = value;
                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void RegisterBinding(object target, IMvxUpdateableBinding binding)
        {
            binding.DataContext = _dataContext;
            lock (_bindings) _bindings.Add(new KeyValuePair<object, IMvxUpdateableBinding>(target, binding));
        }

        public void ClearBindings(object target)
        {
            List<KeyValuePair<object, IMvxUpdateableBinding>> removed;
            lock (_bindings)
            {
                removed = _bindings.Where(b => ReferenceEquals(b.Key, target)).ToList();
                _bindings.RemoveAll(b => ReferenceEquals(b.Key, target));
            }
            foreach (var b in removed) b.Value.Dispose();
        }

        public void ClearAllBindings()
        {
            List<KeyValuePair<object, IMvxUpdateableBinding>> removed;
            lock (_bindings)
            {
                removed = _bindings.ToList();
                _bindings.Clear();
            }
            foreach (var b in removed) b.Value.Dispose();
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget self)
            where TTarget : class, IMvxBindingContextOwner =>
            new MvxFluentBindingDescriptionSet<TTarget, TSource>(self);

        /// <summary>Binds the target by a text description such as "Text Name; Visible IsShown, Converter=Not".</summary>
        public static void AddBindings(this IMvxBindingContextOwner view, object target, string bindingText, object clearKey = null)
        {
            foreach (var description in MvxBindingDescriptionParser.Parse(bindingText))
                view.BindingContext.RegisterBinding(clearKey ?? target, new MvxFullBinding(target, description));
        }
    }

    public interface IMvxApplicable
    {
        void Apply();
    }

    /// <summary>Disposing the set applies it.</summary>
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> : IDisposable where TOwningTarget : class, IMvxBindingContextOwner
    {
        readonly TOwningTarget _owner;
        readonly List<IMvxApplicable> _pending = new List<IMvxApplicable>();

        public MvxFluentBindingDescriptionSet(TOwningTarget bindingContextOwner) { _owner = bindingContextOwner; }

        /// <summary>Binds the owner itself.</summary>
        public MvxFluentBindingDescription<TOwningTarget, TSource> Bind() => Bind(_owner);

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(_owner, childTarget);
            _pending.Add(description);
            return description;
        }

        /// <summary>Makes the bindings described so far in the owner's binding context.</summary>
        public void Apply()
        {
            var pending = _pending.ToList();
            _pending.Clear();
            foreach (var d in pending) d.Apply();
        }

        public void Dispose() => Apply();
    }

    public class MvxFluentBindingDescription<TTarget, TSource> : IMvxApplicable where TTarget : class
    {
        readonly IMvxBindingContextOwner _owner;
        readonly TTarget _target;
        readonly MvxBindingDescription _description = new MvxBindingDescription();

        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
        {
            _owner = owner;
            _target = target;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            _description.TargetName = targetPropertyName;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath)
        {
            _description.TargetName = MemberPath(targetPropertyPath);
            return this;
        }

        /// <summary>A property path, or an expression such as "A && Not(B)" or "Name + ' (' + Mail + ')'".</summary>
        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePath)
        {
            MvxBindingDescriptionParser.ParseSource(sourcePath, _description);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            _description.Source = new MvxPathSourceStepDescription { SourcePropertyPath = MemberPath(sourceProperty) };
            return this;
        }

        /// <summary>Binds to a path of a source typed otherwise than the set's (the data context is the same).</summary>
        public MvxFluentBindingDescription<TTarget, TSource> To<TOtherSource>(Expression<Func<TOtherSource, object>> sourceProperty)
        {
            _description.Source = new MvxPathSourceStepDescription { SourcePropertyPath = MemberPath(sourceProperty) };
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            _description.Converter = null;
            _description.ConverterName = converterName;
            _description.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            _description.Converter = converter;
            _description.ConverterName = null;
            _description.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithFallback(object fallback)
        {
            _description.FallbackValue = fallback;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Mode(MvxBindingMode mode)
        {
            _description.Mode = mode;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> OneWay() => Mode(MvxBindingMode.OneWay);
        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() => Mode(MvxBindingMode.TwoWay);
        public MvxFluentBindingDescription<TTarget, TSource> OneTime() => Mode(MvxBindingMode.OneTime);
        public MvxFluentBindingDescription<TTarget, TSource> OneWayToSource() => Mode(MvxBindingMode.OneWayToSource);

        void IMvxApplicable.Apply()
        {
            if (_description.TargetName == null)
            {
                if (!MvxBindingServices.DefaultNames.TryLookup(_target.GetType(), out var name))
                {
                    MvxBindingLog.Warning("Unable to bind: no default target property for {0}", _target.GetType().Name);
                    return;
                }
                _description.TargetName = name;
            }
            _owner.BindingContext.RegisterBinding(_target, new MvxFullBinding(_target, _description));
        }

        /// <summary>"A.B" from x => x.A.B (boxing conversions skipped); "" for x => x.</summary>
        static string MemberPath(LambdaExpression expression)
        {
            var names = new List<string>();
            // Only member accesses and conversions are walked, so an indexer such as x =>
            // x.Items[0] throws ArgumentException in this stub, while MvvmCross's property
            // expression parser turns it into an indexed path.
            var e = expression.Body;
            while (true)
            {
                if (e is UnaryExpression u && (u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked)) e = u.Operand;
                else if (e is MemberExpression m) { names.Insert(0, m.Member.Name); e = m.Expression; }
                else if (e is ParameterExpression) return string.Join(".", names);
                else throw new ArgumentException("Only property paths can be bound: " + expression);
            }
        }
    }
}
