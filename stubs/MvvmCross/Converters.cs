// Stands in for MvvmCross (MvvmCross 6) value converters (MvvmCross.Converters): the converter
// interface and bases, the registry of named converters, plus the binding constants, modes and
// value coercion (MvvmCross.Binding) and the shared binding services kept in Mvx.IoCProvider.
using System;
using System.Collections.Generic;
using System.Globalization;
using MvvmCross.Base;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;

namespace MvvmCross.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Binding.MvxBindingConstant.UnsetValue;
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.MvxBindingConstant.UnsetValue;
    }

    /// <summary>Typed converter; a value of the wrong type (or a converter that throws) gives UnsetValue.</summary>
    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try { return Convert((TFrom)value, targetType, parameter, culture); }
            catch (Exception) { return Binding.MvxBindingConstant.UnsetValue; }
        }

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try { return ConvertBack((TTo)value, targetType, parameter, culture); }
            catch (Exception) { return Binding.MvxBindingConstant.UnsetValue; }
        }

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string name, IMvxValueConverter converter);
        IMvxValueConverter Find(string name);
    }

    public class MvxValueConverterRegistry : IMvxValueConverterRegistry
    {
        readonly Dictionary<string, IMvxValueConverter> _converters = new Dictionary<string, IMvxValueConverter>();

        public void AddOrOverwrite(string name, IMvxValueConverter converter) { lock (_converters) _converters[name] = converter; }

        public IMvxValueConverter Find(string name)
        {
            lock (_converters) return name != null && _converters.TryGetValue(name, out var c) ? c : null;
        }
    }
}

namespace MvvmCross.Binding
{
    public enum MvxBindingMode { Default, TwoWay, OneWay, OneTime, OneWayToSource }

    public static class MvxBindingConstant
    {
        /// <summary>"No value": a missing source property, or a converter that could not convert.</summary>
        public static readonly object UnsetValue = new object();
    }

    /// <summary>The registries the bindings use, created on first use and kept in Mvx.IoCProvider.</summary>
    public static class MvxBindingServices
    {
        static readonly object _lock = new object();

        static T Get<T>(Func<T> create) where T : class
        {
            lock (_lock)
            {
                if (Mvx.IoCProvider.TryResolve(out T found)) return found;
                var made = create();
                Mvx.IoCProvider.RegisterSingleton(made);
                return made;
            }
        }

        public static IMvxValueConverterRegistry ValueConverters => Get<IMvxValueConverterRegistry>(() => new MvxValueConverterRegistry());
        public static IMvxTargetBindingFactoryRegistry TargetFactories => Get<IMvxTargetBindingFactoryRegistry>(() => new MvxTargetBindingFactoryRegistry());
        public static IMvxBindingNameRegistry DefaultNames => Get<IMvxBindingNameRegistry>(() => new MvxBindingNameRegistry());
        public static IMvxMainThreadDispatcher Dispatcher => Get<IMvxMainThreadDispatcher>(() => new MvxInlineMainThreadDispatcher());
    }

    public static class MvxValueTypeExtensions
    {
        /// <summary>Coerces a value for a property of the given type: null gives the type's default,
        /// strings take ToString, enums and numbers convert, anything else is passed unchanged.</summary>
        public static object MakeSafeValue(this object value, Type propertyType)
        {
            if (value == MvxBindingConstant.UnsetValue) value = null;
            if (propertyType == null || propertyType == typeof(object)) return value;
            if (value == null) return propertyType.IsValueType && Nullable.GetUnderlyingType(propertyType) == null ? Activator.CreateInstance(propertyType) : null;
            if (propertyType.IsInstanceOfType(value)) return value;
            var type = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            if (type == typeof(string)) return value.ToString();
            if (type == typeof(bool)) return value.ConvertToBoolean();
            try
            {
                if (type.IsEnum) return value is string s ? Enum.Parse(type, s, true) : Enum.ToObject(type, value);
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(value, type, CultureInfo.CurrentUICulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                MvxBindingLog.Warning("Cannot convert {0} to {1}: {2}", value, type.Name, e.Message);
                return propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null;
            }
            return value;
        }

        /// <summary>null and false are false; strings are true when not empty; numbers when not zero; any other object is true.</summary>
        public static bool ConvertToBoolean(this object value)
        {
            switch (value)
            {
                case null: return false;
                case bool b: return b;
                case string s: return s.Length > 0;
                case IConvertible c when !(c is char) && !(c is DateTime): return System.Convert.ToDouble(c, CultureInfo.InvariantCulture) != 0;
                default: return value != MvxBindingConstant.UnsetValue;
            }
        }
    }
}
