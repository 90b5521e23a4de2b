using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContractsInterface
{
    public interface IWorkgroupInfo
    {
        /// <summary>
        /// Gets the workgroup id (not company id). This is NOT the same as
        /// User.MiviNorWorkgroupId property.
        /// </summary>
        int Id { get; }
        /// <summary>
        /// The workgroup name assigned by the administrator.
        /// </summary>
        string WorkgroupName { get; }
        /// <summary>
        /// The company that administrates the workgroup.
        /// </summary>
        string CompanyName { get; }
        /// <summary>
        /// Workgroup description
        /// </summary>
        string Description { get; }
        /// <summary>
        /// The list of users who are members of this workgroup.
        /// </summary>
        List<IWorkgroupMemberInfo> Members { get; }
    }

    /// <summary>
    /// A member of a workgroup as seen by the cloud user store.
    /// </summary>
    public interface IWorkgroupMemberInfo
    {
        /// <summary>
        /// Gets the user id of the user. This is the Metalworking cloud userid.
        /// This is NOT the same as the User.MiviNorUserId property that
        /// holds the MiviNor user id.
        /// </summary>
        long UserId { get; }

        /// <summary>
        /// gets the display name of the user.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets the email address of the user.
        /// </summary>
        string EmailAddress { get; }
        /// <summary>
        /// State of the member within the workgroup.
        /// </summary>
        WorkgroupUserStatus Status { get; }
    }

    /// <summary>
    /// Result of a workgroup service call, carrying the workgroup it acted on.
    /// </summary>
    public interface IWorkgroupServiceResult : IMessageRequestResult
    {
        /// <summary>
        /// The operation that was performed by the service.
        /// </summary>
        WorkgroupOperationResult WorkgroupOperationResult { get; }

        /// <summary>
        /// The workgroup that was the target of the operation.
        /// </summary>
        IWorkgroupInfo WorkgroupInfo { get; }
    }
}
