/*
 * Client-side copy of a workgroup member, taking id, display name, email address and status from
 * another member info. IsPending is derived from Status rather than stored.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.User;

namespace MiviNor.Data
{
    /// <summary>
    /// Wrapper for WorkgroupMemberInfo. This object is used for client side, only.
    /// </summary>
    public class WorkgroupMemberInfo : IWorkgroupMemberInfo
    {
        public WorkgroupMemberInfo(IWorkgroupMemberInfo workgroupMemberInfo)
        {
            UserId       = workgroupMemberInfo.UserId;
            DisplayName  = workgroupMemberInfo.DisplayName;
            EmailAddress = workgroupMemberInfo.EmailAddress;
            Status       = workgroupMemberInfo.Status;
        }

        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public long UserId { get; set; }
        public bool IsPending
        {
            get
            {
                // Only Confirmed gives true; Invited, Accepted, Owner, None and any unlisted value
                // give false.
                switch (Status)
                {
                    case WorkgroupUserStatus.None:
                        break;
                    case WorkgroupUserStatus.Invited:
                        return false;
                    case WorkgroupUserStatus.Confirmed:
                        return true;
                    case WorkgroupUserStatus.Accepted:
                    case WorkgroupUserStatus.Owner:
                        return false;
                }

                return default;
            }
        }
        public WorkgroupUserStatus Status { get; set; }
    }
}
