/*
 * Lists a user's tool packages and adds or deletes a package described by an IToolPackageInfo.
 */
namespace MiviNor.Interface.ApiManagers
{
    using System.Collections.Generic;
    using DataContractsInterface;

    public interface IToolPackageManager
    {
        IList<IToolPackage> GetUsersToolPackages(IUser user);
        IToolPackage AddToolPackageToUser(IToolPackageInfo toolPackageInfo);
        void DeleteToolPackageFromUser(IToolPackageInfo toolPackageInfo);
    }
}
