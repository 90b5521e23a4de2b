// Stands in for MvvmCross (MvvmCross 6) data binding: binding descriptions (MvvmCross.Binding.Binders),
// source steps that read a property path of the data context and follow INotifyPropertyChanged on
// every object along it, literal values and combiners (If, Or, And, Not, Format, '+', or a named
// value converter) (MvvmCross.Binding.Bindings.Source), and the full binding that copies values
// source -> target (OneWay, TwoWay, OneTime) and target -> source (TwoWay, OneWayToSource) through
// an optional converter (MvvmCross.Binding.Bindings).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Source;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Converters;
using MvvmCross.WeakSubscription;

namespace MvvmCross.Binding.Binders
{
    public class MvxBindingDescription
    {
        public string TargetName { get; set; }
        public MvxSourceStepDescription Source { get; set; }
        public IMvxValueConverter Converter { get; set; }
        /// <summary>Converter looked up by name when the binding is made (if Converter is not set).</summary>
        public string ConverterName { get; set; }
        public object ConverterParameter { get; set; }
        public object FallbackValue { get; set; }
        public MvxBindingMode Mode { get; set; }
    }

    public abstract class MvxSourceStepDescription { }

    public class MvxPathSourceStepDescription : MvxSourceStepDescription
    {
        public string SourcePropertyPath { get; set; }
    }

    public class MvxLiteralSourceStepDescription : MvxSourceStepDescription
    {
        public object Literal { get; set; }
    }

    /// <summary>A combiner (If, Or, And, Not, Format, Add) or a named value converter over inner steps.</summary>
    public class MvxCombinerSourceStepDescription : MvxSourceStepDescription
    {
        public string Name { get; set; }
        public List<MvxSourceStepDescription> InnerSteps { get; set; } = new List<MvxSourceStepDescription>();
    }
}

namespace MvvmCross.Binding.Bindings
{
    public interface IMvxBinding : IDisposable { }

    public interface IMvxUpdateableBinding : IMvxBinding
    {
        object DataContext { get; set; }
    }

    public class MvxFullBinding : IMvxUpdateableBinding
    {
        readonly MvxBindingDescription _description;
        readonly IMvxValueConverter _converter;
        readonly IMvxTargetBinding _target;
        readonly MvxSourceStep _source;
        readonly MvxBindingMode _mode;
        bool _updatingTarget;
        bool _disposed;

        public MvxFullBinding(object target, MvxBindingDescription description)
        {
            _description = description;
            _converter = description.Converter;
            if (_converter == null && description.ConverterName != null)
            {
                _converter = MvxBindingServices.ValueConverters.Find(description.ConverterName);
                if (_converter == null) MvxBindingLog.Warning("Failed to find named converter {0}", description.ConverterName);
            }
            _source = MvxSourceStep.Create(description.Source ?? new MvxPathSourceStepDescription { SourcePropertyPath = "" });
            _target = MvxBindingServices.TargetFactories.CreateBinding(target, description.TargetName);
            _mode = description.Mode != MvxBindingMode.Default ? description.Mode : _target?.DefaultMode ?? MvxBindingMode.OneWay;
            if (_target == null) return;
            if (_mode == MvxBindingMode.OneWay || _mode == MvxBindingMode.TwoWay)
                _source.Changed += OnSourceChanged;
            if (_mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneWayToSource)
            {
                _target.ValueChanged += OnTargetChanged;
                _target.SubscribeToEvents();
            }
        }

        public MvxBindingMode Mode => _mode;

        public object DataContext
        {
            get => _source.DataContext;
            set
            {
                _source.DataContext = value;
                if (_target != null && _mode != MvxBindingMode.OneWayToSource)
                    MvxBindingServices.Dispatcher.RequestMainThreadAction(UpdateTargetFromSource);
            }
        }

        void OnSourceChanged(object sender, EventArgs e) => MvxBindingServices.Dispatcher.RequestMainThreadAction(UpdateTargetFromSource);

