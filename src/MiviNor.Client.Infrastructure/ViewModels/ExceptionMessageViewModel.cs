using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>Shown in place of a page's content when loading it failed.</summary>
    public class ExceptionMessageViewModel : View.ViewModelBase
    {
        public string Message { get; set; } = Resource.UnknownError;
    }
}
