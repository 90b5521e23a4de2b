using System;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter
{
    /// <summary>
    /// A header with a check box that selects or deselects every row; CheckedChanged is raised
    /// whenever IsChecked changes.
    /// </summary>
    public class CheckableSpreadSheetHeader : SpreadSheetHeaderBase
    {
        private bool _isChecked;

        public event EventHandler CheckedChanged;

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (value == _isChecked)
                    return;
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
