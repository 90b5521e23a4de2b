using System;
using System.Windows;
using System.Windows.Controls;

namespace MiviNor.Client.UI.Helpers
{
    /// <summary>
    /// Class specifying information about a window border
    /// </summary>
    public class WindowBorder
    {
        /// <summary>
        /// The framework element that is used as a border
        /// </summary>
        public FrameworkElement Element
        {
            get;
            private set;
        }
        /// <summary>
        /// The position of the border
        /// </summary>
        public BorderPosition Position
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowBorder"/> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="element">The element.</param>
        public WindowBorder(BorderPosition position, FrameworkElement element)
        {
            // Every WindowBorder must reference an element; the position itself is not validated.
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            Position = position;
            Element = element;
        }
    }
}
