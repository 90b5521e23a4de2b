/*
 * Builds the availability dialog's tab list from whichever availability view models are given, in
 * a fixed order: global first, then the enabled local ones, then the matrix real-time one.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// The availability dialog: one tab per availability source that can be asked. Local sources
    /// are left out when local availability cannot be requested, so no tabs means no inventory is
    /// configured.
    /// </summary>
    public class AvailabilityFrameViewModel : ViewModelBase
    {
        public AvailabilityFrameViewModel(string title, GlobalAvailabilityViewModel globalAvailabilityViewModel,
            LocalAvailabilityViewModel localAvailabilityViewModel, LocalAvailabilityViewModel matrixLocalAvailabilityViewModel,
            MatrixLocalAvailabilityViewModel matrixRealtimeLocalAvailabilityViewModel, string moduleName, List<string> orderNumbers)
        {
            Title = title;
            ModuleName = moduleName;
            OrderNumbers = orderNumbers;
            // A header the caller already set is kept; only a missing header gets the default
            // text.
            if (globalAvailabilityViewModel != null && globalAvailabilityViewModel.Header == null)
            {
                globalAvailabilityViewModel.Header = Resource.GlobalAvailability;
            }

            // Local tabs are dropped when null or not enabled, while the global and real-time ones
            // are added whenever they are non-null.
            var localTabs = new[] { localAvailabilityViewModel, matrixLocalAvailabilityViewModel }.Where(t => t != null && t.IsEnabled).ToList();
            // A local tab without a header takes its own title as its header.
            localTabs.Where(t => t.Header == null).ToList().ForEach(t => t.Header = t.Title);

            Tabs = new List<AvailabilityViewModel>();
            if (globalAvailabilityViewModel != null)
            {
                Tabs.Add(globalAvailabilityViewModel);
            }
            // For example, given a global view model, a disabled local one and a real-time one,
            // Tabs holds two entries: global, then real-time.
            Tabs.AddRange(localTabs);
            if (matrixRealtimeLocalAvailabilityViewModel != null)
            {
                Tabs.Add(matrixRealtimeLocalAvailabilityViewModel);
            }
        }

        public string Title { get; }

        public string ModuleName { get; }

        public List<string> OrderNumbers { get; }

        public List<AvailabilityViewModel> Tabs { get; }
    }
}
