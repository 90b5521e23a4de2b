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
        /// A pack URI in the form the other shared image URIs take, which parses without WPF's pack
        /// scheme too. A new Uri is built on every read.
        /// </summary>
        public Uri ApAeImage => new Uri($"pack://application:8/MiviNorClientImageResources;component/{"ApAe.png"}");
    }
}
