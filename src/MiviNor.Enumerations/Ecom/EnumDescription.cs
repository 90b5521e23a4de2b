namespace MiviNor.Enumerations.Ecom
{
    /// <summary>
    /// Class to return the string description of Enums
    /// </summary>
    public static class EnumDescription
    {
        /// <summary>
        /// This class shares the name EnumDescription with the one in MiviNor.Enumerations.Pub, so
        /// a file importing both namespaces must qualify the name. Values without a case return
        /// "Unknown". Each label equals its member name, and ExactValue keeps no space.
        /// </summary>
        public static string Description(this PriceAdjustmentValueType enumeration)
        {
            var description = "Unknown";
            switch (enumeration)
            {
                case PriceAdjustmentValueType.Undefined:
                    description = "Undefined";
                    break;
                case PriceAdjustmentValueType.Percentage:
                    description = "Percentage";
                    break;
                case PriceAdjustmentValueType.Multiplier:
                    description = "Multiplier";
                    break;
                case PriceAdjustmentValueType.Difference:
                    description = "Difference";
                    break;
                case PriceAdjustmentValueType.ExactValue:
                    description = "ExactValue";
                    break;
            }

            return description;
        }

        /// <summary>
        /// Labels here are sentences rather than names. For example, SubOrderDiscount gives
        /// "Discount applied to suborder subtotal", so the label differs from ToString() for every
        /// listed member except Undefined.
        /// </summary>
        public static string Description(this PriceAdjustmentType enumeration)
        {
            var description = "Unknown";
            switch (enumeration)
            {
                case PriceAdjustmentType.Undefined:
                    description = "Undefined";
                    break;
                case PriceAdjustmentType.SubOrderDiscount:
                    description = "Discount applied to suborder subtotal";
                    break;
                case PriceAdjustmentType.SubOrderItemQuantityPriceAdjustment:
                    description = "Item Quantity Price Adjustments applicable to all items of a Vendor";
                    break;
                case PriceAdjustmentType.ItemQuantityPriceAdjustment:
                    description = "Per Item Quantity based price adjustments";
                    break;
                case PriceAdjustmentType.ItemTotalMargin:
                    description = "Per Item based total margin";
                    break;
                case PriceAdjustmentType.SubOrderMargin:
                    description = "Sub order margin based on sub order total";
                    break;
            }

            return description;
        }
    }
}
