/*
 * Connects one property of an Android view to one property of a model object by reflection,
 * converting values through an IBindingConverter. Setting ViewProperty and ModelProperty resolves
 * the names to PropertyInfo objects, so View and Model must already be set. UpdateView copies the
 * model value to the view and UpdateModel copies the view value to the model, and each writes only
 * when the converted value differs. Suspension blocks UpdateView only.
 */
using System;
using System.Reflection;
using Android.Views;
using static MiviNor.CommonMobile.Logger;

namespace MiviNor.UI.Droid.Infrastructure.Bindings
{
    public class Binding
    {
        protected PropertyInfo _modelPropertyInfo;
        protected PropertyInfo _viewPropertyInfo;
        protected string _viewProperty;
        protected string _modelProperty;
        bool _isUpdateViewSuspended;


        /// <summary>
        /// Object initializers that set ViewProperty and ModelProperty run after this body, so
        /// those lookups see View and Model.
        /// </summary>
        internal Binding(View view, Object model, IBindingConverter converter)
        {
            Converter = converter;
            View = view;
            Model = model;
        }

        public virtual View View { get; set; }

        public string ViewProperty
        {
            get { return _viewProperty; }
            set
            {
                _viewProperty = value;
                // Looked up on View's runtime type; an unknown name yields null.
                _viewPropertyInfo = View.GetType().GetProperty(value);
            }
        }

        public Object Model { get; set; }

        public string ModelProperty
        {
            get { return _modelProperty; }

            set
            {
                _modelProperty = value;
                _modelPropertyInfo = Model.GetType().GetProperty(ModelProperty);
            }
        }

        public bool IsUpdateViewSuspended
        {
            get { return _isUpdateViewSuspended; }

            set
            {
                // The flag must clear before UpdateView, which returns early while suspended;
                // resuming therefore refreshes the view once.
                if (value == false && _isUpdateViewSuspended)
                {
                    _isUpdateViewSuspended = false;
                    UpdateView();
                }

                _isUpdateViewSuspended = value;
            }
        }

        IBindingConverter Converter { get; set; }

        public virtual void UpdateView()
        {
            if (_isUpdateViewSuspended)
                return;

            var modelValue = _modelPropertyInfo.GetValue(Model);

            try
            {
                var currentViewValue = _viewPropertyInfo.GetValue(View);
                var newViewValue = Converter.ToViewValue(View, modelValue);

                // Writing only on change keeps view events such as TextChanged quiet, which in
                // two-way text bindings would call UpdateModel again.
                if (!Equals(newViewValue, currentViewValue))
                    _viewPropertyInfo.SetValue(View, newViewValue);
            }
            catch (Exception ex)
            {
                Log.Debug(ex.ToString());
            }
        }

        public virtual void UpdateModel(object sender, EventArgs e)
        {
            var viewValue = _viewPropertyInfo.GetValue(View);

            try
            {
                var newModelValue = Converter.ToModelValue(View, viewValue);
                var currentModelValue = _modelPropertyInfo.GetValue(Model);

                // Skipping equal values avoids a needless model write that could raise
                // PropertyChanged and queue UpdateView.
                if (!Equals(newModelValue, currentModelValue))
                    _modelPropertyInfo.SetValue(Model, newModelValue);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }
}
