/*
 * Records exceptions with the local time they were added and renders them as XML on demand. Add
 * and GetXml share one static list, and both lock the same object, so callers on different threads
 * can record and read concurrently without seeing a half-updated list.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

#endregion // Using Directives

namespace MiviNor.Client.Infrastructure
{
    public static class ExceptionsCollector
    {
        /// <summary>
        /// Each entry pairs an exception with DateTime.Now taken at the moment Add was called.
        /// </summary>
        private static List<KeyValuePair<Exception, DateTime>> _lastKnownExceptions = new List<KeyValuePair<Exception, DateTime>>();
        private static object _listLock = new object();

        public static void Add(Exception exception)
        {
            lock (_listLock)
            {
                _lastKnownExceptions.Add(new KeyValuePair<Exception, DateTime>(exception, DateTime.Now));
            }
        }

        public static XElement GetXml()
        {
            List<XElement> exceptionsXml = new List<XElement>();

            lock (_listLock)
            {
                // The projection runs inside the lock so the XML reflects one consistent state of
                // the list; the Date element gets the DateTime value converted to text by
                // XElement.
                exceptionsXml.AddRange(_lastKnownExceptions.Select(ex =>
                                           new XElement("LastKnownException",
                                               new XElement("Exception", ex.Key.ToString()),
                                               new XElement("Date", ex.Value))));
            }

            // With nothing recorded, this returns an empty LastKnownExceptions element rather than
            // null.
            return new XElement("LastKnownExceptions", exceptionsXml);
        }
    }
}
