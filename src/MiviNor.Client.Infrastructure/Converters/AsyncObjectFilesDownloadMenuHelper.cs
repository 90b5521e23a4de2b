/*
 * Supplies a download menu for a KeyValueModel through an attached property. The item source is
 * read from DataSourceObject, which the generic base class holds. While that is loading, Loading
 * returns a one-item placeholder menu. When the real items are built, an
 * ObjectFilesDownloadMenuProvider makes the menu, and any exception is recorded instead of being
 * thrown into the binding.
 */
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.ClientLocalizableResources;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using MenuItem = MiviNor.Client.Infrastructure.Menu.MenuItem;

namespace MiviNor.Client.Infrastructure.Converters
{
    public class AsyncObjectFilesDownloadMenuHelper : AsyncConverterHelperBase<AsyncObjectFilesDownloadMenuHelper, KeyValueModel>
    {
        #region Dependency Properties

        /// <summary>
        /// Created through the base helper and linked with ItemsControl.ItemsSourceProperty.
        /// </summary>
        public static readonly DependencyProperty KeyValueModelProperty = CreateAttachedDependencyProperty(nameof(KeyValueModel), ItemsControl.ItemsSourceProperty);

        #endregion

        #region Methods


        #region Getters / Setters

        public static KeyValueModel GetKeyValueModel(DependencyObject dependencyObject)
        {
            return (KeyValueModel)dependencyObject.GetValue(KeyValueModelProperty);
        }

        public static void SetKeyValueModel(DependencyObject dependencyObject, ViewModels.AssemblyNodeViewModel value)
        {
            dependencyObject.SetValue(KeyValueModelProperty, value);
        }

        #endregion

        /// <summary>
        /// A new provider and a new list are built on every read. A null source gives null. An
        /// exception is added to ExceptionsCollector and also gives null.
        /// </summary>
        public BindingList<IMenuItem> ItemsSource
        {
            get
            {
                try
                {
                    if (DataSourceObject == null)
                        return null;

                    return new ObjectFilesDownloadMenuProvider(DataSourceObject).MenuItems;
                }
                catch (Exception e)
                {
                    ExceptionsCollector.Add(e);
                    return null;
                }
            }
        }
        public override object Loading
        {
            get
            {
                // A fresh list is built on each read, holding only the loading-text item.
                var retVal = new BindingList<IMenuItem>
                {
                    new MenuItem(Resource.LoadingData)
                };
                return retVal;
            }
        }

        #endregion
    }
}
