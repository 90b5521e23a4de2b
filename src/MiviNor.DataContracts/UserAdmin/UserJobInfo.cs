/*
 * Data contract of four strings: a user role and a job's title, description and material
 * description. They serialize alphabetically because no Order is set.
 */
namespace MiviNor.DataContracts.UserAdmin
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
    public class UserJobInfo
    {
        #region public properties
        [DataMember]
        public string UserRole { get; set; }


        [DataMember]
        public string JobTitle { get; set; }


        [DataMember]
        public string JobDescription { get; set; }


        [DataMember]
        public string JobMaterialDescription { get; set; }
        #endregion
    }
}
