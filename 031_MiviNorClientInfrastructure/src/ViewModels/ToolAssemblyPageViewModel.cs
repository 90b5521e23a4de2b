using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    public class ToolAssemblyPageViewModel : ActivityViewModel
    {
        public ToolAssemblyPageViewModel(IContext context, IActivity activity) : base(context)
        {
        }
    }
}
