/*
 * Editable spreadsheet cells that read and write their value through delegates instead of storing
 * it. The static Create compiles a property expression into the getter. SetModel then listens to
 * the model's PropertyChanged, so a change to that one property is raised again as a change of
 * Value.
 */
using MiviNor.Common.Core.Helpers;
using MiviNor.CommonMobile.Helpers;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using MiviNor.Common.Helpers;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public static class EditableCellModel
    {
        public static EditableCellModel<T> Create<TModel, T>(TModel model, Expression<Func<TModel, T>> property, Action<T> setValue) where TModel : INotifyPropertyChanged
        {
            // The expression is compiled once, and the getter closure runs it against the model on
            // every read of Value.
            var getter = property.Compile();
            var result = new EditableCellModel<T>(() => getter(model), setValue);
            result.SetModel(model, PropertyHelper.ExtractPropertyName(property));
            return result;
        }
    }

    public class EditableCellModel<T> : CellModelBase, IEditableCellModel
    {
        private readonly Func<T> _getValue;
        private readonly Action<T> _setValue;
        private INotifyPropertyChanged _model;

        public T Value
        {
            get { return _getValue(); }
            set
            {
                // The new value is compared with the current getter result through object.Equals,
                // so an equal value calls no setter and raises no event. A write raises Value
                // here, and if the model also reports the property, the SetModel handler raises
                // Value a second time.
                if (!Equals(value, Value))
                {
                    _setValue(value);
                    OnPropertyChanged();
                }
            }
        }

        public EditableCellModel(Func<T> getValue, Action<T> setValue)
        {
            _getValue = getValue;
            _setValue = setValue;
        }

        public void SetModel(INotifyPropertyChanged model, string propertyName)
        {
            _model = model;
            // The handler is registered through add and remove delegates for the model's event and
            // gets this cell as host. It raises Value only when the changed property name matches,
            // and the return value of the call is not kept here.
            WeakEventManager.SetPropertyChangedHandler(this, e => model.PropertyChanged += e, e => model.PropertyChanged -= e,
                (host, sender, e) =>
                {
                    if (e.PropertyName == propertyName)
                        host.OnPropertyChanged(nameof(Value));
                });
        }

        public override string ToString()
        {
            var value = _getValue();
            // A null value is shown as an empty string.
            return value?.ToString() ?? string.Empty;
        }
    }
}
