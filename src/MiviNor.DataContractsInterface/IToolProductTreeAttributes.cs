using System;

namespace MiviNor.DataContractsInterface
{
    public class IToolProductTreeAttributes
    {
        /// <summary>
        /// Shares its name with the interface below; they don't clash because they live in
        /// different namespaces.
        /// </summary>
        public static readonly DateTime LastFileSerializationFormatChangeUtc = new DateTime(2020, 3, 19, 0, 0, 0, DateTimeKind.Utc);
    }
}

namespace MiviNor.DataContractsInterfaceToolProduct
{
    public interface IToolProductTreeAttributes
    {
        /// <summary>
        /// Deprecated. this attribute is not being populated anywhere actually. 
        /// </summary>
        DateTime CacheTimeStampUtc { get; set; }

        /// <summary>
        /// Settable timestamp kept next to the UTC one, which is marked deprecated.
        /// </summary>
        DateTime CacheTimeStampGmt { get; set; }
        /// <summary>
        /// Counts are bytes, so each lies between 0 and 255; a paired minimum and maximum are
        /// separate fields with no enforced ordering.
        /// </summary>
        byte MaximumHousingCount { get; set; }
        byte MaximumCartridgeCount { get; set; }
        byte MinimumSpindleCount { get; set; }
        byte MaximumSpindleCount { get; set; }
        byte MinimumArbourConnectionCount { get; set; }
        byte MaximumArbourConnectionCount { get; set; }
        byte MinimumInsertCount { get; set; }
        byte MaximumInsertCount { get; set; }
        byte MinimumOtherPartCount { get; set; }
        byte MaximumOtherPartCount { get; set; }
        byte MinimumCutoffLocatingCount { get; set; }
        byte MaximumCutoffLocatingCount { get; set; }
        byte MinimumAdapterCount { get; set; }
        byte MaximumAdapterCount { get; set; }

        /// <summary>
        /// For common parts
        /// </summary>
        long McCatalogPropertyValueId { get; set; }

        /// <summary>
        /// For common parts, only for copied tools/common parts currently, -1 for others
        /// </summary>
        long CanonicalizedCopiedSrcCommonPartId { get; set; }

        /// <summary>
        /// For common parts
        /// </summary>
        short CommonPartType { get; set; }

        /// <summary>
        /// For common parts
        /// </summary>
        bool IsFieldGage { get; set; }
        short RawMaterialBrandId { get; set; }
        long IsoGradeMapPropertyValueId { get; set; }
        long SupplierObjectId { get; set; }
        /// <summary>
        /// MaxZdepthOfCut is decimal, while Diameter and the limits that follow are short, holding
        /// whole numbers from -32768 to 32767 only.
        /// </summary>
        decimal MaxZdepthOfCut { get; set; }
        short Diameter { get; set; }
        short MaxTransReach { get; set; }
        short MaxCoolZensenShortFlat { get; set; }
        short MaxCoolZensenShortCrownedA { get; set; }
        short MaxCoolZensenShortCrownedRight { get; set; }
        short MaxCoolZensenShortCrownedLeft { get; set; }
        short MaxCoolZensenInnerZLongFlat { get; set; }
        short MaxCoolZensenInnerZLongCrownedA { get; set; }
        short MaxCoolZensenInnerZLongCrownedRight { get; set; }
        short MaxCoolZensenInnerZLongCrownedLeft { get; set; }
        short MaxCoolZensenOuterZLongFlat { get; set; }
        short MaxCoolZensenOuterZLongCrownedA { get; set; }
        short MaxCoolZensenOuterZLongCrownedRight { get; set; }
        short MaxCoolZensenOuterZLongCrownedLeft { get; set; }
        /// <summary>
        /// Metric and English variants are kept as two separate decimals.
        /// </summary>
        decimal MaxAllowableRpmMetric { get; set; }
        decimal MaxAllowableRpmEnglish { get; set; }
        int RankingEngineId { get; set; }
        bool RenderMidFeedRatingWarning { get; set; }
        bool Is_ARIAL_Cutoff { get; set; }
        decimal MaximumSurfaceSpeed { get; set; }
    }
}
