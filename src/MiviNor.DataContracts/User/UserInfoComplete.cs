/*
 * Bundles a user's profile, preferences, current workgroup and profile option lists into one
 * serializable object. Each member is an interface, and the four KnownType entries name the
 * concrete classes the serializer may expect.
 */
using System.Runtime.Serialization;

using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContracts.User
{
    [DataContract(Namespace = "MiviNor.DataContracts.User")]
    [KnownType(typeof(UserInfo))]
    [KnownType(typeof(UserPreferences))]
    [KnownType(typeof(WorkgroupInfo))]
    [KnownType(typeof(UserProfileOptions))]
    public class UserInfoComplete : IUserInfoComplete
    {
        [DataMember] public IUserInfo UserInfo { get; set; }
        [DataMember] public IUserPreferences UserPreferences { get; set; }
        [DataMember] public IWorkgroupInfo CurrentWorkgroup { get; set; }
        [DataMember] public IUserProfileOptions UserProfileOptions { get; set; }
    }
}
