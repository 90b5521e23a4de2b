/*
 * A single query that reports whether the application has administrator privileges.
 */
namespace MiviNor.Client.Infrastructure.Services
{
    public interface IApplicationServices
    {
        bool HasAdministratorPrivileges();
    }
}
