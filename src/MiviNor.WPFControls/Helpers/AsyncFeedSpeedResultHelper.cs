/*
 * Supplies the feed-and-speed rows for the current job's tool assembly, with an attached
 * IsDataUpdated property created by the base helper. ItemsSource reads the session again on each
 * get. It returns a new list of either the feed results or the blank results, chosen by the
 * inherited DataSourceObject flag. Loading exposes a list that stays empty.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.Converters;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common;
using MiviNor.Interface;
using Telerik.Windows.Controls;

namespace MiviNor.WPFControls.Helpers
{
    public class AsyncFeedSpeedResultHelper : AsyncConverterHelperBase<AsyncFeedSpeedResultHelper, bool>
    {
        /// <summary>
        /// Nothing in this class adds to this list, so Loading always returns the same empty
        /// instance.
        /// </summary>
        private readonly IList<IFeedsAndSpeedsProperty> _loadingProperties = new List<IFeedsAndSpeedsProperty>();

        /// <summary>
        /// Represents the attached IsDataUpdated dependency property.
        /// </summary>
        public static readonly DependencyProperty IsDataUpdatedProperty =
              CreateAttachedDependencyProperty("IsDataUpdated", DataControl.ItemsSourceProperty);

        public static bool GetIsDataUpdated(DependencyObject dependencyObject)
        {
            return (bool)dependencyObject.GetValue(IsDataUpdatedProperty);
        }

        public static void SetIsDataUpdated(DependencyObject dependencyObject, Object value)
        {
            dependencyObject.SetValue(IsDataUpdatedProperty, value);
        }

        public object ItemsSource
        {
            get
            {
                try
                {
                    var session = ApplicationObjectsProvider.Instance.Get<ISession>();
                    // With no session or no current job there is nothing to show, so null is
                    // returned; an exception on the way lands in the catch below.
                    if (session == null || session.Info.User.CurrentJob == null)
                    {
                        return null;
                    }

                    IToolAssembly toolAssembly = session.Info.User.CurrentJob.CurrentToolAssembly;
                    if (toolAssembly != null && toolAssembly.FeedsAndSpeedsDataModel != null)
                    {
                        // A new list is built on every get, so the binding receives a separate
                        // list rather than the model's own collection.
                        return DataSourceObject
                                        ? new List<IFeedsAndSpeedsProperty>(toolAssembly.FeedsAndSpeedsDataModel.FeedResults)
                                        : new List<IFeedsAndSpeedsProperty>(toolAssembly.FeedsAndSpeedsDataModel.BlankResults);
                    }

                    return null;
                }
                catch (Exception ex)
                {
                    // Any failure is recorded and reported as no data instead of being thrown to
                    // the caller.
                    ExceptionsCollector.Add(ex);
                    return null;
                }
            }
        }

        public override Object Loading
        {
            get { return _loadingProperties; }
        }
    }
}
