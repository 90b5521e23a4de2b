/*
 * View model for one tool entry: image names that raise change notifications, a name, a
 * description collection, the linked item and its ItemProperty values. Construction reads
 * CurrentSettings from the IApplicationConfiguration registered in ApplicationObjectsProvider, so
 * that registration must happen first. Property updates go through Properties, and the
 * UpdatePropertiesDoneBase callback, when set, is invoked after each update.
 */
using System;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Serializable.Api;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Performance;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.DrateDex;
using MiviNor.Common.DrateDex.Property;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Data
{
    public class ToolItemBase : ViewModelBase
    {
        #region Public Fields

        /// <summary>
        /// Optional callback invoked after properties are updated; null means no one is told.
        /// </summary>
        public Action UpdatePropertiesDoneBase;

        #endregion Public Fields

        protected IApplicationSettings ApplicationSettings;

        public ToolItemBase(Action<Exception> exceptionHandler)
        {
            ApplicationSettings = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>().CurrentSettings;

            Properties = new ItemProperty();
        }

        #region Public Properties

        public ObservableCollectionThreadSafe<string> Description
        {
            get { return _description; }
        }

        private string _artworkImageName;
        private string _imageName;
        private string _iconImageName;

        public string ImageName
        {
            get
            {
                return _imageName;
            }
            set
            {
                _imageName = value;
                // Notifies under the name Image rather than ImageName.
                RaisePropertyChanged("Image");
            }
        }

        public string Name { get; set; }

        public string ArtworkImageName
        {
            get
            {
                return _artworkImageName;
            }
            set
            {
                _artworkImageName = value;
                RaisePropertyChanged("ArtworkImageName");
            }
        }

        public string IconImageName
        {
            get
            {
                return _iconImageName;
            }
            set
            {
                _iconImageName = value;
                // Notifies under the name IconImage rather than IconImageName.
                RaisePropertyChanged("IconImage");
            }
        }

        ItemProperty _properties;
        /// <summary>
        /// Guards only swapping the ItemProperty reference; the values inside are guarded by that
        /// object's own PropertiesLock.
        /// </summary>
        readonly object _propertiesLock = new object();

        public ItemProperty Properties
        {
            get
            {
                lock (_propertiesLock)
                {
                    return _properties;
                }
            }
            set
            {
                lock (_propertiesLock)
                {
                    _properties = value;
                }
            }
        }

        public ItemBase Item { get; set; }

        public void UpdatePropertiesCallBack(Dictionary<PropId, string> properties)
        {
            // Clearing first means a null argument leaves the properties empty; in that case no
            // PropertyInitialized event fires, since Clear raises none.
            Properties.Clear();
            if (properties != null)
                Properties.CreatePropertyList(properties);

            if (UpdatePropertiesDoneBase != null)
                UpdatePropertiesDoneBase();
        }

        #endregion Public Properties

        /// <summary>
        /// Readonly and exposed through a getter only, so the same collection instance is kept for
        /// the object's lifetime and callers change only its contents.
        /// </summary>
        private readonly ObservableCollectionThreadSafe<string> _description = new ObservableCollectionThreadSafe<string>();
        #region Private Methods

        private void PopulateProperties(INodeCallOutChildrenProperties callOutChildrenProperties)
        {
            var propertyValues = callOutChildrenProperties.PropertiesValues;
            Logger.WriteLine("properties count: " + propertyValues.Keys.Count.ToString(), Logger.DebugEnum.Properties);

            Properties.Clear();
            // Each pass replaces the whole dictionary rather than adding to it: for entries A with
            // {X:1} and B with {Y:2}, the result is only {Y:2}, and PropertyInitialized fires
            // twice.
            foreach (var desc in propertyValues.Keys)
            {
                var properties = new Dictionary<PropId, string>();
                // Every branch below adds the key with its value unchanged, so each key of the
                // entry is copied as is.
                foreach (var key in propertyValues[desc].Keys)
                {
                    // adding desired GarantiedFastestShippingTime
                    if (key == PropId.GarantiedFastestShippingTime)
                        properties.Add(PropId.GarantiedFastestShippingTime, propertyValues[desc][key]);
                    else // in the default case we take the value and add it to the dictionary
                    if (PropertyUtil.IsCatalogProperty(key))
                    {
                        properties.Add(key, propertyValues[desc][key]);
                    }
                    else
                    {
                        if (key == PropId.Vendor)
                            properties.Add(PropId.Vendor, propertyValues[desc][key]);
                        else
                            properties.Add(key, propertyValues[desc][key]);
                    }
                }

                Properties.CreatePropertyList(properties);
            }

            if (UpdatePropertiesDoneBase != null)
                UpdatePropertiesDoneBase();

            // Stops the shared serializer counter once population and the callback are done.
            AppSerializerCounter.Instance.Stop();
        }

        #endregion Private Methods
    }
}
