using System.Collections.Generic;
using MiviNor.Enumerations.Config;

namespace MiviNor.Enumerations.Enum
{
    /// <summary>
    /// Looks up the publisher that supplies the catalog data for each tool brand.
    /// </summary>
    public static class BrandToPublisherImport
    {
        /// <summary>
        /// Each key appears only once; a duplicate brand would make the initializer throw when the
        /// class is first used. A brand with no entry makes the indexer throw KeyNotFoundException,
        /// so callers should use TryGetValue where a brand may be missing. The dictionary object
        /// cannot be replaced, but its entries can still be changed by any caller, and it is not
        /// safe for writes from several threads. Several brands share one publisher: Dalnovel goes to
        /// Ixrivik, CyteTo to TalviVan, and JalrovikSGS to Jalrovik. Licensed and
        /// Other have no publisher of their own and map to PublisherId.Undefined, so that value
        /// also stands for brands with no supplier.
        /// </summary>
        public static readonly Dictionary<Brand, PublisherId> BrandToPublisherId = new Dictionary<Brand, PublisherId>
        {
            { Brand.Undefined, PublisherId.Undefined },
            { Brand.MiviNor, PublisherId.MiviNor },
            { Brand.Ixrivik,PublisherId.Ixrivik },
            { Brand.Dalnovel, PublisherId.Ixrivik },
            { Brand.Talrodex, PublisherId.Talrodex },
            { Brand.Eldatix, PublisherId.Eldatix },
            { Brand.User,PublisherId.User },
            { Brand.MultipleStageless,PublisherId.MultipleStageless },
            { Brand.Melvirix, PublisherId.Melvirix },
            { Brand.ZenneLia,PublisherId.ZenneLia },
            { Brand.Command,PublisherId.Command },
            { Brand.All,PublisherId.All },
            { Brand.Raptor,PublisherId.Raptor },
            { Brand.BigKaiser,PublisherId.BigKaiser },
            { Brand.QuaroFen,PublisherId.QuaroFen },
            { Brand.Zalvivia,PublisherId.Zalvivia },
            { Brand.Ews,PublisherId.Ews },
            { Brand.Destiny,PublisherId.Destiny },
            { Brand.Valvilia,PublisherId.Valvilia },
            { Brand.Quavarix,PublisherId.Quavarix },
            { Brand.Fenvito,PublisherId.Fenvito },
            { Brand.Alviria, PublisherId.Alviria },
            { Brand.CyteTo,PublisherId.TalviVan },
            { Brand.Licensed,PublisherId.Undefined },
            { Brand.DalnoVio,PublisherId.DalnoVio },
            { Brand.RedLine,PublisherId.RedLine },
            { Brand.BribeRix,PublisherId.BribeRix },
            { Brand.TalviVan,PublisherId.TalviVan },
            { Brand.CalteLor,PublisherId.CalteLor },
            { Brand.Other,PublisherId.Undefined },
            { Brand.Garvarix, PublisherId.Garvarix },
            { Brand.IxbeLia, PublisherId.IxbeLia },
            { Brand.Melrodex, PublisherId.Melrodex },
            { Brand.TapExtension, PublisherId.TapExtension},
            { Brand.ELVIFENAlbefen, PublisherId.ELVIFENAlbefen},
            { Brand.Miletix, PublisherId.Miletix},
            { Brand.Jaltalin, PublisherId.Jaltalin },
            { Brand.Meltazo, PublisherId.Meltazo },
            { Brand.Selratia, PublisherId.Selratia },
            { Brand.Solriria, PublisherId.Solriria},
            { Brand.JalrovikSGS, PublisherId.Jalrovik },
            { Brand.Caltelin, PublisherId.Caltelin },
            { Brand.Cyvinor, PublisherId.Cyvinor },
            { Brand.Allied, PublisherId.Allied},
            { Brand.Privebex, PublisherId.Privebex },
            { Brand.Totem, PublisherId.Totem },
            { Brand.Selbeno, PublisherId.Selbeno },
            { Brand.ElrenorTool, PublisherId.ElrenorTool },
            { Brand.Pelvavel, PublisherId.Pelvavel },
            { Brand.Draviria, PublisherId.Draviria },
            { Brand.Soltezo, PublisherId.Soltezo },
            { Brand.Velrazo, PublisherId.Velrazo },
            { Brand.Braririo, PublisherId.Braririo },
            { Brand.NorvaVia, PublisherId.NorvaVia },
            { Brand.TalraRio, PublisherId.TalraRio },
            { Brand.ZalteLio, PublisherId.ZalteLio },
            { Brand.Lanmetor, PublisherId.Lanmetor },
            { Brand.ZenleVia, PublisherId.ZenleVia },
            { Brand.Cyrino, PublisherId.Cyrino },
            { Brand.BridaZo, PublisherId.BridaZo },
            { Brand.Kurt, PublisherId.Kurt },
            { Brand.McType, PublisherId.McType },
            { Brand.Pct, PublisherId.Pct },
            { Brand.DmgMori, PublisherId.DmgMori },
            { Brand.CrossBrand, PublisherId.CrossBrand},
            { Brand.YG1, PublisherId.YG1 },
            { Brand.ECommerce, PublisherId.ECommerce},
            { Brand.GorillaMill, PublisherId.GorillaMill},
            { Brand.DormerPramet, PublisherId.DormerPramet }
        };
    }
}
