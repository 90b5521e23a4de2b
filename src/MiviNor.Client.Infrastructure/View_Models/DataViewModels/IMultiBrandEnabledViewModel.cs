namespace MiviNor.Client.Infrastructure.View_Models.DataViewModels
{
    /// <summary>
    /// Marks a view model whose screen lets the user switch the brand.
    /// </summary>
    public interface IMultiBrandEnabledViewModel
    {
    }
}
