using MiviNor.MobilePresenters.Models;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter
{
    /// <summary>
    /// A spreadsheet column header: its caption and what the header offers (filter, sort, collapse).
    /// </summary>
    public abstract class SpreadSheetHeaderBase : NotifyPropertyChangedBase
    {
        private string _title;

        public string Title
        {
            get { return _title; }
            set { _title = value; OnPropertyChanged(nameof(Title)); }
        }

        public string Tooltip { get; set; }

        /// <summary>Name of the look the header cell takes, e.g. "FractionalPropHeaderCell"; null for the plain one.</summary>
        public string Style { get; set; }

        public virtual bool FilteringAvailable { get; set; }

        public bool SortingAvailable { get; set; }

        public bool CollapseAvailable { get; set; }
    }
}