        void UpdateTargetFromSource()
        {
            if (_disposed) return;
            try
            {
                var value = _source.GetValue();
                if (value != MvxBindingConstant.UnsetValue && _converter != null)
                    value = _converter.Convert(value, _target.TargetType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                if (value == MvxBindingConstant.UnsetValue)
                    value = _description.FallbackValue;
                _updatingTarget = true;
                _target.SetValue(value);
            }
            catch (Exception ex)
            {
                MvxBindingLog.Error("Problem seen during binding execution for {0} - problem {1}", _description.TargetName, ex);
            }
            finally
            {
                _updatingTarget = false;
            }
        }

        void OnTargetChanged(object sender, MvxTargetChangedEventArgs e)
        {
            if (_updatingTarget || _disposed) return;
            var value = e.Value;
            if (_converter != null)
                value = _converter.ConvertBack(value, _source.SourceType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
            if (value == MvxBindingConstant.UnsetValue) return;
            _source.SetValue(value);
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            _source.Changed -= OnSourceChanged;
            _source.Dispose();
            if (_target != null)
            {
                _target.ValueChanged -= OnTargetChanged;
                _target.Dispose();
            }
        }
    }
}

namespace MvvmCross.Binding.Bindings.Source
{
    public abstract class MvxSourceStep : IDisposable
    {
        object _dataContext;

        /// <summary>
        /// Picks the step class with a fixed type switch and throws for any other description type.
        /// MvvmCross instead resolves a source step factory from its IoC container, and further
        /// step factories can be registered there.
        /// </summary>
        public static MvxSourceStep Create(MvxSourceStepDescription description)
        {
            switch (description)
            {
                case MvxPathSourceStepDescription p: return new MvxPathSourceStep(p.SourcePropertyPath);
                case MvxLiteralSourceStepDescription l: return new MvxLiteralSourceStep(l.Literal);
                case MvxCombinerSourceStepDescription c: return new MvxCombinerSourceStep(c.Name, c.InnerSteps.Select(Create).ToList());
                default: throw new ArgumentException("Unknown source description " + description);
            }
        }

        public event EventHandler Changed;

        public object DataContext
        {
            get => _dataContext;
            set { _dataContext = value; OnDataContextChanged(); }
        }

        protected virtual void OnDataContextChanged() { }

        protected void FireChanged() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>The current value, or MvxBindingConstant.UnsetValue.</summary>
        public abstract object GetValue();

        public virtual Type SourceType => typeof(object);

        public virtual void SetValue(object value) => MvxBindingLog.Warning("This binding source cannot be written to");

        public virtual void Dispose() { }

