/*
 * Empty interface; types implementing it gain no required members.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IAuthenticateUser
    {
    }
}
