/*
 * Extension methods that give display text for FeatureUsageLogType and RankingProperty values.
 * Both overloads use one pattern: a local preset to "Unknown", a switch that replaces it for each
 * listed member, and a single return, so values without a case return "Unknown" rather than
 * failing. The FeatureUsageLogType labels repeat the member names exactly. The RankingProperty
 * labels are short display names, some written as symbol products, and several members share the
 * same text.
 */
namespace MiviNor.Enumerations.Feature
{
    public static class EnumDescription
    {
        /// <summary>
        /// For the three listed members the result equals the member name. Only values without a
        /// case differ, returning "Unknown".
        /// </summary>
        public static string Description(this FeatureUsageLogType enumeration)
        {
            string retVal = "Unknown";

            switch (enumeration)
            {
                case FeatureUsageLogType.Undefined:
                {
                    retVal = "Undefined";
                    break;
                }
                // The long member name is returned unchanged, so the text matches the enum name
                // character for character.
                case FeatureUsageLogType.ListDataForSequenceWithAllOperationsHaveAtLeastOneHit:
                {
                    retVal = "ListDataForSequenceWithAllOperationsHaveAtLeastOneHit";
                    break;
                }
                case FeatureUsageLogType.GetFeatureTree:
                {
                    retVal = "GetFeatureTree";
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns display labels for ranking criteria. Several labels are not unique, so the
        /// returned text cannot be mapped back to a single RankingProperty.
        /// </summary>
        public static string Description(this RankingProperty enumeration)
        {
            // Any RankingProperty without a case below, or an integer cast that names no member,
            // returns this fallback.
            string retVal = "Unknown";

            switch (enumeration)
            {
                case RankingProperty.Age:
                {
                    retVal = "Age Factor";
                    break;
                }
                case RankingProperty.ListPrice:
                {
                    // The label differs in wording from the member name ListPrice.
                    retVal = "Initial Price";
                    break;
                }
                case RankingProperty.GradeRating:
                {
                    retVal = "Grade Rating";
                    break;
                }
                case RankingProperty.MRR:
                {
                    retVal = "MRR";
                    break;
                }
                // This label is written as a product of symbols: DiameterFeedRate shows as
                // "Dia*Vf", and FeedRate below shows as "Vf" alone.
                case RankingProperty.DiameterFeedRate:
                {
                    retVal = "Dia*Vf";
                    break;
                }
                case RankingProperty.RunCost:
                {
                    retVal = "Run Cost";
                    break;
                }
                case RankingProperty.FeedRate:
                {
                    retVal = "Vf";
                    break;
                }
                case RankingProperty.DeflectionFactor:
                {
                    retVal = "Deflection Factor";
                    break;
                }
                case RankingProperty.ToolCount:
                {
                    retVal = "Tool Count";
                    break;
                }
                case RankingProperty.CuttingLength:
                {
                    retVal = "Cutting Length";
                    break;
                }
                // CuttingSpeedFeed uses the same product style as DiameterFeedRate, giving "Vc*f".
                case RankingProperty.CuttingSpeedFeed:
                {
                    retVal = "Vc*f";
                    break;
                }
                case RankingProperty.InsertAngle:
                {
                    retVal = "Insert Angle";
                    break;
                }
                case RankingProperty.TurningFinish:
                {
                    retVal = "Turning Finish";
                    break;
                }
                case RankingProperty.InsertCornerRadius:
                {
                    retVal = "Insert Corner Radius";
                    break;
                }
                case RankingProperty.RadialTurningMRR:
                {
                    retVal = "Radial Turning MRR";
                    break;
                }
                case RankingProperty.AxialTurningMRR:
                {
                    retVal = "Axial Turning MRR";
                    break;
                }
                case RankingProperty.Speed:
                {
                    // The member Speed gets the fuller label "Cutting Speed".
                    retVal = "Cutting Speed";
                    break;
                }
                case RankingProperty.NominalBoreBarDiameter:
                {
                    retVal = "Nominal Boring Bar Diameter";
                    break;
                }
                case RankingProperty.NominalDiameter:
                {
                    retVal = "Nominal Diameter";
                    break;
                }
                // MRR, PlungeGrooveMRR and TraverseGrooveMRR all return the same text "MRR", so a
                // list showing several of them cannot tell them apart by label. RadialTurningMRR
                // and AxialTurningMRR instead carry their own prefix.
                case RankingProperty.PlungeGrooveMRR:
                {
                    retVal = "MRR";
                    break;
                }
                case RankingProperty.TraverseGrooveMRR:
                {
                    retVal = "MRR";
                    break;
                }
                case RankingProperty.DeflectionFactorGC:
                {
                    // The "G&C" suffix keeps this label distinct from the plain "Deflection
                    // Factor" returned for DeflectionFactor.
                    retVal = "Deflection Factor G&C";
                    break;
                }
                case RankingProperty.ProfileGroove:
                {
                    retVal = "Profile Groove";
                    break;
                }
                case RankingProperty.PreCondition:
                {
                    retVal = "Pre-Condition";
                    break;
                }
                case RankingProperty.LtaSum:
                {
                    // LtaSum shows as "LTA Sum", with the prefix in capitals.
                    retVal = "LTA Sum";
                    break;
                }
                case RankingProperty.NumberOfConnections:
                {
                    retVal = "Number of Connections";
                    break;
                }
                // From here through TurnThreadInsertGeometry, each label is the bare member name
                // with no spaces, unlike the spaced labels above.
                case RankingProperty.AdapterFrontEndDynamicStiffness:
                {
                    retVal = "AdapterFrontEndDynamicStiffness";
                    break;
                }
                case RankingProperty.AdapterFrontEndStaticStiffness:
                {
                    retVal = "AdapterFrontEndStaticStiffness";
                    break;
                }
                case RankingProperty.AdapterFrontEndTorque:
                {
                    retVal = "AdapterFrontEndTorque";
                    break;
                }
                case RankingProperty.AdapterFrontEndRunOut:
                {
                    retVal = "AdapterFrontEndRunOut";
                    break;
                }
                case RankingProperty.WeightSum:
                {
                    retVal = "WeightSum";
                    break;
                }
                case RankingProperty.AdapterSynchronizedSpindle:
                {
                    retVal = "AdapterSynchronizedSpindle";
                    break;
                }
                case RankingProperty.AdapterNonSynchronizedSpindle:
                {
                    retVal = "AdapterNonSynchronizedSpindle";
                    break;
                }
                case RankingProperty.TurnThreadInsertGeometry:
                {
                    retVal = "TurnThreadInsertGeometry";
                    break;
                }
                // McGfRankingProp1 returns fixed place-holder text rather than its member name.
                case RankingProperty.McGfRankingProp1:
                {
                    retVal = "MC Gen Feat - Ranking Prop place holder";
                    break;
                }

            }

            // This is the single exit point. Each case only assigns retVal and breaks, so both the
            // fallback and any matched label leave through this return.
            return retVal;
        }
    }
}
