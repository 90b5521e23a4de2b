/*
 * Collects the fields of a price quote request: the distributors to ask, the requester's company
 * and contact details, a user record, free-form additional text and an IsUpdateInfo flag.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.User;

namespace MiviNor.Interface
{
    public interface IPriceQuoteRequestInformation
    {
        IList<string> Distributors { get; set; }
        string CompanyName { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string CustomerCode { get; set; }
        string EmailAddress { get; set; }
        string PhoneNumber { get; set; }
        IUserInfo UserInfo { get; set; }
        bool IsUpdateInfo { get; set; }
        string AdditionalInfo { get; set; }
    }
}
