// Stands in for MvvmCross (MvvmCross 6) binding targets: the target binding bases
// (MvvmCross.Binding.Bindings.Target), the property target that sets a view property by reflection
// and, when the view has a "<Property>Changed" event, reports changes back (two-way by default), the
// registry of custom target bindings by view type and name and the default target names per view
// type (MvvmCross.Binding.Bindings.Target.Construction, MvvmCross.Binding.Binders), and the
// MvxSetToNullAfterBinding attribute (MvvmCross.Binding.Attributes).
using System;
using System.Collections.Generic;
using System.Reflection;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Source;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.WeakSubscription;

namespace MvvmCross.Binding.Attributes
{
    /// <summary>A bound view property so marked is set to null when its binding is cleared.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class MvxSetToNullAfterBindingAttribute : Attribute { }
}

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value) { Value = value; }
        public object Value { get; }
    }

    public interface IMvxTargetBinding : IMvxBinding
    {
        Type TargetType { get; }
        MvxBindingMode DefaultMode { get; }
        void SetValue(object value);
        void SubscribeToEvents();
        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
    }

    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        readonly WeakReference _target;

        protected MvxTargetBinding(object target) { _target = new WeakReference(target); }

        /// <summary>The bound view; held weakly, null once collected.</summary>
        protected object Target => _target.Target;

        public abstract Type TargetType { get; }
        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;
        public abstract void SetValue(object value);
        public virtual void SubscribeToEvents() { }

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        protected virtual void FireValueChanged(object newValue) => ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));

        /// <summary>
        /// MvvmCross's binding base also has a finalizer that calls Dispose(false). This stub has
        /// none, so SuppressFinalize has nothing to suppress and Dispose(false) is never reached.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing) { }
    }

    /// <summary>Coerces the value to TargetType, then sets it on a live target.</summary>
    public abstract class MvxConvertingTargetBinding : MvxTargetBinding
    {
        protected MvxConvertingTargetBinding(object target) : base(target) { }

        /// <summary>
        /// MvvmCross's version logs a warning when the target has been collected and guards against
        /// feedback loops while it sets the view. This stub just returns on a dead target and sets
        /// the coerced value.
        /// </summary>
        public override void SetValue(object value)
        {
            var target = Target;
            if (target == null) return;
            SetValueImpl(target, value.MakeSafeValue(TargetType));
        }

        protected abstract void SetValueImpl(object target, object value);
    }

    public class MvxPropertyInfoTargetBinding : MvxConvertingTargetBinding
    {
        readonly PropertyInfo _property;
        readonly EventInfo _changedEvent;
        readonly EventHandler _changedHandler;
        IDisposable _subscription;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo) : base(target)
        {
            _property = targetPropertyInfo;
            _changedEvent = target.GetType().GetEvent(targetPropertyInfo.Name + "Changed");
            _changedHandler = OnTargetChanged;
        }

        public override Type TargetType => _property.PropertyType;

        /// <summary>
        /// MvvmCross's own MvxPropertyInfoTargetBinding stays one-way and leaves a
        /// "&lt;Property&gt;Changed" event to a separate two-way class. Here one class does both.
        /// </summary>
        public override MvxBindingMode DefaultMode => _changedEvent != null ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            if (!_property.CanWrite) { MvxBindingLog.Warning("Target property {0} is read-only", _property.Name); return; }
            _property.SetValue(target, value);
        }

        public override void SubscribeToEvents()
        {
            var target = Target;
            if (target == null || _changedEvent == null || _subscription != null) return;
            _subscription = new MvxWeakEventSubscription(target, _changedEvent, _changedHandler);
        }

        void OnTargetChanged(object sender, EventArgs e)
        {
            var target = Target;
            if (target != null && _property.CanRead) FireValueChanged(_property.GetValue(target));
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                _subscription?.Dispose();
                _subscription = null;
                var target = Target;
                if (target != null && _property.CanWrite && _property.GetCustomAttribute<MvxSetToNullAfterBindingAttribute>() != null)
                    _property.SetValue(target, ((object)null).MakeSafeValue(_property.PropertyType));
            }
            base.Dispose(isDisposing);
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterCustomBindingFactory(Type targetType, string targetName, Func<object, IMvxTargetBinding> creator);

        /// <summary>A custom binding registered for the target's type (or a base type or interface) and
        /// name; else a property binding; else null (with a warning).</summary>
        IMvxTargetBinding CreateBinding(object target, string targetName);
    }

    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        readonly Dictionary<(Type, string), Func<object, IMvxTargetBinding>> _factories = new Dictionary<(Type, string), Func<object, IMvxTargetBinding>>();

        public void RegisterCustomBindingFactory(Type targetType, string targetName, Func<object, IMvxTargetBinding> creator)
        {
            lock (_factories) _factories[(targetType, targetName)] = creator;
        }

        public IMvxTargetBinding CreateBinding(object target, string targetName)
        {
            if (target == null || string.IsNullOrEmpty(targetName))
            {
                MvxBindingLog.Warning("Unable to bind: no target or no target name ({0})", targetName);
                return null;
            }
            Func<object, IMvxTargetBinding> creator = null;
            lock (_factories)
            {
                for (var t = target.GetType(); t != null && creator == null; t = t.BaseType)
                    _factories.TryGetValue((t, targetName), out creator);
                foreach (var i in target.GetType().GetInterfaces())
                    if (creator == null) _factories.TryGetValue((i, targetName), out creator);
            }
            if (creator != null) return creator(target);
            var property = MvxSourceStep.FindProperty(target.GetType(), targetName);
            if (property != null) return new MvxPropertyInfoTargetBinding(target, property);
            MvxBindingLog.Warning("Unable to bind: target property {0} not found on {1}", targetName, target.GetType().Name);
            return null;
        }
    }

    public static class MvxTargetBindingFactoryRegistryExtensions
    {
        public static void RegisterCustomBindingFactory<TView>(this IMvxTargetBindingFactoryRegistry registry, string customName, Func<TView, IMvxTargetBinding> creator)
            where TView : class =>
            registry.RegisterCustomBindingFactory(typeof(TView), customName, target => creator((TView)target));
    }
}

namespace MvvmCross.Binding.Binders
{
    /// <summary>The target name used when a binding gives none (e.g. Text for a TextView).</summary>
    public interface IMvxBindingNameRegistry
    {
        void AddOrOverwrite(Type type, string name);
        bool TryLookup(Type type, out string name);
    }

    public class MvxBindingNameRegistry : IMvxBindingNameRegistry
    {
        readonly Dictionary<Type, string> _names = new Dictionary<Type, string>();

        public void AddOrOverwrite(Type type, string name) { lock (_names) _names[type] = name; }

        /// <summary>The name registered for the most derived type in the hierarchy.</summary>
        public bool TryLookup(Type type, out string name)
        {
            lock (_names)
                for (var t = type; t != null; t = t.BaseType)
                    if (_names.TryGetValue(t, out name)) return true;
            name = null;
            return false;
        }
    }
}
