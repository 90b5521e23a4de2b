/*
 * Key enum with Delete, Return, F2, LeftCtrl and RightCtrl, numbered 0 to 4 in that order.
 */
namespace System.Windows.Input
{
    public enum Key
    {
        Delete,
        Return,
        F2,
        LeftCtrl,
        RightCtrl
    }
}
