/*
 * Lists subscription error codes numbered explicitly from 0 to 21, with Undefined at zero;
 * explicit values keep each code's number fixed if members are reordered, which matters wherever
 * the number is stored or sent.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum McSubscriptionExceptionErrorCode
	{
		Undefined = 0,
		CardDeclined = 1,
		NotAuthorized = 2,
		/// <summary>
		/// The four organization invite failures (3, 4, 18, 19) are separate codes, so handling one
		/// leaves the others unmatched.
		/// </summary>
		OrganizationInviteFailedActiveBillingAdmin = 3,
		OrganizationInviteFailedActiveAdmin = 4,
		OrganizationFeaturesNotSupported = 5,
		InvoiceStatusIsNotPaid = 6,
		RequestedRefundAmountIsHigherThanInvoiceAmount = 7,
		NoBillingAdminFound = 8,
		InvoiceIdMismatch = 9,
		DirectDebitDeclined = 10,
		FirstNameInvalid = 11,
		LastNameInvalid = 12,
		PhoneNumberInvalid = 13,
		PostalCodeInvalid = 14,
		Address1Invalid = 15,
		InconsistentData = 16,
		UpdateDefaultIncompatiblePaymentSourceType = 17,
		OrganizationInviteFailedUserPartOfMultiUserOrganization = 18,
		OrganizationInviteFailedUserAlreadyPartOfOrganization = 19,
        PaymentSourceInvalidOrNotVerified = 20,
        AddingPaymentSourceFailed = 21,
	}
}
