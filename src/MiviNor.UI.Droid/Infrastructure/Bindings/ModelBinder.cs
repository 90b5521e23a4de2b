/*
 * Ties the properties of an INotifyPropertyChanged model to Android views through a list of
 * Binding objects. Each Bind method names properties with lambda expressions and registers a
 * Binding, and view events such as TextChanged, FocusChange, ProgressChanged or ItemSelected push
 * view values into the model. A model PropertyChanged selects the bindings whose ModelProperty
 * matches and queues their UpdateView on the shared dispatcher context. Spinner bindings fill
 * their views at once; other views get values only after a matching change or UpdateAllViews.
 */
using MiviNor.UI.Droid.Infrastructure.Bindings.Converters;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Common.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using static MiviNor.CommonMobile.Logger;
using Android.Widget;
using Android.Views;
using Android.Text;
using System.Linq.Expressions;

namespace MiviNor.UI.Droid.Infrastructure.Bindings
{
    public class ModelBinder
    {
        public static ModelBinder<TModel> Create<TModel>(TModel model) where TModel : INotifyPropertyChanged
        {
            return new ModelBinder<TModel>(model);
        }

        /// <summary>
        /// Read from ApplicationObjectsProvider once, when the type is initialized, and copied into
        /// each ModelBinder&lt;TModel&gt;.
        /// </summary>
        public static IDispatcherContext DispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();
    }

    public class ModelBinder<TModel> : IDisposable where TModel: INotifyPropertyChanged
    {
        readonly TModel _model;
        /// <summary>
        /// Locked on the update, clear and suspend paths; ModelOnPropertyChanged matches entries by
        /// ModelProperty, which every Bind method sets.
        /// </summary>
        readonly IList<Binding> _bindings;
        /// <summary>
        /// Detach actions for each handler attached by the Bind methods, which Dispose runs;
        /// ModelOnPropertyChanged is detached separately.
        /// </summary>
        readonly List<Action> _unsubscribes;
        readonly IDispatcherContext _dispatcherContext;

        internal ModelBinder(TModel model)
        {
            _bindings = new List<Binding>();
            _unsubscribes = new List<Action>();

            _dispatcherContext = ModelBinder.DispatcherContext;

            _model = model;
            _model.PropertyChanged += ModelOnPropertyChanged;
        }

        /// <summary>
        /// Runs action through the dispatcher whenever the model reports this property by name; m
        /// =&gt; m.Total reacts to "Total" only.
        /// </summary>
        public void BindOnPropertyChanged<TProperty>(Expression<Func<TModel, TProperty>> property, Action action)
        {
            var propertyName = GetPropertyName(property);
            PropertyChangedEventHandler handler = (sender, args) =>
            {
                if (args.PropertyName == propertyName)
                    _dispatcherContext.BeginInvoke(action);
            };
            _model.PropertyChanged += handler;
            _unsubscribes.Add(() => _model.PropertyChanged -= handler);
        }

        public void BindOneWay<TView, TViewProperty, TModelProperty>(TView view,
            Expression<Func<TView, TViewProperty>> viewProperty, Expression<Func<TModel, TModelProperty>> path)
            where TView : View
        {
            BindOneWay(view, viewProperty, path, new DefaultConverter<TViewProperty, TModelProperty>());
        }

        public void BindOneWay<TView, TViewProperty, TModelProperty>(TView view,
            Expression<Func<TView, TViewProperty>> viewProperty, Expression<Func<TModel, TModelProperty>>
                modelProperty, IBindingConverter converter) where TView : View
        {
            // Only the last member name counts, and it is looked up on the model itself, so m =>
            // m.Address.City binds a City property of the model.
            var binding = new Binding(view, _model, converter)
            {
                ViewProperty = GetPropertyName(viewProperty),
                ModelProperty = GetPropertyName(modelProperty)
            };

            // No view event is subscribed, so this binding only carries model values to the view.
            _bindings.Add(binding);
        }

        public void BindOneWay<TView, TViewProperty, TModelProperty>(TView view,
            Expression<Func<TView, TViewProperty>> viewProperty,
            Expression<Func<TModel, TModelProperty>> modelProperty,
            Func<object, TModelProperty, TViewProperty> toView) where TView : View
        {
            // toView receives the view object and the model value; no back conversion is supplied.
            var binding = new Binding(view, _model, new CustomConverter<TViewProperty, TModelProperty>(toView, null))
            {
                ViewProperty = GetPropertyName(viewProperty),
                ModelProperty = GetPropertyName(modelProperty)
            };

            _bindings.Add(binding);
        }

        public void BindTextTwoWay<TProperty>(EditText view, Expression<Func<TModel, TProperty>> modelProperty)
        {
            BindTextTwoWay(view, modelProperty, new DefaultConverter<String, TProperty>());
        }

