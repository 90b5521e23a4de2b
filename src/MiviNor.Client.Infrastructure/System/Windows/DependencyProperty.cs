/*
 * Provides property descriptors and a per-object value store. RegisterAttached only records a
 * name, the types and optional metadata. DependencyObject keeps values in a dictionary keyed by
 * the descriptor instance, with no defaults, validation or change callbacks. PropertyMetadata
 * discards its arguments.
 */
using System.Collections.Generic;

namespace System.Windows
{
    public class DependencyProperty
    {
        public PropertyMetadata DefaultMetadata { get; set; }
        public Type OwnerType { get; set; }
        public Type PropertyType { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// A unique sentinel object; GetValue returns null, never this, for unset properties.
        /// </summary>
        public static readonly object UnsetValue = new object();

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata frameworkPropertyMetadata)
        {
            return new DependencyProperty() { Name = name, PropertyType = propertyType, OwnerType = ownerType, DefaultMetadata = frameworkPropertyMetadata};
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType)
        {
            return new DependencyProperty() { Name = name, PropertyType = propertyType, OwnerType = ownerType };
        }
    }

    public class DependencyObject
    {
        /// <summary>
        /// DependencyProperty does not override equality, so keys compare by reference, and two
        /// registrations with the same name are separate keys.
        /// </summary>
        readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();
        public object GetValue(DependencyProperty property)
        {
            if (property == null)
                throw new ArgumentNullException("property");

            object val;
            // An unset property yields null rather than any default from its metadata.
            if (!_values.TryGetValue(property, out val))
                return null;
            return val;
        }

        public void SetValue(DependencyProperty dependencyProperty, object value)
        {
            // Adds or replaces the value; a null property makes the dictionary throw
            // ArgumentNullException.
            _values[dependencyProperty] = value;
        }
    }

    public class PropertyMetadata
    {
        public PropertyMetadata(object o, PropertyChangedCallback propertyChangedCallback)
        {
            
        }
    }

    public class FrameworkPropertyMetadata : PropertyMetadata
    {
        public FrameworkPropertyMetadata(PropertyChangedCallback propertyChangedCallback):base(null, propertyChangedCallback)
        {
            
        }
    }
}
