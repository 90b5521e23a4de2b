/*
 * A serializable data contract that implements IBrowserWebServicesUser and carries two
 * authentication flags, a guest flag and a name. The DefaultValue attributes describe an anonymous
 * guest named Anonymous, but they only annotate the properties and do not assign those values.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts;

[DataContract(Namespace = "MiviNor.DataContracts")]
public class BrowserWebServicesUser : IBrowserWebServicesUser
{
    [DataMember]
    [DefaultValue(false)]
    public bool IsAuthenticated { get; set; }

    [DataMember]
    [DefaultValue(true)]
    public bool IsAnonymous { get; set; }
    [DataMember]
    [DefaultValue(true)]
    public bool IsGuest { get; set; }
    [DataMember]
    [DefaultValue("Anonymous")]
    public string Name { get; set; }
}
