using System;
using System.Runtime.Serialization;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts;


/// <summary>
/// One tool item in an assembly. Ordered members serialize first; the unordered ones follow
/// alphabetically, so renaming a member moves its position.
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
[KnownType(typeof(ToolProductInfo))]
[KnownType(typeof(ToolExtensionInfo))]
public class ToolItemInfo : DatabaseObject, IToolItemInfo
{
    [DataMember(Order = 1)]
    public long Id { get; set; }

    [DataMember(Order = 2)]
    public int Quantity { get; set; }

    [DataMember(Order = 3)]
    public string ImageName { get; set; }

    [DataMember]
    public string CreatedBy { get; set; }

    [DataMember]
    public DateTime DateCreated { get; set; }

    [DataMember]
    public string ModifiedBy { get; set; }

    [DataMember]
    public DateTime DateModified { get; set; }
    
    /// <summary>
    /// Members without Order are emitted after Id, Quantity and ImageName, sorted by name.
    /// </summary>
    [DataMember]
    public long ParentNodeId { get; set; }

    /// <summary>
    /// Nullable, so an item may have no MsToolItemId; zero is not used as that marker here.
    /// </summary>
    [DataMember]
    public long? MsToolItemId { get; set; }

    [DataMember]
    public int MsPortNumber { get; set; }

    [DataMember]
    public bool IsWpsOpen { get; set; }
        
    [DataMember]
    public Brand Brand { get; set; }

    /// <summary>
    /// Interface-typed; the concrete types must stay listed as KnownType on this class.
    /// </summary>
    [DataMember]
    public IToolProductInfo ProductInfo { get; set; }

    [DataMember]
    public IToolExtensionInfo ToolExtensionInfo { get; set; }

    [DataMember]
    public ToolStatus ToolStatus { get; set; }

    [DataMember]
    public bool HasReplacement { get; set; }

    [DataMember]
    public bool IsCustomTool { get; set; }

    [DataMember]
    public AssemblyItemGroup AssemblyItemGroup { get; set; }
}
