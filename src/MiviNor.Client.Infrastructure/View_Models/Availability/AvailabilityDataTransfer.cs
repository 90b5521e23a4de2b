/*
 * Carries one availability view model, set once in the constructor and read-only after that.
 */
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.Infrastructure.View_Models.Availability
{
	public class AvailabilityDataTransfer
	{
		public AvailabilityViewModel ViewModel { get; private set; }
		public AvailabilityDataTransfer(AvailabilityViewModel viewModel)
		{
			ViewModel = viewModel;
		}
	}
}
