using System;

namespace MiviNor.Enumerations.Constants
{
    /// <summary>
    /// This is a flags type with no zero member. Steps can be OR'd together, for example Edit |
    /// Review = 0x0C.
    /// </summary>
    [Flags]
    public enum ShoppingCartMode
    {
        Init                = 0x0001,
        AccountSelection    = 0x0002,
        Edit                = 0x0004,
        Review              = 0x0008,
        Confirm             = 0x0010,
        Full = 17,
        CommitCart = 18,
        RequestQuote = 19,
        ShoppingCart = 20,
        OpenOrder = 21,
        ReviewOrder = Review,
        ConfirmOrder = Confirmation,
        Cart = 24,
        Confirmation = 25,
        // The cart screens' names of the order's modes: a cart shopped in is ShoppingCart, an open
        // order being edited is OpenOrder, as Order sets them.
        Shopping = ShoppingCart,
        Editing = OpenOrder,
        PurchaseOrder = 28,
    }
}
