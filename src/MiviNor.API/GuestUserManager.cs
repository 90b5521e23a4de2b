/*
 * User manager whose invite call does nothing with the request.
 */
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;

namespace MiviNor.API
{
   public class GuestUserManager : IUserManager
   {
      public void SendUserInvite(IInviteUserRequest request) {}
   }
}
