using System;
using MiviNor.DataContractsInterface.User;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.Provider;

namespace MiviNor.Interface
{
    /// <summary>
    /// Central access point for the session, user, current job, assembly and order, and for
    /// replaceable services.
    /// </summary>
    public interface IContext
    {
        ISession GetSession();

        IUser GetUser();

        IUserECommerce GetUserECommerce();

        /// <summary>
        /// The brand defaults to the first value of the enum when none is given.
        /// </summary>
        T GetProvider<T>(Enumerations.Enum.Brand brand = default(Enumerations.Enum.Brand)) where T : IDataServiceProvider;

        /// <summary>
        /// Creates an instance of an interface implementation.
        /// </summary>
        T Get<T>();

        /// <summary>
        /// Stores an instance of an interface implementation to the Context for later retrieval using Get.
        ///
        /// This is used to allow extension points to be over riden by client applications.
        /// </summary>
        void Set<T>(T service);

        /// <summary>
        /// May be a temporary or inactive job; call IsCurrentJobTempOrNullOrInactive before
        /// treating it as a real saved job.
        /// </summary>
        IJob GetCurrentJob();

        IToolAssembly GetCurrentAssembly();

        IOrder GetCurrentOrder();

        IUserPreferences GetUserPreferences();

        /// <summary>
        /// One check covering three states, so callers need no separate null test first.
        /// </summary>
        bool IsCurrentJobTempOrNullOrInactive();

        /// <summary>
        /// Retrieves an instance of an exported interface from the Context, creating it if necessary.
        ///
        /// This allows applicaiton specific model code to find dependencies.
        /// </summary>
        T GetExportedService<T>() where T : class;
    }
}
