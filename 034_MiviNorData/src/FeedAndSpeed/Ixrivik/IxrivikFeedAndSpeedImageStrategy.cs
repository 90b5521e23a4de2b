using System;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed.Ixrivik
{
    public class IxrivikFeedAndSpeedImageStrategy: IFeedAndSpeedImageStrategy 
    {
       
        /// <summary>
        /// Points to a pack URI, so it resolves only where that resource assembly is loaded in a
        /// WPF-style application. A new Uri is built on every read.
        /// </summary>
        public Uri ApAeImage => new Uri($"pack://application:,,,/MiviNorClientImageResources;component/{"ApAe.png"}");
    }
}
