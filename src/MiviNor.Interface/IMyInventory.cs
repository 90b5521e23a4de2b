namespace MiviNor.Interface
{
    /// <summary>
    /// The My Inventory page of My Shop.
    /// </summary>
    public interface IMyInventory
    {
    }
}