        public void BindTextTwoWay<TProperty>(EditText view, Expression<Func<TModel, TProperty>> modelProperty,
            IBindingConverter converter)
        {
            // Adds a one-way Text binding with the default converter next to the two-way one
            // below; both match the same model property, so one model change queues both updates.
            BindOneWay(view, text => text.Text, modelProperty);

            var binding = new Binding(view, _model, converter)
            {
                ViewProperty = "Text",
                ModelProperty = GetPropertyName(modelProperty)
            };

            // Every text change runs UpdateModel; a later UpdateView rewrites the field only when
            // the converted model value differs from its current text.
            view.TextChanged += binding.UpdateModel;
            _bindings.Add(binding);

            _unsubscribes.Add(() => { view.TextChanged -= binding.UpdateModel; });
        }

        public void BindTextOnExit<TProperty>(EditText view, Expression<Func<TModel, TProperty>> modelProperty)
        {
            BindTextOnExit(view, modelProperty, new DefaultConverter<String, TProperty>());
        }

        /// <summary>
        /// Writes the model only when the field loses focus, but model changes still refresh the
        /// field because the binding is listed.
        /// </summary>
        public void BindTextOnExit<TProperty>(EditText view, Expression<Func<TModel, TProperty>> modelProperty,
            IBindingConverter converter)
        {
            var binding = new Binding(view, _model, converter)
            {
                ViewProperty = "Text",
                ModelProperty = GetPropertyName(modelProperty)
            };

            EventHandler<View.FocusChangeEventArgs> handler =
                (sender, args) =>
                {
                    if (!args.HasFocus)
                        binding.UpdateModel(sender, args);
                };

            view.FocusChange += handler;
            _bindings.Add(binding);

            _unsubscribes.Add(() => { view.FocusChange -= handler; });
        }

        /// <summary>
        /// Binds SeekBar.Progress, so the converter maps between the model property and the int
        /// progress.
        /// </summary>
        public void BindSlider<TProperty>(SeekBar seekBar, Expression<Func<TModel, TProperty>> modelProperty,
            IBindingConverter converter)
        {
            var binding = new Binding(seekBar, _model, converter)
            {
                ViewProperty = "Progress",
                ModelProperty = GetPropertyName(modelProperty)
            };

            EventHandler<SeekBar.ProgressChangedEventArgs> onSeekBarProgressChanged = (o, e) =>
                                                                                {
                                                                                    // Only user drags reach the model; progress set by
                                                                                    // UpdateView reports FromUser false and is not
                                                                                    // written back.
                                                                                    if (e.FromUser)
                                                                                        binding.UpdateModel(o, e);
                                                                                };
            seekBar.ProgressChanged += onSeekBarProgressChanged;
            _bindings.Add(binding);

            _unsubscribes.Add(() => { seekBar.ProgressChanged -= onSeekBarProgressChanged; });
        }

        /// <summary>
        /// Refreshes every view synchronously on the calling thread instead of through the
        /// dispatcher; this is how non-spinner bindings get their initial values.
        /// </summary>
        public void UpdateAllViews()
        {
            lock (_bindings)
            {
                foreach (var binding in _bindings)
                {
                    binding.UpdateView();
                }
            }
        }

        /// <summary>
        /// Accepts only member-access bodies: m =&gt; m.Name yields "Name", while a method call or
        /// a cast such as m =&gt; (object)m.Name throws.
        /// </summary>
        string GetPropertyName(LambdaExpression property)
        {
            var expression = property.Body as MemberExpression;
            if (expression == null)
            {
                throw new Exception(string.Format("Expression '{0}' refers to a method, not a property.",
                    property));
            }

            return expression.Member.Name;
        }
        
        void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            List<Binding> updateBindings;
            lock (_bindings)
            {
                // Copying the matches under the lock lets the queued work run without it; a null
                // or empty property name matches no binding and refreshes nothing.
                updateBindings = _bindings.Where(expression => expression.ModelProperty == e.PropertyName).ToList();    
            }
            foreach (var binding in updateBindings)
            {
                // Views change through the dispatcher, not on the thread that raised the event.
                _dispatcherContext.BeginInvoke(() => binding.UpdateView());
            }
            
        }

        public void Dispose()
        {
            // Model updates stop first, then view and property handlers detach, then the bindings
            // are dropped.
            _model.PropertyChanged -= ModelOnPropertyChanged;
            foreach (var unsubscribe in _unsubscribes)
                unsubscribe();

            lock (_bindings)
            {
                _bindings.Clear();
            }
            
        }

