namespace Microsoft.Win32
{
    /// <summary>
    /// Represents a common dialog to open files.
    /// </summary>
    public sealed class OpenFileDialog 
    {
        #region Properties

        /// <summary>
        /// Stores dialog options only; this class shows nothing and opens no file.
        /// </summary>
        public string Title { get; set; }

        public string Filter { get; set; }

        public string FileName { get; set; }

        public bool Multiselect { get; set; }

        public string InitialDirectory { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Shows the dialog: this platform has none to show, so no file is chosen.
        /// </summary>
        /// <returns>False, as when the user cancels.</returns>
        public bool ShowDialog()
        {
            return false;
        }

        #endregion
    }
}
