using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Represents a property for the result node.
    /// Caption(for display), name (the actual property name), value(the actual property value)
    /// </summary>
    public class ResultItemProperty : IResultItemProperty
    {
        #region IResultItemProperty implmentation
        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        public string Caption { get; set; }
        /// <summary>
        /// This is not set by either constructor, so it stays false unless set later.
        /// </summary>
        public bool HasLocalizationInfo { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }
        /// <summary>
        /// This can be true only if it was requested and the value is visible text.
        /// </summary>
        public bool IsVisible { get; set; }
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public object Value { get; set; }
        /// <summary>
        /// Gets or sets the unit property.
        /// </summary>
        /// <value>
        /// The unit property.
        /// </value>
        public string UnitProperty { get; set; }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultItemProperty" /> class.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="unitProperty">The unit property.</param>
        public ResultItemProperty(string caption, string name, bool isVisible, object value, string unitProperty)
        {
            // IsVisible depends on the value's ToString, so a value whose text is empty or only
            // whitespace is hidden.
            this.Caption = caption;
            this.Name = name;
            this.Value = value;
            this.UnitProperty = unitProperty;
            // A null value makes the property invisible whatever isVisible says.
            this.IsVisible = isVisible && value != null && !string.IsNullOrWhiteSpace(value.ToString());
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultItemProperty" /> class.
        /// The caption will be the same as the name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="unitProperty">The unit property.</param>
        public ResultItemProperty(string name, bool isVisible, object value, string unitProperty)
            : this(name, name, isVisible, value, unitProperty)
        {
        }
    }
}
