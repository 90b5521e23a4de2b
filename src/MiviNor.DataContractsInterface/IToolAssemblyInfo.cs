using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;


namespace MiviNor.DataContractsInterface
{
    public partial interface IToolAssemblyInfo: IStatusInfo, IActivityInfo, ICollaborationStatus
    {
        long GlobalId { get; }
        long ImageId { get; }
        int Sequence { get; }
        Units UnitSystem { get; }
        string RankingEngineUsed { get; }
        string Title { get; }
        short ToolBrand { get; }
        CloudMcCatalog CloudMcCatalogGenerated { get; }
        short CatalogImageId { get; }        
        string CatalogShortDescription { get; }
        string CatalogLongDescription { get; }
        /// <summary>
        /// The default values here is put for back compatiblity only. I feel it is safer to set it in the code instead of database designer, because the v500 database
        /// can be dropped and completely recreated in the future. The setting of column default value in database designer will be lost in the next drop ans create. This also
        /// follows the same pattern used by sequence, which is put in code like " = -1"
        /// 
        /// For detail explanation regarding part number type, please see IO spec Generating MiviNor Part ID
        /// </summary>
        short ToolPartNumberType { get; } 
        short PublicationState { get; }
        int ECatalogPublicationSequenceNo { get; }
        long RuleFeatureId { get; }
        string TaperDescription { get; }
        string ExternalId { get; }

        List<string> Notes { get; set; }

        List<ItemClassification> Classifications { get; }

        List<IToolAssemblyItemInfo> ToolAssemblyItemInfos { get; }

        List<ToolAssemblyAttribute> ToolAssemblyAttributes { get; }

    }
}
