namespace MiviNor.Enumerations.Ecom
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum PriceAdjustmentType
    {
        Undefined = 0,
        SubOrderDiscount = 1,
        SubOrderItemQuantityPriceAdjustment = 2,
        ItemQuantityPriceAdjustment = 3,
        ItemTotalMargin = 4,
        SubOrderMargin = 5,
    }

    #endregion Auto Enum from DB Generator
}
