namespace MiviNor.DataContractsInterface
{
    /// <summary>
    /// Lengths and depths used for extension and clamping; null means the value is not available.
    /// </summary>
    public interface IToolExtensionInfo
    {
        decimal? ProjectionLengthDefault { get; }
        decimal? ClampingLengthMax { get; }
        decimal? ClampingLengthMin { get; }
        decimal? Oal { get; }
        bool IsToolExtensionSupported { get; }
        decimal? ProjectionLengthValue { get; }
        bool IsManualMode { get; }
        decimal? ClampingLengthDefault { get; }
        /// <summary>
        /// PL and PcsToMcs are used here as named; their meaning is not given in this contract.
        /// </summary>
        decimal? PL { get; }
        decimal? PcsToMcs { get; }
        decimal? FullGripClampingLength { get; }
        int? CaseNumber { get; }
        long? RelatedAdpativeToolItemId { get; }
        long? RelatedBodyToolItemId { get; }
        decimal? ProjectionLengthMin { get; }
        decimal? ProjectionLengthMax { get; }
        decimal? HoleDepthMin { get; }
        decimal? HoleDepthMax { get; }
        decimal? HoleDepthDefault { get; }

        // This structure contains multi value information: adapter+extension. The adapter is primary (editable) tool item.
        // An extension might belong to more than one adapter.  In this case, the PrimaryEditingToolItemId will be non-null for
        // the extension to indicate that this is the adapter that should be edited.  All other adapters containing the extension
        // will have a null value.  This will be used by the UI to find the correct response to edits.
        long? PrimaryEditingToolItemId { get; }

        /// <summary>
        /// The current clamping length, which pairs with the clamping length minimum, maximum and
        /// default above.
        /// </summary>
        decimal? ClampingLengthValue { get; }

        // PLUNGING properties.
        decimal? DRL_OAL { get; }
        /// <summary>
        /// Point lengths for drills and insert drills.
        /// </summary>
        decimal? DRL_POINT_L { get; }
        decimal? INS_DRL_POINT_L { get; }
        decimal? INS_DRL_OAL { get; }


        // Missing in OPAL DB, no defaults should be returnedd
        decimal? MCSDefault { get; }

        /// <summary>
        /// True when the extension is an adjustable cartridge.
        /// </summary>
        bool IsAdjustableCartridge { get; }
        decimal? INS_DRL_CUT_DIA { get; }
        decimal? INS_DRL_POINT_INCL_ANGLE { get; }
    }
}
