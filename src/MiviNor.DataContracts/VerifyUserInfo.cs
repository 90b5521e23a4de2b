/*
 * Pairs a query context with user information for verification. Both are interface-typed, so
 * KnownType lists UserInfo and QueryContextFields for the serializer.
 */
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.User;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(User.UserInfo))]
    [KnownType(typeof(QueryContextFields))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class VerifyUserInfo : IVerifyUserInfo
    {
        [DataMember]
        public IQueryContextFields QueryContext { get; set; }

        [DataMember]
        public IUserInfo UserInformation { get; set; }
    }
}
