/*
 * Settable identity flags and a name for a browser web-services user; the three flags are
 * independent booleans.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IBrowserWebServicesUser
    {
        bool IsAuthenticated { get; set; }
        bool IsAnonymous { get; set; }
        bool IsGuest { get; set; }
        string Name { get; set; }
    }

}
