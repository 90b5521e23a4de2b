/*
 * Adapts typed delegates to the object-based IBindingConverter interface. The generic class casts
 * each incoming value to the declared type and calls the stored delegate. The static Create
 * helpers wrap delegates that ignore the view argument.
 */
using System;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    class CustomConverter<TViewProperty, TModelProperty> : IBindingConverter
    {
        readonly Func<object, TModelProperty, TViewProperty> _toView;
        readonly Func<object, TViewProperty, TModelProperty> _toModel;


        public CustomConverter(Func<object, TModelProperty, TViewProperty> toView, Func<object, TViewProperty, TModelProperty> toModel)
        {
            _toView = toView;
            _toModel = toModel;
        }

        public object ToViewValue(object view, object sourceValue)
        {
            // The cast throws InvalidCastException when the value is not a TModelProperty; for
            // example, a boxed int fails where double is declared.
            return _toView(view, (TModelProperty)sourceValue);
        }

        public object ToModelValue(object view, object viewValue)
        {
            return _toModel(view, (TViewProperty)viewValue);
        }
    }

    class CustomConverter
    {
        public static CustomConverter<TViewProperty, TModelProperty> Create<TViewProperty, TModelProperty>(Func<TModelProperty, TViewProperty> toView, Func<TViewProperty, TModelProperty> toModel)
        {
            return new CustomConverter<TViewProperty, TModelProperty>(
                (view, sourceValue)=> toView(sourceValue),
                (view, viewValue) => toModel(viewValue));
        }

        /// <summary>
        /// Passes null as the back conversion, so the result fits only bindings that never call
        /// ToModelValue.
        /// </summary>
        public static CustomConverter<TViewProperty, TModelProperty> Create<TViewProperty, TModelProperty>(Func<TModelProperty, TViewProperty> toView)
        {
            return new CustomConverter<TViewProperty, TModelProperty>(
                (view, sourceValue) => toView(sourceValue), null);
        }
    }
}
