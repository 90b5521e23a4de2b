namespace MiviNor.Client.Infrastructure.View_Models.Inventory
{
    /// <summary>
    /// View model that copies tools to a target.
    /// </summary>
    public interface ICopyToolsViewModel
    {
    }
}
