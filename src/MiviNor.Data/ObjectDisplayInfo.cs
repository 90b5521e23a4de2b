using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Display information of a value; with a display format the text is the formatted value,
    /// otherwise the description.
    /// </summary>
    public class ObjectDisplayInfo<T> : IObjectDisplayInfo<T>
    {
        public ObjectDisplayInfo(T value, string description, int imageId = 0, int? count = null, string displayTextFormat = null)
        {
            Value = value;
            Description = description;
            ImageId = imageId;
            Count = count;
            DisplayFormat = displayTextFormat;
        }

        public T Value { get; private set; }

        public string Description { get; private set; }

        public int ImageId { get; private set; }

        public int? Count { get; private set; }

        /// <summary>
        /// Format the value is shown with; null when the description is shown instead.
        /// </summary>
        public string DisplayFormat { get; private set; }

        public string DisplayText => DisplayFormat != null ? string.Format(DisplayFormat, Value) : Description;

        public string Details { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
