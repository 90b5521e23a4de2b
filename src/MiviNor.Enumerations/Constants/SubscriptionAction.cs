/*
 * Names actions on a subscription, with Undefined as value 0.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum SubscriptionAction
    {
        Undefined = 0,
        ChangeProduct = 1,
        Cancel = 2,
        Renew = 3,
        AddQuantity = 4,
    }
}
