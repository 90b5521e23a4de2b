/*
 * Holds one item's PropId-to-string values behind the public PropertiesLock, which every read and
 * write takes. It reloads them wholesale from server data, clears them, or exports them as an
 * array or XML. Items returns the live dictionary rather than a copy. Loading a list fires
 * PropertyInitialized after the lock is released; clearing fires nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Serializable.Api;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.Data
{
    public class ItemProperty : IUISerializer
    {
        #region Private Fields



        private Dictionary<PropId, string> _properties;

        #endregion

        #region Public Events

        public event EventHandler PropertyInitialized = delegate { };

        #endregion

        #region Public Properties

        public Dictionary<PropId, string> Items
        {
            get
            {
                lock (PropertiesLock)
                {
                    return _properties;
                }
            }
        }

        public object PropertiesLock = new object();

        public IDictionary<PropId, string> PropertyNames { get; set; }
        #endregion

        #region Constructor

        public ItemProperty()
        {
            lock (PropertiesLock)
            {
                _properties = new Dictionary<PropId, string>();
            }
        }

        #endregion

        #region Public Methods

        public void CreatePropertyList(Dictionary<PropId, string> properties)
        {
            if (properties != null)
                Logger.WriteLine("properties count: " + properties.Count.ToString(), Logger.DebugEnum.Properties);

            // it is possible to create the propertylist in an asynchronous call (FastGuid) - thus the access to the list should be protected
            lock (PropertiesLock)
            {
                // Null throws ArgumentNullException and keeps the current dictionary; otherwise a
                // fresh copy replaces it, so later changes to the caller's dictionary don't reach
                // this item.
                if (properties == null)
                    throw new ArgumentNullException(nameof(properties));

                // to prevent the "properties" from a webproduct to contain more entries than _properties - we clone it (could be - it was a simple fetch counter (3200010) only)

                // refreshing the current data with new ones coming from the server

                _properties = properties.ToDictionary(entry => entry.Key, entry => entry.Value);
            }

            // Raised after the lock is released, so other threads aren't held up while handlers
            // run.
            OnPropertyInitialized();
        }
        public void CreatePropertyList(object properties)
        {
            // Anything other than a call-out object with at least one entry, null included,
            // changes nothing and raises no event.
            if (properties is INodeCallOutChildrenProperties commonUserInteractionInformation)
            {
                if (commonUserInteractionInformation.PropertiesValues.Any())
                {
                    // Takes the first entry's value dictionary and ignores the rest; PropertyNames
                    // is assigned after this call, so PropertyInitialized handlers still see the
                    // previous names.
                    CreatePropertyList(commonUserInteractionInformation.PropertiesValues.First().Value);
                    PropertyNames = commonUserInteractionInformation.PropertyNames;
                }
            }
        }

        public void Clear()
        {
            lock (PropertiesLock)
            {
                // Empties in place, so a dictionary obtained earlier from Items also becomes
                // empty.
                _properties.Clear();
            }
        }

        public string[] GetValuesList()
        {
            lock (PropertiesLock)
            {
                // Copies the values into a new array while locked, giving callers a snapshot.
                return _properties.Values.ToArray();
            }
        }

        public XElement GetXml()
        {
            var elements = new List<XElement>();
            lock (PropertiesLock)
            {
                // Items takes PropertiesLock again, which doesn't block because the lock is
                // reentrant on one thread; an empty dictionary yields an empty Properties element.
                if (Items != null)
                    elements.AddRange(Items.Select(item => new XElement("Property",
                                                                         new XElement("Key", item.Key),
                                                                         new XElement("Name", item.Key.ToString()),
                                                                         new XElement("Value", Items[item.Key]))));
            }
            return new XElement("Properties", elements);
        }

        #endregion

        #region Private Methods

        private void OnPropertyInitialized()
        {
            if (PropertyInitialized != null)
                PropertyInitialized(this, EventArgs.Empty);
        }

        #endregion
    }
}
