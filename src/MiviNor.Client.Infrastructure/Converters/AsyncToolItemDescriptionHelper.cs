/*
 * Fills an ItemsControl with the description of a tool item. The attached ToolItemDescription
 * property is made by the base class factory with ItemsControl.ItemsSourceProperty, and its value
 * reaches ItemsSource and Loading as DataSourceObject. ItemsSource gets the description from the
 * current session, through the user's data provider and its tools tree provider. Loading supplies
 * the loading text as a placeholder.
 */
using System;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Converters
{
    public class AsyncToolItemDescriptionHelper : AsyncConverterHelperBase<AsyncToolItemDescriptionHelper, object>
    {
        /// <summary>
        /// Fills ItemsControl.ItemsSource, so Loading is a one-item list holding the loading text.
        /// </summary>
        public static readonly DependencyProperty ToolItemDescriptionProperty = CreateAttachedDependencyProperty("ToolItemDescription", ItemsControl.ItemsSourceProperty);

        public static object GetToolItemDescription(DependencyObject dependencyObject)
        {
            return dependencyObject.GetValue(ToolItemDescriptionProperty);
        }

        /// <summary>
        /// Any object can be stored, but only an IToolsSourceInfo leads to a description.
        /// </summary>
        public static void SetToolItemDescription(DependencyObject dependencyObject, object value)
        {
            dependencyObject.SetValue(ToolItemDescriptionProperty, value);
        }

        public object ItemsSource
        {
            get
            {
                try
                {
                    // A null source, a missing session or a source that is not IToolsSourceInfo
                    // all give null.
                    if (DataSourceObject == null)
                    {
                        return null;
                    }
                    // Only the session itself is checked for null. A null further along the chain
                    // from Info to ToolsTreeDataProvider throws, and the catch turns that into a
                    // null result.
                    var session = ApplicationObjectsProvider.Instance.Get<ISession>();
                    if (session == null)
                    {
                        return null;
                    }
                    if (DataSourceObject is IToolsSourceInfo source)
                    {
                        return session.Info.User.DataProvider.ToolsTreeDataProvider.GetDescription(source);
                    }
                    return null;
                }
                catch (Exception ex)
                {
                    ExceptionsCollector.Add(ex);
                    // Failures are recorded and leave ItemsSource null, the same result as having
                    // nothing to describe.
                    return null;
                }
            }
        }

        /// <summary>
        /// Expression-bodied, so each read builds a new list instead of sharing one.
        /// </summary>
        public override object Loading => new List<string> { ClientLocalizableResources.Resource.LoadingData };
    }
}
