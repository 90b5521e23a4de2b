/*
 * Content of one availability tab. It holds an optional title and footer, simple status rows, and
 * a spreadsheet, with flags choosing which sections are visible. Title and Footer notify on change
 * and also refresh their HasTitle and HasFooter companions.
 */
using System.Collections.Generic;
using MiviNor.MobilePresenters.Models;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.ProductView.Availability
{
    public class AvailabilityViewModel : NotifyPropertyChangedBase
    {
	    private string _title;
	    public string Title
	    {
		    get
		    {
			    return _title;
		    }
		    set
		    {
			    if(value == _title)
					return;
			    _title = value;
				OnPropertyChanged("Title");
				// HasTitle is computed from Title, so it needs its own notification or bindings to
				// it would go stale.
				OnPropertyChanged("HasTitle");
		    }
	    }
	    public bool HasTitle => !string.IsNullOrEmpty(Title);


	    /// <summary>
	    /// Plain auto-property that raises no change notification, so it must be set before the UI
	    /// reads it.
	    /// </summary>
	    public bool IsAnyItemCannotCheckGlobalAvailability { get; set; }

		private string _footer;
	    public string Footer
	    {
		    get
		    {
			    return _footer;
		    }
		    set
		    {
			    if (value == _footer)
				    return;
			    _footer = value;
			    OnPropertyChanged("Footer");
			    OnPropertyChanged("HasFooter");

		    }
	    }

	    public bool HasFooter => !string.IsNullOrEmpty(Footer);

	    public IList<AvailabilityRowViewModel> Rows { get; set; }
		public SpreadSheetModel SpreadSheet { get; set; }

	    public bool IsSpreadsheetVisible { get; set; }

	    public bool AreRowsVisible { get; set; }

		/// <summary>
		/// Rows starts as an empty list, so a model whose rows are never assigned renders no rows
		/// and not a null.
		/// </summary>
		public AvailabilityViewModel()
	    {
		    Rows = new List<AvailabilityRowViewModel>();
	    }
    }

	/// <summary>
	/// Simple row for an item without a location. Setters are internal, so values come only from
	/// code in this assembly, such as the presenter.
	/// </summary>
	public class AvailabilityRowViewModel
	{
		public string Image { get; internal set; }

		public string Text { get; internal set; }

		public string ItemNumber { get; internal set; }

		public bool IsAvailable { get; internal set; }

		public bool IsPreferred { get; internal set; }

		public string PreferredTooltip { get; internal set; }

	}
}
