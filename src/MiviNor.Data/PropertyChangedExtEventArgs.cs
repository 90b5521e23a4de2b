namespace MiviNor.Data
{
    using System.ComponentModel;

    /// <summary>
    /// Property changed event data carrying the old and new values of the property.
    /// </summary>
    public class PropertyChangedExtEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Both values are captured once at construction and are exposed read-only.
        /// </summary>
        private readonly object _oldValue;
        private readonly object _newValue;

        /// <summary>
        /// Initializes a new instance of the PropertyChangedExtEventArgs class.
        /// </summary>
        /// <param name="propertyName">
        /// Property Changed Event Args.
        /// </param>
        /// <param name="oldValue">
        /// Old Value.
        /// </param>
        /// <param name="newValue">
        /// New Value.
        /// </param>
        public PropertyChangedExtEventArgs(string propertyName, object oldValue, object newValue)
            : base(propertyName)
        {
            this._oldValue = oldValue;
            this._newValue = newValue;
        }

        /// <summary>
        /// Gets the new value set to the validated property.
        /// </summary>
        public virtual object NewValue => this._newValue;

        /// <summary>
        /// Gets the old value set to the validated property.
        /// </summary>
        public virtual object OldValue => this._oldValue;
    }
}
