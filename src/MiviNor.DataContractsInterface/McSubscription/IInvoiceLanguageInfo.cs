using MiviNor.Enumerations.Oav;

namespace MiviNor.DataContractsInterface.McSubscription
{
    /// <summary>
    /// Invoice language mapped to a product.
    /// </summary>
    public interface IInvoiceLanguageInfo
    {
        /// <summary>
        /// Id of the product that the invoice language mapping applies to
        /// </summary>
        int Id { get; }
        string Name { get; }
        string Description { get; }
        LanguageId Language { get; set; }
    }
}
