/*
 * Wait view model whose Title is always the localized result text.
 */
namespace MiviNor.Client.Infrastructure.ViewModels
{
    using Common.ClientLocalizableResources;

    public class QuickSearchWaitViewModel: WaitViewModel
    {
        public string Title
        {
            get
            {
                return Resource.Result;
            }
        }
    }
}
