namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    /// DataConstants. 
    /// </summary>
    public static class DataConstants
    {
        /// <summary>
        /// CatalogNumber consumed by pages.
        /// </summary>
        public const string CatalogNumber = "Catalog Number";

        /// <summary>
        /// The ansi catalog number.
        /// </summary>
        public const string AnsiCatalogNumber = "ANSI Catalog Number";

        /// <summary>
        /// The iso catalog number.
        /// </summary>
        public const string IsoCatalogNumber = "ISO Catalog Number";

        /// <summary>
        /// Grade consumed by pages.
        /// </summary>
        public const string Grade = "grade";

        /// <summary>
        ///  The order number.
        /// </summary>
        public const string OrderNumber = "Order Number";

        /// <summary>
        /// The product description.
        /// </summary>
        public static string ProductDescription = "Description";
    }
}
