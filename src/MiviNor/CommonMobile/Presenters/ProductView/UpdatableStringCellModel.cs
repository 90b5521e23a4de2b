/*
 * A string cell whose value is read fresh from a model each time and that raises a Value change
 * whenever one named property of that model changes. Create links a getter and a property name to
 * a model. CreateTemplateSelector compiles a property expression once and returns a selector that
 * builds such a cell for each row model.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.Common.Core.Helpers;
using MiviNor.Common.Helpers;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public class UpdatableStringCellModel : StringCellModel
    {
        private INotifyPropertyChanged _model;
        private readonly Func<string> _getValue;

        public static UpdatableStringCellModel Create<TModel, T>(TModel model, Func<TModel, T> getter, string propertyName) where TModel : INotifyPropertyChanged
        {
            UpdatableStringCellModel cellModel = new UpdatableStringCellModel(() =>
            {
                var value = getter(model);
                // A null property value is shown as an empty string.
                return value != null ? value.ToString() : "";
            });
            cellModel.SetModel(model, propertyName);
            return cellModel;
        }

        public static GenericCellTemplateSelector CreateTemplateSelector<TModel, T>(Expression<Func<TModel, T>> property)
            where TModel : NotifyObject
        {
            Func<TModel, T> getter = property.Compile();
            // The name taken from the expression is what incoming change notifications are
            // compared against.
            string propertyName = PropertyHelper.ExtractPropertyName(property);

            return new GenericCellTemplateSelector((model, value) =>
                Create((TModel)model, getter, propertyName));
        }

        public void SetModel(INotifyPropertyChanged model, string propertyName)
        {
            _model = model;

            this.SetPropertyChangedHandler(e => model.PropertyChanged += e, e => model.PropertyChanged -= e, (host, sender, e) =>
            {
                // Only notifications for the watched property are passed on, and they are raised
                // as a change of Value, since that is what the cell displays.
                if (e.PropertyName == propertyName)
                    host.OnPropertyChanged(nameof(Value));
            });
        }

        /// <summary>
        /// The setter ignores every assignment, including the empty string the base constructor
        /// writes, so reads always go through the getter.
        /// </summary>
        public override object Value
        {
            get => _getValue();
            set
            {
            }
        }

        /// <summary>
        /// During base(null) the base sets Value, but the overridden setter ignores it, so
        /// _getValue is not needed until later.
        /// </summary>
        public UpdatableStringCellModel(Func<string> getValue) : base(null)
        {
            _getValue = getValue;
        }
    }
}
