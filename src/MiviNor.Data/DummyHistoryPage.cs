namespace MiviNor.Data
{
    /// <summary>
    /// This is an example of a page, which has only a string to display.
    /// </summary>
    public class DummyHistoryPage : NavigationPointer
    {
        private readonly string _text;

        /// <summary>
        /// Gets the display string.
        /// </summary>
        public string Text { get { return _text; } }

        /// <summary>
        /// Never a root page, so navigation history always treats it as a page that can be left.
        /// </summary>
        public override bool IsRootPage { get { return false; }}

        /// <summary>
        /// Initializes a new instance of the <see cref="DummyHistoryPage"/> class.
        /// </summary>
        /// <param name="text">String to be displayed after navigation.</param>
        public DummyHistoryPage(string text)
        {
            _text = text;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return _text;
        }
    }
}
