using System.Collections.Generic;
using MiviNor.Client.Infrastructure.ViewModels;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.Converters
{
    /// <summary>
    /// Base for helpers whose converted value is a list of items; while it loads, the list holds
    /// one wait item.
    /// </summary>
    public abstract class AsyncConverterToListBase<TClassType, TDataType> : AsyncConverterHelperBase<TClassType, TDataType>
    {
        public override object Loading
        {
            get { return new List<WaitViewModel> { new WaitViewModel { WaitMessage = ClientLocalizableResources.Resource.LoadingData } }; }
        }
    }
}
