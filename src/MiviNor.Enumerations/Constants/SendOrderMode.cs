/*
 * Names how an order is sent; McmTab (3) equals Transfer (0x1) and SendCopy (0x2) OR-ed together.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum SendOrderMode
    {
        Transfer = 0x1,
        SendCopy = 0x2,
        McmTab = 3,
    }
}
