using System;
using System.ComponentModel;

namespace MiviNor.Enumerations.Subscr
{
    /// <summary>
    /// Provides the missing description method for enums in .Net (.Net Standard).
    /// </summary>
    public static class EnumDescription
    {        
        /// <summary>
        /// Gets the description of the <see cref="Status"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="Status"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this Status enumeration)
        {
            // "Unknown" is the fallback for any value with no case below, such as an integer cast
            // to Status that names no declared member. The switch has no default branch, so this
            // first assignment is the only thing that covers it.
            string result = "Unknown";
            switch (enumeration)
            {
                case Status.Undefined:
                    result = "Undefined";
                    break;
                case Status.Approved:
                    result = "Approved";
                    break;
                case Status.Rejected:
                    result = "Rejected";
                    break;
                case Status.Pending:
                    result = "Pending";
                    break;
            }
            // A single return keeps every path on the same fallback. A Status member added later
            // without a case comes back as "Unknown", not as its name.
            return result;
        }
        /// <summary>
        /// Gets the description of the <see cref="ActivityItem"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="ActivityItem"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this ActivityItem enumeration)
        {
            // Same fallback rule as for Status. Anything not matched below, including out-of-range
            // casts, yields "Unknown".
            string result = "Unknown";
            switch (enumeration)
            {
                case ActivityItem.Undefined:
                    result = "Undefined";
                    break;
                case ActivityItem.Organization:
                    result = "Organization";
                    break;
                case ActivityItem.OrganizationProduct:
                    result = "OrganizationProduct";
                    break;
                // Each text here equals the member name. Renaming a member does not change its
                // text unless this literal changes too.
                case ActivityItem.Payment:
                    result = "Payment";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Gets the description of the <see cref="ProviderKeyMode"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="ProviderKeyMode"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this ProviderKeyMode enumeration)
        {
            // Values outside Undefined, Live and Test fall through to "Unknown".
            string result = "Unknown";
            switch (enumeration)
            {
                case ProviderKeyMode.Undefined:
                    result = "Undefined";
                    break;
                case ProviderKeyMode.Live:
                    result = "Live";
                    break;
                case ProviderKeyMode.Test:
                    result = "Test";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Gets the description of the <see cref="ProviderKeyType"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="ProviderKeyType"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this ProviderKeyType enumeration)
        {
            // Values outside Undefined, Secret and Publishable fall through to "Unknown".
            string result = "Unknown";
            switch (enumeration)
            {
                case ProviderKeyType.Undefined:
                    result = "Undefined";
                    break;
                case ProviderKeyType.Secret:
                    result = "Secret";
                    break;
                case ProviderKeyType.Publishable:
                    result = "Publishable";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Gets the description of the <see cref="InvoiceStatusType"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="InvoiceStatusType"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this InvoiceStatusType enumeration)
        {
            // Several texts here are spaced for display and differ from the member names. Callers
            // that parse the result back to the enum cannot rely on Enum.Parse for them.
            string result = "Unknown";
            switch (enumeration)
            {
                case InvoiceStatusType.Undefined:
                    result = "Undefined";
                    break;
                case InvoiceStatusType.Paid:
                    result = "Paid";
                    break;
                case InvoiceStatusType.AwaitingPayment:
                    // Example: AwaitingPayment reads "Awaiting payment", in lower case after the
                    // first word. PaymentProcessing and NotPaid below use title case instead, so
                    // casing is not uniform across this method.
                    result = "Awaiting payment";
                    break;
                case InvoiceStatusType.PartiallyPaid:
                    result = "Partially paid";
                    break;
                case InvoiceStatusType.Overdue:
                    result = "Overdue";
                    break;
                case InvoiceStatusType.Void:
                    result = "Void";
                    break;
                case InvoiceStatusType.Sent:
                    result = "Sent";
                    break;
                case InvoiceStatusType.Draft:
                    result = "Draft";
                    break;
                case InvoiceStatusType.PaymentProcessing:
                    result = "Payment Processing";
                    break;
                case InvoiceStatusType.NotPaid:
                    result = "Not Paid";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Gets the description of the <see cref="PaymentSourceType"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="PaymentSourceType"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this PaymentSourceType enumeration)
        {
            // Values outside the four listed sources fall through to "Unknown".
            string result = "Unknown";
            switch (enumeration)
            {
                case PaymentSourceType.Undefined:
                    result = "Undefined";
                    break;
                case PaymentSourceType.CreditCard:
                    result = "CreditCard";
                    break;
                case PaymentSourceType.ACH:
                    result = "ACH";
                    break;
                // The text is the bare member name, with no expansion of the abbreviation.
                case PaymentSourceType.SEPADD:
                    result = "SEPADD";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Gets the description of the <see cref="PaymentFrequencyType"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="PaymentFrequencyType"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this PaymentFrequencyType enumeration)
        {
            // The cases are not in period order, so the declaration order of the members says
            // nothing about the text order.
            string result = "Unknown";
            switch (enumeration)
            {
                case PaymentFrequencyType.Undefined:
                    result = "Undefined";
                    break;
                case PaymentFrequencyType.Monthly:
                    result = "Monthly";
                    break;
                case PaymentFrequencyType.Weekly:
                    result = "Weekly";
                    break;
                case PaymentFrequencyType.Annually:
                    result = "Annually";
                    break;
                case PaymentFrequencyType.Quarterly:
                    result = "Quarterly";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Gets the description of the <see cref="ActivityEvent"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="ActivityEvent"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this ActivityEvent enumeration)
        {
            // Most texts equal the member name. The expiration and renewal messages further down
            // are sentences instead, so they read differently from the rest in any listing.
            string result = "Unknown";
            switch (enumeration)
            {
                case ActivityEvent.Undefined:
                    result = "Undefined";
                    break;
                case ActivityEvent.BeginOrganizationProduct:
                    result = "BeginOrganizationProduct";
                    break;
                case ActivityEvent.CancelOrganizationProduct:
                    result = "CancelOrganizationProduct";
                    break;
                case ActivityEvent.UpgradeOrganizationProduct:
                    result = "UpgradeOrganizationProduct";
                    break;
                case ActivityEvent.RenewOrganizationProduct:
                    result = "RenewOrganizationProduct";
                    break;
                case ActivityEvent.CreateOrganization:
                    result = "CreateOrganization";
                    break;
                case ActivityEvent.ModifyOrganization:
                    result = "ModifyOrganization";
                    break;
                case ActivityEvent.AddUserToOrganization:
                    result = "AddUserToOrganization";
                    break;
                case ActivityEvent.RemoveUserFromOrganization:
                    result = "RemoveUserFromOrganization";
                    break;
                case ActivityEvent.ChangeBillingAdminForOrganization:
                    result = "ChangeBillingAdminForOrganization";
                    break;
                case ActivityEvent.PaymentSourceUpdated:
                    result = "PaymentSourceUpdated";
                    break;
                case ActivityEvent.PaymentSuccessful:
                    result = "PaymentSuccessful";
                    break;
                case ActivityEvent.PaymentFailed:
                    result = "PaymentFailed";
                    break;
                case ActivityEvent.AddedPaymentSource:
                    result = "AddedPaymentSource";
                    break;
                case ActivityEvent.ProductRequestReceived:
                    result = "ProductRequestReceived";
                    break;
                case ActivityEvent.ProductRequestApproved:
                    result = "ProductRequestApproved";
                    break;
                case ActivityEvent.ProductRequestRejected:
                    result = "ProductRequestRejected";
                    break;
                case ActivityEvent.UserOrganizationInviteAccepted:
                    result = "UserOrganizationInviteAccepted";
                    break;
                case ActivityEvent.UserOrganizationInviteRejected:
                    result = "UserOrganizationInviteRejected";
                    break;
                case ActivityEvent.UserOrganizationInviteSent:
                    result = "UserOrganizationInviteSent";
                    break;
                // The Month, Week and Day variants are separate members with separate texts.
                // Adding another interval needs its own case, or it shows as "Unknown".
                case ActivityEvent.SentExpirationMessageMonth:
                    result = "Sent message subscription will expire end of month";
                    break;
                case ActivityEvent.SentExpirationMessageWeek:
                    result = "Sent message subscription will expire end of week";
                    break;
                case ActivityEvent.SentExpirationMessageDay:
                    result = "Sent message subscription will expire tomorrow";
                    break;
                // SentExpirationMessage has no interval suffix and describes an already expired
                // subscription, unlike the three before it.
                case ActivityEvent.SentExpirationMessage:
                    result = "Sent message subscription is expired";
                    break;
                // The renew texts say "in a month" and "in a week", while the expiration texts say
                // "end of month" and "end of week". Keep that wording distinct if these are
                // edited.
                case ActivityEvent.SentRenewMessageMonth:
                    result = "Sent message subscription will renew in a month";
                    break;
                case ActivityEvent.SentRenewMessageWeek:
                    result = "Sent message subscription will renew in a week";
                    break;
                case ActivityEvent.SentRenewMessageDay:
                    result = "Sent message subscription will renew tomorrow";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Gets the description of the <see cref="ActivityRoute"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="ActivityRoute"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this ActivityRoute enumeration)
        {
            // The route texts are user-facing phrases that carry the product name, not the member
            // names.
            string result = "Unknown";
            switch (enumeration)
            {
                case ActivityRoute.Undefined:
                    result = "Undefined";
                    break;
                case ActivityRoute.SelfService:
                    result = "Via MiviNor Apps";
                    break;
                case ActivityRoute.McCustomerSupport:
                    result = "Via MiviNor subscription service support";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Gets the description of the <see cref="ActivityDetail"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="ActivityDetail"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this ActivityDetail enumeration)
        {
            // Only Undefined has a text. Every other ActivityDetail value, declared or not, comes
            // back as "Unknown".
            string result = "Unknown";
            switch (enumeration)
            {
                case ActivityDetail.Undefined:
                    result = "Undefined";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Gets the description of the <see cref="DiscountType"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="DiscountType"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this DiscountType enumeration)
        {
            // Display texts differ from the member names. Example: CamDataPartner reads "CAM Data
            // Consumer", and PreferredCountry reads "Country at preferred region".
            string result = "Unknown";
            switch (enumeration)
            {
                case DiscountType.Undefined:
                    result = "Undefined";
                    break;
                case DiscountType.Coupon:
                    result = "Promotional Coupon";
                    break;
                case DiscountType.Student:
                    result = "Student discount";
                    break;
                case DiscountType.Education:
                    result = "Educational Institution";
                    break;
                case DiscountType.PreferredCountry:
                    result = "Country at preferred region";
                    break;
                case DiscountType.ToolDataPartner:
                    result = "Tool Data Partner";
                    break;
                case DiscountType.CamDataPartner:
                    result = "CAM Data Consumer";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Gets the description of the <see cref="ProductId"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="ProductId"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this ProductId enumeration)
        {
            // Each product text is a readable title. Values not listed here, including any added
            // to ProductId later, show as "Unknown".
            string result = "Unknown";
            switch (enumeration)
            {
                case ProductId.Undefined:
                    result = "Undefined";
                    break;
                case ProductId.ProfessionalMC:
                    result = "Professional MiviNor Application";
                    break;
                case ProductId.FreeTrialMC:
                    result = "MiviNor Application for Free Trial";
                    break;
                case ProductId.NOVOKMT:
                    result = "JALDETIA Ixrivik";
                    break;
                case ProductId.NOVOWID:
                    result = "JALDETIA Dalnovel";
                    break;
                case ProductId.AcademicMC:
                    result = "MiviNor Application for academic usage";
                    break;
                case ProductId.CountryPromotionMC:
                    result = "MiviNor Application for regional promotion";
                    break;
                case ProductId.JALDETIA:
                    // The text states that JALDETIA covers all Jaldetia brands, as distinct from the
                    // single-brand NOVOKMT and NOVOWID above.
                    result = "JALDETIA (All Jaldetia Brands)";
                    break;
                case ProductId.AccountsWebSite:
                    result = "MiviNor Accounts Management Website";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Gets the description of the <see cref="Provider"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="Provider"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this Provider enumeration)
        {
            // Provider holds payment, tax, shipping and inventory services together. Any provider
            // without a case here shows as "Unknown".
            string result = "Unknown";
            switch (enumeration)
            {
                case Provider.Undefined:
                    result = "Undefined";
                    break;
                case Provider.Stripe:
                    result = "Stripe";
                    break;
                // The Zoho entries keep their currency or subscription suffix in the text, so each
                // one stays distinguishable in a listing.
                case Provider.ZohoUsd:
                    result = "ZohoUsd";
                    break;
                case Provider.Slimpay:
                    result = "Slimpay";
                    break;
                case Provider.ZohoEurSubscr:
                    result = "ZohoEurSubscr";
                    break;
                case Provider.ZohoEur:
                    result = "ZohoEur";
                    break;
                case Provider.BrainTree:
                    result = "BrainTree";
                    break;
                case Provider.Chargebee:
                    result = "Chargebee";
                    break;
                case Provider.Avalara:
                    result = "Avalara Tax Provider";
                    break;
                case Provider.ShipEngine:
                    result = "Ship Engine";
                    break;
                case Provider.McInventory:
                    result = "Mc Inventory";
                    break;
                case Provider.Ups:
                    result = "Ups Shipping";
                    break;
            }
            return result;
        }
    }
}
