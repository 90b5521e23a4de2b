/*
 * A user with guest rights: no access to jobs, a GuestUserManager whose invites do nothing, and
 * null for the base constructor's last argument.
 */
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.Provider;
using MiviNor.DataContractsInterface.User;

namespace MiviNor.API
{
   internal class GuestUserExt : UserExt
   {
      internal GuestUserExt(IUserInfo info, IJobManager jobManager, 
         IOrderManager orderManager, 
         IToolAssemblyManager toolAssemblyManager, IDataProvider dataProvider, IUserPreferences preferences)
         : base(info, jobManager, toolAssemblyManager, dataProvider, preferences, new GuestUserManager(), orderManager, null)
      {
         HasAccessToJobs = false;
         IsGuest = true;
      }
   }
}