        /// <summary>
        /// Blocks only model-to-view updates; UpdateModel and BindOnPropertyChanged actions still
        /// run.
        /// </summary>
        public void SuspendBindings()
        {
            if(_bindings == null)
            {
                return;
            }
            lock (_bindings)
            {
                foreach (var binding in _bindings)
                {
                    binding.IsUpdateViewSuspended = true;
                }
            }
        }

        /// <summary>
        /// Each suspended binding refreshes its view synchronously as its flag clears.
        /// </summary>
        public void UnSuspendBindings()
        {
            if (_bindings == null)
            {
                return;
            }
            lock (_bindings)
            {
                foreach (var binding in _bindings)
                {
                    binding.IsUpdateViewSuspended = false;
                }
            }
        }

        #region BindSpinner

        /// <summary>
        /// Bind the specified spinner with a collection of the model.
        /// Serves only one-way relationship (from view model to spinner)
        /// </summary>
        /// <typeparam name="TElement">Type of spinner item</typeparam>
        /// <param name="spinner">The view that is bound with the collection</param>
        /// <param name="sourceProperty">The expression that resolves to the collection property of model</param>
        public void BindSpinner<TElement>(Spinner spinner, Expression<Func<TModel, IEnumerable<TElement>>> sourceProperty)
        {
            BindSpinner(spinner, sourceProperty, (TElement x) => (object)x);
        }

        public void BindSpinner<TElement>(Spinner spinner,
                                          Expression<Func<TModel, IEnumerable<TElement>>> sourceProperty,
                                          Expression<Func<TModel, TElement>> selectedItemProperty)
        {
            // The element is both display and value, so the selection is matched by Equals on
            // elements.
            BindSpinner(spinner, sourceProperty, (TElement x) => (object)x, (TElement x) => x, selectedItemProperty);
        }

        public void BindSpinner<TElement>(Spinner spinner,
                                          Expression<Func<TModel, IEnumerable<TElement>>> sourceProperty,
                                          Func<TElement, object> displayProperty)
        {
            // Fills the spinner only; the selection is not synced with the model.
            BindSourceToSpinner(spinner, sourceProperty, displayProperty);
        }

        public void BindSpinner<TElement, TValue>(Spinner spinner,
                                                   Expression<Func<TModel, IEnumerable<TElement>>> sourceProperty,
                                                   Func<TElement, object> displayProperty,
                                                   Func<TElement, TValue> valueProperty,
                                                   Expression<Func<TModel, TValue>> selectedItemProperty)
        {
            BindSourceToSpinner(spinner, sourceProperty, displayProperty);

            var sourcePropertyCompiled = sourceProperty.Compile();
            var selectedItemPropertyCompiled = selectedItemProperty.Compile();
            Action updateSelectedItem = () =>
            {
                var source = sourcePropertyCompiled(_model);
                if (source == null)
                    return;

                // FindIndex gives -1 when nothing matches; values 1, 2 and 3 with 2 selected give
                // position 1.
                var targetSelectedElement = source.ToList().FindIndex(x => Equals(valueProperty(x), selectedItemPropertyCompiled(_model)));

                // Calling SetSelection only on a change limits ItemSelected events, which write
                // back into the model.
                if (spinner.SelectedItemPosition != targetSelectedElement)
                    spinner.SetSelection(targetSelectedElement);
            };
            // Runs once now for the initial selection, then after each change of the selected
            // property.
            updateSelectedItem();
            BindOnPropertyChanged(selectedItemProperty, updateSelectedItem);

            //bind spinner to source
            EventHandler<AdapterView.ItemSelectedEventArgs> spinnerItemSelected = (sender, args) =>
            {
                var source = sourceProperty.Compile()(_model);

                var propertyName = GetPropertyName(selectedItemProperty);
                // Writes the picked element's value by reflection; if the model then raises
                // PropertyChanged, updateSelectedItem finds the position already equal and stops.
                _model.GetType()
                    .GetProperty(propertyName)
                    .SetValue(_model, valueProperty(source.ElementAt(args.Position)));
            };
            spinner.ItemSelected += spinnerItemSelected;
            _unsubscribes.Add(() => { spinner.ItemSelected -= spinnerItemSelected; });
        }

        private void BindSourceToSpinner<TSourceType>(Spinner spinner,
                                                      Expression<Func<TModel, IEnumerable<TSourceType>>> sourceProperty,
                                                      Func<TSourceType, object> displayProperty)
        {
            // The null converter is never used, because SpinnerSourceBinding rebuilds the adapter
            // itself.
            var sourceBinding = new SpinnerSourceBinding<TSourceType>(spinner, _model, displayProperty)
            {
                ModelProperty = GetPropertyName(sourceProperty)
            };

            // Filled at once; later changes of the collection property rebuild the adapter through
            // ModelOnPropertyChanged.
            sourceBinding.UpdateView();

            _bindings.Add(sourceBinding);
        }

        #endregion
    }
}
