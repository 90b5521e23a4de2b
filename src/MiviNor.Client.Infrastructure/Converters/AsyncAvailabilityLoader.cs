/*
 * Produces the content for availability checks. Content asks an AvailabilityViewModel to update
 * itself, and Loading picks a wait message that matches the kind of check. Both members read the
 * same DataSourceObject.
 */
using System;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.Factories;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Availability;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common;

namespace MiviNor.Client.Infrastructure.Converters
{
    public class AsyncAvailabilityLoader : AsyncConverterHelperBase<AsyncAvailabilityLoader, object>
    {
        public static readonly DependencyProperty AvailabilityRequestProperty = CreateAttachedDependencyProperty("AvailabilityRequest", ContentControl.ContentProperty);

        public static object GetAvailabilityRequest(DependencyObject dependencyObject)
        {
            return dependencyObject.GetValue(AvailabilityRequestProperty);
        }

        public static void SetAvailabilityRequest(DependencyObject dependencyObject, object value)
        {
            dependencyObject.SetValue(AvailabilityRequestProperty, value);
        }

        /// <summary>
        /// Only an AvailabilityViewModel source produces content; a source of any other type, or
        /// null, gives null through the as-cast and the null-conditional call.
        /// </summary>
        public object Content
        {
            get
            {
                try
                {
                    AvailabilityViewModel source = DataSourceObject as AvailabilityViewModel;
                    return source?.UpdateViewModel();
                }
                catch (Exception e)
                {
                    ExceptionsCollector.Add(e);
                    // An error view model replaces the result, so the content area shows a failure
                    // instead of staying empty.
                    return new ExceptionMessageViewModel();
                }
            }
        }

        public override object Loading
        {
            get
            {
                // A global check gets its own message; local and matrix-local checks share the
                // local message below.
                if (DataSourceObject is GlobalAvailabilityViewModel)
                {
                    return new WaitViewModel { WaitMessage = ClientLocalizableResources.Resource.CheckingGlobalAvailability };
                }
                if (DataSourceObject is LocalAvailabilityViewModel ||
                    DataSourceObject is MatrixLocalAvailabilityViewModel)
                {
                    return new WaitViewModel { WaitMessage = ClientLocalizableResources.Resource.CheckingLocalAvailability };
                }
                // Any other source has no wait placeholder.
                return null;
            }
        }

    }
}
