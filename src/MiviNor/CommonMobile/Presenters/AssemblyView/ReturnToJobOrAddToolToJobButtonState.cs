/*
 * Two states for one button: add the tool to a job, or return to the job.
 */
namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    public enum ReturnToJobOrAddToolToJobButtonState
    {
        AddToolToJob,
        ReturnToJob,
    }
}
