/*
 * One command to invite a user into a workgroup, with the outcome reported as a bool.
 */
namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IWorkGroupActions
    {
        bool InviteUserInWorkGroup();
    }
}
