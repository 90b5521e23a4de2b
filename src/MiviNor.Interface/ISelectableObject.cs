using System;
using System.ComponentModel;

namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates functionality for working with selectable objects that support "Selected" state and live inside a hierarchy.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface ISelectableObject<T> : ISelectable, ICloneable, INullableSelectable
    {
        /// <summary>
        /// Gets the object data.
        /// </summary>
        /// <value>
        /// The object data.
        /// </value>
        T ObjectData { get; }

        /// <summary>
        /// Gets the sub groups.
        /// </summary>
        /// <value>
        /// The sub groups.
        /// </value>
        BindingList<ISelectableObject<T>> SubGroups { get; }

        /// <summary>
        /// Gets or sets the parent object.
        /// </summary>
        /// <value>
        /// The parent object.
        /// </value>
        ISelectableObject<T> ParentObject { get; set; }
    }
}
