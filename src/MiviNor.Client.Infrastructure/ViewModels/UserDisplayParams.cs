/*
 * Carries which user management pane to show; only the constructor or a subclass can set it.
 */
using System.Waf.Applications;

namespace MiviNor.Client.Infrastructure.ViewModels
{
   public class UserDisplayParams
   {
      public UserManagementPane Pane { get; protected set; }

      public UserDisplayParams(UserManagementPane pane)
      {
         Pane = pane;
      }
   }
}
