/*
 * One availability tab in the mobile model. CalculatedModel is the background computation started
 * by the presenter and doubles as LoadingTask. Content is filled in by that computation and raises
 * change notification when its reference changes.
 */
using System.Threading.Tasks;
using MiviNor.CommonMobile.Presenters.ToolAdvisor;
using MiviNor.MobilePresenters.Models;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.ProductView.Availability
{
    public class AvailabilityTabViewModel : ModelBase, ITabModel, IExceptionContainer
    {
	    public AvailabilityTabViewModel(string header)
	    {
		    Header = header;
	    }

		public string Header { get; set; }

	    private AvailabilityViewModel _content;
		public Task<AvailabilityViewModel> CalculatedModel { get; set; }
		public AvailabilityViewModel Content
		{
			get { return _content; }
			// The setter is internal, so only this assembly, here the presenter's task, assigns
			// content. Assigning the same reference raises no notification.
			internal set
			{
				if (value == _content)
					return;
				_content = value;
				OnPropertyChanged("Content");
			}
		}
	    private bool _isActive;
	    public bool IsActive
	    {
		    get { return _isActive; }
		    // Unlike Content, this setter notifies on every assignment, even when the value is
		    // unchanged.
		    set { _isActive = value;
			    OnPropertyChanged("IsActive");
		    }
	    }

	    /// <summary>
	    /// Exposing CalculatedModel lets the base model track loading until the tab's content task
	    /// finishes.
	    /// </summary>
	    public override Task LoadingTask
	    {
		    get { return CalculatedModel; }
	    }
	}
}
