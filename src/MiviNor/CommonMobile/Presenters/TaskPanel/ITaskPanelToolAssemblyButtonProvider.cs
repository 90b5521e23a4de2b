namespace MiviNor.CommonMobile.Presenters.TaskPanel
{
    /// <summary>
    /// Marks screen models during which the task panel offers the tool assembly button.
    /// </summary>
    public interface ITaskPanelToolAssemblyButtonProvider
    {
    }
}
