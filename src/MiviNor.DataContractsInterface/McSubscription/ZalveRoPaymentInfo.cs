using MiviNor.Enumerations.Subscr;

namespace MiviNor.DataContractsInterface.McSubscription
{
    public interface ZalveRoPaymentInfo
    {
        /// <summary>
        /// Type of payment source - CreditCard or PayPal right now.
        /// </summary>
        PaymentSourceType PaymentSourceType { get; }
        /// <summary>
        /// Id in the Credit Card or PayPal Payment Gateway's vault represents this
        /// </summary>
        int PaymentSourceId { get; }
        /// <summary>
        /// If it is a credit card, it is the cardholder's name on the card.
        /// If it is PayPal, it is the email id (with @ symbol).
        /// This value is updated by the PCI compliant webservice after verifying the payment method with the gateway.
        /// </summary>
        string PaymentName { get; }
        /// <summary>
        /// If it is a credit card, it is the last four digits of the card.
        /// </summary>
        string LastFourDigits { get; }
        /// <summary>
        /// If it is a credit card, it is the expiry date of the card.
        /// </summary>
        string ExpiryDate { get; }
        /// <summary>
        /// When a new payment method is added (or when an existing one is updated) it takes a while to validate it.
        /// Once the PCI compliant webservice validates it with the gateway, it sets the boolean to true.
        /// Until then the user should not be able to make purchases or take actions that requires a validated, default payment method.
        /// </summary>
        bool IsVerified { get; }
        /// <summary>
        /// User can have multiple payment methods on file. One of them is the default payment method.
        /// This indicates whether this payment method is the default one.
        /// </summary>
        bool IsDefault { get; }
        /// <summary>
        /// Payment Gateway that is being used - PayPal or Braintree right now.
        /// </summary>
        Provider Provider { get; }
    }
}