        /// <summary>The public instance property of that name, most derived first, then on the interfaces.</summary>
        public static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null && p.GetIndexParameters().Length == 0) return p;
            }
            return type.GetInterfaces().Select(i => i.GetProperty(name)).FirstOrDefault(p => p != null && p.GetIndexParameters().Length == 0);
        }
    }

    /// <summary>"A.B.C" read from the data context; an empty path or "." is the data context itself.</summary>
    public class MvxPathSourceStep : MvxSourceStep
    {
        readonly string[] _parts;
        readonly EventHandler<PropertyChangedEventArgs> _handler;
        readonly List<(object owner, string name, IDisposable subscription)> _chain = new List<(object, string, IDisposable)>();
        readonly object _lock = new object();
        object _leafOwner;
        PropertyInfo _leafProperty;
        bool _resolved;

        public MvxPathSourceStep(string path)
        {
            // Splits only on dots, so an indexed segment such as "Items[0]" stays one property
            // name. FindProperty cannot match it, since it skips indexers, and Rebuild logs the
            // property as not found. MvvmCross itself parses indexer segments in property paths.
            _parts = string.IsNullOrWhiteSpace(path) || path.Trim() == "." ? new string[0] : path.Trim().Split('.');
            _handler = OnPropertyChanged;
        }

        protected override void OnDataContextChanged() => Rebuild();

        void Rebuild()
        {
            lock (_lock)
            {
                foreach (var c in _chain) c.subscription?.Dispose();
                _chain.Clear();
                _leafOwner = null;
                _leafProperty = null;
                _resolved = false;
                var current = DataContext;
                for (int i = 0; i < _parts.Length; i++)
                {
                    if (current == null) return;
                    var prop = FindProperty(current.GetType(), _parts[i]);
                    _chain.Add((current, _parts[i], (current as INotifyPropertyChanged)?.WeakSubscribe(_handler)));
                    if (prop == null)
                    {
                        MvxBindingLog.Warning("Unable to bind: source property {0} not found on {1}", _parts[i], current.GetType().Name);
                        return;
                    }
                    if (i == _parts.Length - 1) { _leafOwner = current; _leafProperty = prop; }
                    else current = prop.GetValue(current);
                }
                _resolved = _parts.Length == 0 ? current != null : _leafProperty != null;
            }
        }

        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            bool relevant;
            lock (_lock) relevant = _chain.Any(c => ReferenceEquals(c.owner, sender) && (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == c.name));
            if (!relevant) return;
            Rebuild();
            FireChanged();
        }

        public override object GetValue()
        {
            lock (_lock)
            {
                if (!_resolved) return MvxBindingConstant.UnsetValue;
                return _leafProperty == null ? DataContext : _leafProperty.GetValue(_leafOwner);
            }
        }

        public override Type SourceType => _leafProperty?.PropertyType ?? typeof(object);

        public override void SetValue(object value)
        {
            PropertyInfo prop;
            object owner;
            lock (_lock) { prop = _leafProperty; owner = _leafOwner; }
            if (prop == null || !prop.CanWrite || prop.SetMethod?.IsPublic != true)
            {
                MvxBindingLog.Warning("Unable to set source property {0}: not found or read-only", string.Join(".", _parts));
                return;
            }
            prop.SetValue(owner, value.MakeSafeValue(prop.PropertyType));
        }

        public override void Dispose()
        {
            lock (_lock)
            {
                foreach (var c in _chain) c.subscription?.Dispose();
                _chain.Clear();
            }
        }
    }

    public class MvxLiteralSourceStep : MvxSourceStep
    {
        readonly object _literal;
        public MvxLiteralSourceStep(object literal) { _literal = literal; }
        public override object GetValue() => _literal;
    }

    public class MvxCombinerSourceStep : MvxSourceStep
    {
        readonly string _name;
        readonly List<MvxSourceStep> _inner;
        readonly IMvxValueConverter _converter;

        public MvxCombinerSourceStep(string name, List<MvxSourceStep> inner)
        {
            _name = name;
            _inner = inner;
            if (!IsBuiltIn(name))
            {
                _converter = MvxBindingServices.ValueConverters.Find(name);
                if (_converter == null) MvxBindingLog.Warning("Failed to find combiner or converter named {0}", name);
            }
            foreach (var step in _inner) step.Changed += OnInnerChanged;
        }

        /// <summary>
        /// Only these six names are built in here. MvvmCross registers more combiners, such as
        /// Subtract, Multiply or GreaterThan, in its value combiner registry. In this stub any
        /// other name is looked up as a value converter, and if none is registered GetValue yields
        /// UnsetValue.
        /// </summary>
        public static bool IsBuiltIn(string name) => name == "If" || name == "Or" || name == "And" || name == "Not" || name == "Format" || name == "Add";

        void OnInnerChanged(object sender, EventArgs e) => FireChanged();

        protected override void OnDataContextChanged()
        {
            foreach (var step in _inner) step.DataContext = DataContext;
        }

        public override object GetValue()
        {
            var values = _inner.Select(s => s.GetValue()).ToList();
            if (values.Contains(MvxBindingConstant.UnsetValue)) return MvxBindingConstant.UnsetValue;
            object Arg(int i) => i < values.Count ? values[i] : null;
            switch (_name)
            {
                case "If": return Arg(0).ConvertToBoolean() ? Arg(1) : Arg(2);
                case "Or": return values.Any(v => v.ConvertToBoolean());
                case "And": return values.All(v => v.ConvertToBoolean());
                case "Not": return !Arg(0).ConvertToBoolean();
                case "Format": return string.Format(CultureInfo.CurrentUICulture, Arg(0)?.ToString() ?? "", values.Skip(1).ToArray());
                case "Add": return values.Aggregate(Add);
                default:
                    return _converter == null ? MvxBindingConstant.UnsetValue
                        : _converter.Convert(Arg(0), typeof(object), Arg(1), CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>Numbers add; otherwise the string forms are joined (null counts as empty).</summary>
        static object Add(object a, object b)
        {
            bool IsIntegral(object o) => o is int || o is long || o is short || o is byte;
            bool IsNumber(object o) => IsIntegral(o) || o is double || o is float || o is decimal;
            if (IsIntegral(a) && IsIntegral(b)) return Convert.ToInt64(a) + Convert.ToInt64(b);
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) + Convert.ToDouble(b);
            return Convert.ToString(a, CultureInfo.CurrentUICulture) + Convert.ToString(b, CultureInfo.CurrentUICulture);
        }

        public override Type SourceType => _converter != null && _inner.Count > 0 ? _inner[0].SourceType : typeof(object);

        /// <summary>Only a converter over one source writes back (through ConvertBack).</summary>
        public override void SetValue(object value)
        {
            if (_converter == null || _inner.Count == 0) { base.SetValue(value); return; }
            var back = _converter.ConvertBack(value, _inner[0].SourceType, _inner.Count > 1 ? _inner[1].GetValue() : null, CultureInfo.CurrentUICulture);
            if (back != MvxBindingConstant.UnsetValue) _inner[0].SetValue(back);
        }

        public override void Dispose()
        {
            foreach (var step in _inner) { step.Changed -= OnInnerChanged; step.Dispose(); }
        }
    }
}
