/*
 * Extension methods that turn recipients, shipping addresses and availability lists into single
 * display strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.MobilePresenters.Presenters.ECommerce
{
    public static class ShoppingCartHelper
    {
        public static string GetDescription(this IRecipientInfo recipient)
        {
            // Fields are joined with single spaces, so a null field leaves a doubled space.
            return string.Format("{0} {1} {2}", recipient.RecipientId, recipient.SalesOrganization, recipient.Name);
        }

        public static string GetDescription(this IShippingAddress address)
        {
            return string.Format("{0} {1} {2} {3} {4} {5}",  address.HouseNo, address.Street, address.City, address.State, address.ZipCode, address.ShippingAddressId);
        }

        public static string GetDescription(this IEnumerable<IAvailability> availabilities)
        {
            if (availabilities == null)
            {
                return string.Empty;
            }
            // One line per availability, quantity then two spaces then the date in the current
            // culture's short format; an empty sequence gives an empty string, as null does.
            return string.Join(Environment.NewLine, availabilities.Select(x => x.AvailableQuantity + "  " + x.AvailableOnDate.ToShortDateString()));
        }
    }
}
