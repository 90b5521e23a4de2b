/*
 * Performance counter with a shared static Instance and settable Enabled and AppSerializer
 * properties. The add, complete and Stop methods have empty bodies. GetXml returns a single
 * element named "test", and GetLastCalledUris returns a new empty list on each call.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;
using MiviNor.Common.Core.Helpers;

#region using

#endregion

namespace MiviNor.Common.Core.Performance
{
	public class AppSerializerCounter
	{
        public static AppSerializerCounter Instance { get; } = new AppSerializerCounter();

		public AppSerializerCounter()
		{
		}

		public class WebServiceCallStatistic
		{
			public object URI { get; set; }

			public object TimeCalled { get; set; }

			public object Elapsed { get; set; }
		}

		public bool Enabled { get; set; }

		public AppSerializerTypes AppSerializer { get; set; }

		public void AddWebServiceCallStatistic(Uri uri)
		{
		}

		public void CompleteWebServiceCallStatistic(Uri uri)
		{
		}

		public XElement GetXml()
		{
			return new XElement("test");
		}

		public IEnumerable<WebServiceCallStatistic> GetLastCalledUris()
		{
			return new List<WebServiceCallStatistic>();
		}

		public void Stop()
		{
		}
	}
}
