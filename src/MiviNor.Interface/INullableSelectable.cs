using System.ComponentModel;

namespace MiviNor.Interface
{
    /// <summary>
    /// Three-state selection: true means yes, false means no, and null means any.
    /// </summary>
    public interface INullableSelectable : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="INullableSelectable" /> is yes.
        /// Used for Yes, No, Any selector rule behavior.
        /// </summary>
        /// <value>
        ///   <c>true</c> if yes; otherwise, <c>false</c>.
        /// </value>
        bool? IsNullableSelected { get; set; }
    }
}
