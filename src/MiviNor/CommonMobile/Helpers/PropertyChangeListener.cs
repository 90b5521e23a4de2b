/*
 * Runs registered callbacks when chosen properties of an INotifyPropertyChanged model change. The
 * constructor hooks the model's PropertyChanged event through WeakEventManager and keeps the
 * returned unsubscribe action, which Dispose calls. AddHandler turns a property lambda into a
 * PropertyInfo and stores a closure under that property's name. A change notification for that
 * name runs every closure stored for it, and Apply runs all closures at once.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.ComponentModel;
using System.Collections.Generic;

namespace MiviNor.CommonMobile.Helpers
{
    public static class PropertyChangeListener
    {
        public static PropertyChangeListener<T> Create<T>(T model) where T : INotifyPropertyChanged
        {
            return new PropertyChangeListener<T>(model);
        }
    }

    public class PropertyChangeListener<TModel> : IDisposable
        where TModel : INotifyPropertyChanged
    {
        private readonly TModel _model;
        private readonly Action _unsubscribe;

        // Example: Key: "Properties"
        //          Value: A list of methods calls: model => viewModel.IsDirty = model.IsDirty;
        private readonly Dictionary<string, List<Action>> _bindings = new Dictionary<string, List<Action>>();

        public PropertyChangeListener(TModel model)
        {
            _model = model;

            _unsubscribe = WeakEventManager
                .SetPropertyChangedHandler(this,
                e => model.PropertyChanged += e,
                e => model.PropertyChanged -= e,
                (host, sender, e) => host.ModelOnPropertyChanged(sender, e)
            );
        }

        //Be aware: this method is fairly brittle
        public void AddHandler<TProperty>(Expression<Func<TModel, TProperty>> modelProperty, Action<TModel,TProperty> action)
        {
            var pi = GetProperty(modelProperty);
            if (!_bindings.ContainsKey(pi.Name))
            {
                _bindings[pi.Name] = new List<Action>();
            }

            // The closure reads the property's value at call time, not at registration, and casts
            // it to TProperty before passing it to the action with the model. Several handlers for
            // one property run in the order they were added.
            _bindings[pi.Name].Add(() =>
            {
                var value = pi.GetValue(_model, null);
                action.Invoke(_model, (TProperty)value);
            });

        }

        private PropertyInfo GetProperty<TProperty>(Expression<Func<TModel, TProperty>> modelProperty)
        {
            // The name is cut out of the lambda's text: for m => m.Name the prefix "m => m." is
            // removed, leaving "Name". A nested path such as m => m.A.B leaves "A.B", which no
            // lookup finds, so the method throws InvalidOperationException.
            var x = modelProperty.ToString();
            var propertyName = x.Replace(string.Format("{0} => {0}.", modelProperty.Parameters[0].Name), "");

            PropertyInfo pi;
            var model = _model;
            // The lookup uses the model's runtime type, not TModel. If that fails, each interface
            // the type implements is searched in turn, and the first match wins.
            pi = model.GetType().GetProperty(propertyName, BindingFlags.Public |
                                                           BindingFlags.Instance |
                                                            BindingFlags.FlattenHierarchy);
            if (pi == null)
            {
                foreach (var i in _model.GetType().GetInterfaces())
                {
                    pi = i.GetProperty(propertyName, BindingFlags.Public |
                         BindingFlags.Instance |
                         BindingFlags.FlattenHierarchy);
                    if (pi != null)
                        break;
                }
            }
            if (pi == null)
            {
                throw new InvalidOperationException("No property " + propertyName);
            }

            return pi;
        }

        private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // A notification with a null name, or with a name that has no registered handlers,
            // does nothing.
            if (propertyChangedEventArgs.PropertyName != null &&
                _bindings.ContainsKey(propertyChangedEventArgs.PropertyName))
            {
                var actions = _bindings[propertyChangedEventArgs.PropertyName];
                foreach (var action in actions)
                {
                    action();
                }
            }
        }

        public void Dispose()
        {
            _unsubscribe();
        }

        /// <summary>
        /// Runs every registered closure whichever property changed, so targets can be brought in
        /// line with the model's current values, for example right after the handlers are added.
        /// </summary>
        public void Apply()
        {
            var toApply = _bindings.SelectMany(x => x.Value);
            foreach (var action in toApply)
            {
                action();
            }
        }
    }
}
