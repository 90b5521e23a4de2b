/*
 * Bundles the query context, user details and password for creating a user, with KnownType entries
 * so the serializer can rebuild the interface-typed members as QueryContextFields and UserInfo.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContracts.User;
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.User;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(QueryContextFields))]
    [KnownType(typeof(UserInfo))]
    public partial class CreateUser : ICreateUser
    {
        #region ICreateUser members

        [DataMember]
        public IQueryContextFields QueryContext { get; set; }

        [DataMember]
        public IUserInfo UserInformation { get; set; }

        [DataMember]
        public string UserPassword { get; set; }

        #endregion
    }
}
