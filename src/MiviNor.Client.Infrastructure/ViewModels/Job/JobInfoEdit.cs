using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Job
{
    /// <summary>
    /// The editable part of a job's information while the job is shown. It starts from the
    /// job's stored material; a change is kept here until the job is saved.
    /// </summary>
    public class JobInfoEdit : NotifyObject
    {
        private IMaterial _material;

        public JobInfoEdit(IJobInfoExtended jobInfo)
        {
            _material = jobInfo?.Material;
        }

        public IMaterial Material
        {
            get { return _material; }
            set { SetProperty(ref _material, value, nameof(Material)); }
        }
    }
}
