using System;

namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates display information about an object.
    /// </summary>
    public interface IObjectDisplayInfo : ICloneable
    {
        /// <summary>
        /// Description of the object.
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Id of the image representing the object.
        /// </summary>
        int ImageId { get; }
        /// <summary>
        /// Display text of the object.
        /// </summary>
        string DisplayText { get; }
        /// <summary>
        /// Count of objects represented by this object. (for Super Nodes).
        /// </summary>
        int? Count { get; }
        /// <summary>
        /// Gets the tool item information
        /// </summary>
        string Details { get; }
    }

    /// <summary>
    /// Encapsulates display information about an object, including a strongly typed value.
    /// </summary>
    /// <typeparam name="T">An arbitrary type that represents the value.</typeparam>
    public interface IObjectDisplayInfo<out T> : IObjectDisplayInfo
    {
        /// <summary>
        /// Gets the object's strongly typed value.
        /// </summary>
        T Value { get; }
    }
}
