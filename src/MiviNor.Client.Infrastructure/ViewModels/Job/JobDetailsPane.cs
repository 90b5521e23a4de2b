/*
 * Names the four job detail panes: Information is 0, Tools is 1, Features is 2 and Workholding is
 * 3.
 */
using MiviNor.Client.Infrastructure.ViewModels.Generic;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.Client.Infrastructure.View_Models.Core;

namespace MiviNor.Client.Infrastructure.ViewModels.Job
{
    public enum JobDetailsPane
    {
        Information,
        Tools,
        Features,
        Workholding
    }
}
