/*
 * Extension method that gives a ClientAppPrivateLabel value its display name from the enum's
 * description text.
 */
using MiviNor.Enumerations.User;

namespace MiviNor.Common.DrateDex
{
    public static class ClientAppPrivateLabelHelper
    {
        public static string ToDisplayName(this ClientAppPrivateLabel capl)
        {
            return (EnumDescription.Description(capl));
        }
    }
}
