/*
 * Read-only identity of a user linked to a customer account, plus whether that user is selected.
 */
namespace MiviNor.DataContractsInterface.PurchasingAccount
{
    public interface IJaldetiaUserInfo 
    {
        int JaldetiaUserId { get; }
        string UserName { get; }
        string FirstName { get; }
        string LastName { get; }
        bool IsSelected { get; }
    }
}
