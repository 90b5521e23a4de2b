/*
 * Gives each of twelve enum types a readable label through overloads of one Description extension
 * method, so a caller writes value.Description() and the compiler picks the overload from the
 * value's static type. Every overload follows the same pattern: start from "Unknown", switch on
 * the value, overwrite the label in the matching case, and return it. The methods share no state
 * and call nothing, so they can be called in any order and from any thread. Only the hard-coded
 * literals in each case decide the text returned.
 */
#region

using System;

#endregion

namespace MiviNor.Enumerations.Pub
{
    /// <summary>
    /// Class to return the string description of Enums
    /// </summary>
    public static class EnumDescription
    {
        #region  more public methods

        /// <summary>
        /// This Static Method returns the Description of an Enum using a Class
        /// </summary>
        /// <param name="enumeration"> enumeration </param>
        /// <returns> Returns the Description of an Enum </returns>
        public static string Description(this ModelInfoType enumeration)
        {
            // The label starts as "Unknown" and is only overwritten by a matching case, so a value
            // with no case keeps it. An example is an integer cast to ModelInfoType that equals no
            // listed member. The enum is a value type and cannot be null, so no null check is
            // needed; a nullable ModelInfoType must be unwrapped before this overload applies.
            var description = "Unknown";
            // C# rejects two case labels with the same constant value. So every member listed in
            // this switch must have a distinct underlying value, and adding a case for a member
            // that aliases another member's value will not compile.
            switch (enumeration)
            {
                case ModelInfoType.Undefined:
                    description = "Undefined";
                    break;
                case ModelInfoType.CSW:
                    description = "CSW";
                    break;
                case ModelInfoType.MCS:
                    description = "MCS";
                    break;
                case ModelInfoType.PCS:
                    description = "PCS";
                    break;
                case ModelInfoType.CIP:
                    description = "CIP";
                    break;
                case ModelInfoType.CRP:
                    description = "CRP";
                    break;
                // This is the one label here that is not the member name: UndefinedCS gives
                // "Undefined Co-ordinate system". It is distinct from the plain "Undefined"
                // returned for ModelInfoType.Undefined, so the two stay apart when compared as
                // text.
                case ModelInfoType.UndefinedCS:
                    description = "Undefined Co-ordinate system";
                    break;
            }

            // The result is always one of the literals above or "Unknown", never null or empty, so
            // callers can use it without checking.
            return description;
        }

        /// <summary>
        /// This Static Method returns the Description of an Enum using a Class
        /// </summary>
        /// <param name="enumeration"> enumeration </param>
        /// <returns> Returns the Description of an Enum </returns>
        public static string Description(this FeedSpeedClass enumeration)
        {
            // Values of FeedSpeedClass with no case below fall back to "Unknown", as in the other
            // overloads.
            var description = "Unknown";
            switch (enumeration)
            {
                case FeedSpeedClass.Undefined:
                    description = "Undefined";
                    break;
                case FeedSpeedClass.Milling:
                    description = "Milling";
                    break;
                case FeedSpeedClass.Drilling:
                    description = "Drilling";
                    break;
                case FeedSpeedClass.Reaming:
                    description = "Reaming";
                    break;
                case FeedSpeedClass.Threading:
                    description = "Threading";
                    break;
                case FeedSpeedClass.Tapping:
                    description = "Tapping";
                    break;
                // The three non-indexable turning classes get labels with spaces, for example
                // TurnGrooving gives "Turn Grooving". Code that parses or matches these labels
                // must expect that space.
                case FeedSpeedClass.TurnGrooving:
                    description = "Turn Grooving";
                    break;
                case FeedSpeedClass.TurnProfiling:
                    description = "Turn Profiling";
                    break;
                case FeedSpeedClass.TurnThreading:
                    description = "Turn Threading";
                    break;
                case FeedSpeedClass.Burs:
                    description = "Burs";
                    break;
                // The indexable classes return their member name unchanged, with no spaces.
                // IndexableTurnGrooving gives "IndexableTurnGrooving", unlike the spaced "Turn
                // Grooving" above, so the two families of labels are formatted differently.
                case FeedSpeedClass.IndexableMilling:
                    description = "IndexableMilling";
                    break;
                case FeedSpeedClass.IndexableDrilling:
                    description = "IndexableDrilling";
                    break;
                case FeedSpeedClass.IndexableReaming:
                    description = "IndexableReaming";
                    break;
                case FeedSpeedClass.IndexableThreading:
                    description = "IndexableThreading";
                    break;
                case FeedSpeedClass.IndexableTurnGrooving:
                    description = "IndexableTurnGrooving";
                    break;
                case FeedSpeedClass.IndexableTurnProfiling:
                    description = "IndexableTurnProfiling";
                    break;
                case FeedSpeedClass.IndexableTurnThreading:
                    description = "IndexableTurnThreading";
                    break;
            }

            // A caller cannot tell "Unknown" from a real class label except by comparing with that
            // literal, because no member here maps to "Unknown".
            return description;
        }

        /// <summary>
        /// Every label in this overload is exactly the member name: GroupId gives "GroupId" and
        /// RadialDocDefaultFactor gives "RadialDocDefaultFactor". Only values without a case
        /// differ, and they return "Unknown".
        /// </summary>
        public static string Description(this FeedSpeedColumn enumeration)
        {
            // The fallback is set before the switch so that a FeedSpeedColumn with no case below
            // still returns a string rather than an unassigned value.
            var description = "Unknown";

            switch (enumeration)
            {
                case FeedSpeedColumn.Undefined:
                    description = "Undefined";
                    break;
                case FeedSpeedColumn.GroupId:
                    description = "GroupId";
                    break;
                case FeedSpeedColumn.UniqueId:
                    description = "UniqueId";
                    break;
                case FeedSpeedColumn.MaterialGroup:
                    description = "MaterialGroup";
                    break;
                case FeedSpeedColumn.MaterialSubGroup:
                    description = "MaterialSubGroup";
                    break;
                case FeedSpeedColumn.Hardness:
                    description = "Hardness";
                    break;
                case FeedSpeedColumn.CutType:
                    description = "CutType";
                    break;
                case FeedSpeedColumn.NumberOfFlutes:
                    description = "NumberOfFlutes";
                    break;
                case FeedSpeedColumn.CuttingDiameterMin:
                    description = "CuttingDiameterMin";
                    break;
                case FeedSpeedColumn.CuttingDiameterMax:
                    description = "CuttingDiameterMax";
                    break;
                case FeedSpeedColumn.CuttingDiameter:
                    description = "CuttingDiameter";
                    break;
                case FeedSpeedColumn.Coating:
                    description = "Coating";
                    break;
                case FeedSpeedColumn.LengthType:
                    description = "LengthType";
                    break;
                case FeedSpeedColumn.Series:
                    description = "Series";
                    break;
                case FeedSpeedColumn.SpeedMin:
                    description = "SpeedMin";
                    break;
                case FeedSpeedColumn.SpeedMax:
                    description = "SpeedMax";
                    break;
                case FeedSpeedColumn.SpeedDefault:
                    description = "SpeedDefault";
                    break;
                case FeedSpeedColumn.FeedMin:
                    description = "FeedMin";
                    break;
                case FeedSpeedColumn.FeedMax:
                    description = "FeedMax";
                    break;
                case FeedSpeedColumn.FeedDefault:
                    description = "FeedDefault";
                    break;
                // The axial depth columns come in pairs, each limit followed by its Factor twin.
                // AxialDocMin gives "AxialDocMin" and AxialDocMinFactor gives "AxialDocMinFactor",
                // so the two labels differ only by the suffix.
                case FeedSpeedColumn.AxialDocMin:
                    description = "AxialDocMin";
                    break;
                case FeedSpeedColumn.AxialDocMinFactor:
                    description = "AxialDocMinFactor";
                    break;
                case FeedSpeedColumn.AxialDocMax:
                    description = "AxialDocMax";
                    break;
                case FeedSpeedColumn.AxialDocMaxFactor:
                    description = "AxialDocMaxFactor";
                    break;
                case FeedSpeedColumn.AxialDocDefault:
                    description = "AxialDocDefault";
                    break;
                case FeedSpeedColumn.AxialDocDefaultFactor:
                    description = "AxialDocDefaultFactor";
                    break;
                case FeedSpeedColumn.RadialDocMin:
                    description = "RadialDocMin";
                    break;
                case FeedSpeedColumn.RadialDocMinFactor:
                    description = "RadialDocMinFactor";
                    break;
                case FeedSpeedColumn.RadialDocMax:
                    description = "RadialDocMax";
                    break;
                case FeedSpeedColumn.RadialDocMaxFactor:
                    description = "RadialDocMaxFactor";
                    break;
                case FeedSpeedColumn.RadialDocDefault:
                    description = "RadialDocDefault";
                    break;
                case FeedSpeedColumn.RadialDocDefaultFactor:
                    description = "RadialDocDefaultFactor";
                    break;
                case FeedSpeedColumn.Substrate:
                    description = "Substrate";
                    break;
                case FeedSpeedColumn.InfeedType:
                    description = "InfeedType";
                    break;
                case FeedSpeedColumn.CuttingWidthMin:
                    description = "CuttingWidthMin";
                    break;
                case FeedSpeedColumn.CuttingWidthMax:
                    description = "CuttingWidthMax";
                    break;
                case FeedSpeedColumn.CuttingWidthDefault:
                    description = "CuttingWidthDefault";
                    break;
                // The turning depth columns have Min, Max and Default labels but no Factor labels
                // in this switch, unlike the axial and radial groups above.
                case FeedSpeedColumn.TurningDocMin:
                    description = "TurningDocMin";
                    break;
                case FeedSpeedColumn.TurningDocMax:
                    description = "TurningDocMax";
                    break;
                case FeedSpeedColumn.TurningDocDefault:
                    description = "TurningDocDefault";
                    break;
                // The speed and feed Factor columns are listed after the turning columns, away
                // from their plain counterparts near the top. Case order in a switch does not
                // change which label is returned, so new cases can go anywhere.
                case FeedSpeedColumn.SpeedMinFactor:
                    description = "SpeedMinFactor";
                    break;
                case FeedSpeedColumn.SpeedMaxFactor:
                    description = "SpeedMaxFactor";
                    break;
                case FeedSpeedColumn.SpeedDefaultFactor:
                    description = "SpeedDefaultFactor";
                    break;
                case FeedSpeedColumn.FeedMinFactor:
                    description = "FeedMinFactor";
                    break;
                case FeedSpeedColumn.FeedMaxFactor:
                    description = "FeedMaxFactor";
                    break;
                case FeedSpeedColumn.FeedDefaultFactor:
                    description = "FeedDefaultFactor";
                    break;
            }

            // The returned string can stand for a column name only where it matches the member
            // name; for a value with no case it is "Unknown".
            return description;
        }

        /// <summary>
        /// This overload has no Undefined case. A value outside the seven listed codes, for example
        /// one cast from an integer with no matching member, returns "Unknown" rather than a
        /// message.
        /// </summary>
        public static string Description(this FeedAndSpeedComputationReturnCode enumeration)
        {
            var description = "Unknown";

            switch (enumeration)
            {
                // AllOk is the only code whose message reports no problem. Every other listed code
                // returns text about missing input or a limit on speed, power or torque.
                case FeedAndSpeedComputationReturnCode.AllOk:
                    description = "No Problem Detected";
                    break;
                case FeedAndSpeedComputationReturnCode.ZeroInputToolItems:
                    description = "Cannot find any tool items for computation";
                    break;
                case FeedAndSpeedComputationReturnCode.NoFeedAndSpeedInfo:
                    description = "Feed And Speed info not available";
                    break;
                // The next two codes have similar names but different messages:
                // UsingMaxSpindleSpeed gives "Using maximum allowable spindle speed", while
                // ExceedMaxSpindleSpeed gives "Exceed maximum allowable spindle speed". Callers
                // must not match on a shared prefix.
                case FeedAndSpeedComputationReturnCode.UsingMaxSpindleSpeed:
                    description = "Using maximum allowable spindle speed";
                    break;
                case FeedAndSpeedComputationReturnCode.ExceedMaxSpindleSpeed:
                    description = "Exceed maximum allowable spindle speed";
                    break;
                case FeedAndSpeedComputationReturnCode.ExceedMaxPowerOrTorque:
                    description = "Exceed maximum allowable power or torque";
                    break;
                // NoCoolantInput names coolant as missing from the input parameter list. Its
                // message is distinct from the ZeroInputToolItems message, which reports that no
                // tool items were found.
                case FeedAndSpeedComputationReturnCode.NoCoolantInput:
                    description = "Coolant is missing in the input parameter list";
                    break;
            }

            return description;
        }

        /// <summary>
        /// This Static Method returns the Description of an Enum using a Class
        /// </summary>
        /// <param name="enumeration"> enumeration </param>
        /// <returns> Returns the Description of an Enum </returns>
        public static string Description(this FeedSpeedApplicationType enumeration)
        {
            var description = "Unknown";

            // Labels here expand the member names with spaces and punctuation, so they cannot be
            // turned back into members by parsing the text as a member name.
            switch(enumeration)
            {
                case FeedSpeedApplicationType.Undefined:
                    description = "Undefined";
                    break;
                // CutOff gives "Cut-off", with a hyphen and a lower-case second word. Parsing the
                // label with Enum.Parse would fail, so keep the enum value whenever it is needed
                // again.
                case FeedSpeedApplicationType.CutOff:
                    description = "Cut-off";
                    break;
                case FeedSpeedApplicationType.IDGrooving:
                    description = "ID Grooving";
                    break;
                case FeedSpeedApplicationType.ODGrooving:
                    description = "OD Grooving";
                    break;
                case FeedSpeedApplicationType.Turning:
                    description = "Turning";
                    break;
                case FeedSpeedApplicationType.SmallDiameterFaceGrooving:
                    description = "Small Diameter Face Grooving";
                    break;
                case FeedSpeedApplicationType.FaceGrooving:
                    description = "Face Grooving";
                    break;
                case FeedSpeedApplicationType.Profiling:
                    description = "Profiling";
                    break;
                // "Through" is also the label of Coolant.Through below, so the string alone does
                // not say which enum it came from.
                case FeedSpeedApplicationType.Through:
                    description = "Through";
                    break;
                case FeedSpeedApplicationType.Blind:
                    description = "Blind";
                    break;
                case FeedSpeedApplicationType.ODPlunging:
                    description = "OD Plunging";
                    break;
                case FeedSpeedApplicationType.IDPlunging:
                    description = "ID Plunging";
                    break;
                case FeedSpeedApplicationType.FacePlunging:
                    description = "Face Plunging";
                    break;
                // ProfileOrTurning gives "Profile/Turning", with a slash in place of the word
                // between the parts. This is the only label in this overload with a slash.
                case FeedSpeedApplicationType.ProfileOrTurning:
                    description = "Profile/Turning";
                    break;
            }

            return description;
        }

        /// <summary>
        /// This Static Method returns the Description of an Enum using a Class
        /// </summary>
        /// <param name="enumeration"> enumeration </param>
        /// <returns> Returns the Description of an Enum </returns>
        public static string Description(this Coolant enumeration)
        {
            // Coolant values with no case below return "Unknown", the same fallback as every other
            // overload.
            var description = "Unknown";
            switch (enumeration)
            {
                case Coolant.Undefined:
                    description = "Undefined";
                    break;
                case Coolant.Flood:
                    description = "Flood";
                    break;
                // This label matches FeedSpeedApplicationType.Through's label exactly. Code that
                // keys on labels from both enums must keep the enum type beside the string.
                case Coolant.Through:
                    description = "Through";
                    break;
                case Coolant.Dry:
                    description = "Dry";
                    break;
                // MQL keeps its letters unchanged in the label, like the other short names in this
                // file, with no expansion.
                case Coolant.MQL:
                    description = "MQL";
                    break;
            }

            return description;
        }

        /// <summary>
        /// This Static Method returns the Description of an Enum using a Class
        /// </summary>
        /// <param name="enumeration"> enumeration </param>
        /// <returns> Returns the Description of an Enum </returns>
        public static string Description(this CuttingCondition enumeration)
        {
            var description = "Unknown";
            switch (enumeration)
            {
                case CuttingCondition.Undefined:
                    description = "Undefined";
                    break;
                case CuttingCondition.HeavilyInterruptedCut:
                    description = "Heavily Interrupted Cut";
                    break;
                case CuttingCondition.LightlyInterruptedCut:
                    description = "Lightly Interrupted Cut";
                    break;
                case CuttingCondition.VaryingDepthOfCut:
                    description = "Varying Depth of Cut";
                    break;
                case CuttingCondition.SmoothCut:
                    description = "Smooth Cut";
                    break;
                case CuttingCondition.Optimum:
                    description = "Optimum";
                    break;
                case CuttingCondition.GeneralMachining:
                    description = "General Machining";
                    break;
                // The member is spelled Unfavourable but its label is "Unfavorable". A label
                // compared with the member name, or parsed back with Enum.Parse, will not match.
                case CuttingCondition.Unfavourable:
                    description = "Unfavorable";
                    break;
                case CuttingCondition.Stable:
                    description = "Stable";
                    break;
                case CuttingCondition.Unstable:
                    description = "Unstable";
                    break;
                case CuttingCondition.Interrupted:
                    description = "Interrupted";
                    break;
                case CuttingCondition.VaryingCut:
                    description = "Varying Cut";
                    break;
                // CuttingCondition.Default is an ordinary member with its own case and returns
                // "Default". This switch has no default branch, so an unmatched value keeps
                // "Unknown", not "Default".
                case CuttingCondition.Default:
                    description = "Default";
                    break;
            }

            return description;
        }

        /// <summary>
        /// This Static Method returns the Description of an Enum using a Class
        /// </summary>
        /// <param name="enumeration"> enumeration </param>
        /// <returns> Returns the Description of an Enum </returns>
        public static string Description(this OperationRankingAlgorithm enumeration)
        {
            // OperationRankingAlgorithm values with no case return "Unknown"; each listed member
            // returns its own name.
            var description = "Unknown";
            switch (enumeration)
            {
                case OperationRankingAlgorithm.Undefined:
                    description = "Undefined";
                    break;
                // The three PlaceHolder members return their names with the digit, for example
                // PlaceHolder2 gives "PlaceHolder2".
                case OperationRankingAlgorithm.PlaceHolder1:
                    description = "PlaceHolder1";
                    break;
                case OperationRankingAlgorithm.PlaceHolder2:
                    description = "PlaceHolder2";
                    break;
                case OperationRankingAlgorithm.PlaceHolder3:
                    description = "PlaceHolder3";
                    break;
            }

            return description;
        }

        /// <summary>
        /// This Static Method returns the Description of an Enum using a Class
        /// </summary>
        /// <param name="enumeration"> enumeration </param>
        /// <returns> Returns the Description of an Enum </returns>
        public static string Description(this ProductGroup enumeration)
        {
            // Labels here are a mix: most add spaces between words, for example SolidEndMill gives
            // "Solid End Mill", but some keep the member name joined.
            var description = "Unknown";
            switch (enumeration)
            {
                case ProductGroup.Undefined:
                    description = "Undefined";
                    break;
                case ProductGroup.SolidEndMill:
                    description = "Solid End Mill";
                    break;
                case ProductGroup.IndexableMill:
                    description = "Indexable Mill";
                    break;
                case ProductGroup.SolidDrill:
                    description = "Solid Drill";
                    break;
                case ProductGroup.ModularDrill:
                    description = "Modular Drill";
                    break;
                case ProductGroup.TurningTool:
                    description = "Turning Tool";
                    break;
                // "Insert" and "Cartridge" are also the labels of the AssemblyItemGroup members of
                // the same names, so the label alone does not identify which enum produced it.
                case ProductGroup.Insert:
                    description = "Insert";
                    break;
                // IndexableDrill gives "IndexableDrill" with no space, while IndexableMill above
                // gives "Indexable Mill". The labels of related members do not share one format.
                case ProductGroup.IndexableDrill:
                    description = "IndexableDrill";
                    break;
                case ProductGroup.Tap:
                    description = "Tap";
                    break;
                case ProductGroup.SolidThreadMilling:
                    description = "Solid Thread Milling";
                    break;
                case ProductGroup.Reamer:
                    description = "Reamer";
                    break;
                case ProductGroup.RotatingBoring:
                    description = "RotatingBoring";
                    break;
                case ProductGroup.Threading:
                    description = "Threading";
                    break;
                // GroovingAndCutoff gives the joined "GroovingAndCutoff", which differs from
                // ProductSubGroup.GroovingCutoff's label "GroovingCutoff" by the word "And".
                case ProductGroup.GroovingAndCutoff:
                    description = "GroovingAndCutoff";
                    break;
                case ProductGroup.IndexableThreadMilling:
                    description = "Indexable Thread Milling";
                    break;
                case ProductGroup.Cartridge:
                    description = "Cartridge";
                    break;
                case ProductGroup.Probing:
                    description = "Probing";
                    break;
            }

            return description;
        }

        /// <summary>
        /// Returns spaced labels for multi-word AssemblyItemGroup members and the plain name for
        /// single words, for example Spindle gives "Spindle". Values with no case return "Unknown".
        /// </summary>
        public static string Description(this AssemblyItemGroup enumeration)
        {
            var description = "Unknown";
            switch (enumeration)
            {
                case AssemblyItemGroup.Undefined:
                    description = "Undefined";
                    break;
                case AssemblyItemGroup.Other:
                    description = "Other";
                    break;
                case AssemblyItemGroup.Insert:
                    description = "Insert";
                    break;
                case AssemblyItemGroup.Cartridge:
                    description = "Cartridge";
                    break;
                case AssemblyItemGroup.ToolItem:
                    description = "Tool Item";
                    break;
                // ColletOrSleeve gives "Collet or Sleeve" with a lower-case "or", while
                // AdapterOrRiser below gives "Adapter Or Riser" with a capital. Exact string
                // comparisons must follow each literal as written.
                case AssemblyItemGroup.ColletOrSleeve:
                    description = "Collet or Sleeve";
                    break;
                case AssemblyItemGroup.AdaptiveItem:
                    description = "Adaptive Item";
                    break;
                case AssemblyItemGroup.Fixture:
                    description = "Fixture";
                    break;
                case AssemblyItemGroup.AdapterOrRiser:
                    description = "Adapter Or Riser";
                    break;
                // The member AssemblyItem gives "Assembly Item", which differs from the ToolItem
                // and AdaptiveItem labels only in its first word.
                case AssemblyItemGroup.AssemblyItem:
                    description = "Assembly Item";
                    break;
                case AssemblyItemGroup.Spindle:
                    description = "Spindle";
                    break;
                case AssemblyItemGroup.Probe:
                    description = "Probe";
                    break;
                case AssemblyItemGroup.Stylus:
                    description = "Stylus";
                    break;
                case AssemblyItemGroup.Transmitter:
                    description = "Transmitter";
                    break;
                case AssemblyItemGroup.Jaw:
                    description = "Jaw";
                    break;
            }

            return description;
        }

        /// <summary>
        /// ProductSubGroup labels mostly add spaces between words, but GroovingCutoff and Romicron
        /// keep their names as written. Values with no case return "Unknown".
        /// </summary>
        public static string Description(this ProductSubGroup enumeration)
        {
            var description = "Unknown";
            switch (enumeration)
            {
                case ProductSubGroup.Undefined:
                    description = "Undefined";
                    break;
                case ProductSubGroup.TurningInsert:
                    description = "Turning Insert";
                    break;
                case ProductSubGroup.ThreadingInsert:
                    description = "Threading Insert";
                    break;
                // GroovingCutoff keeps the joined form "GroovingCutoff", unlike the spaced insert
                // labels around it.
                case ProductSubGroup.GroovingCutoff:
                    description = "GroovingCutoff";
                    break;
                case ProductSubGroup.MillingInsert:
                    description = "Milling Insert";
                    break;
                case ProductSubGroup.ModularDrillingInsert:
                    description = "Modular Drilling Insert";
                    break;
                case ProductSubGroup.ReamingInsert:
                    description = "Reaming Insert";
                    break;
                case ProductSubGroup.IndexableThreadMillingInsert:
                    description = "Indexable Thread Milling Insert";
                    break;
                case ProductSubGroup.IndexableDrillingInsert:
                    description = "Indexable Drilling Insert";
                    break;
                // Members that start with a run of capitals keep those letters as written in the
                // label and add a space before the next word, for example "KCMS Indexable
                // Milling".
                case ProductSubGroup.KCMSIndexableMilling:
                    description = "KCMS Indexable Milling";
                    break;
                case ProductSubGroup.HTSDrilling:
                    description = "HTS Drilling";
                    break;
                case ProductSubGroup.Romicron:
                    description = "Romicron";
                    break;
                // The label "KSCM Indexable Milling" differs from the KCMSIndexableMilling label
                // above only in the order of its letters, so a match must use the exact string.
                case ProductSubGroup.KSCMIndexableMilling:
                    description = "KSCM Indexable Milling";
                    break;
                case ProductSubGroup.SEFASIndexableDrilling:
                    description = "SEFAS Indexable Drilling";
                    break;
                case ProductSubGroup.IndexableSlottingCutters:
                    description = "Indexable Slotting Cutters";
                    break;
            }

            return description;
        }

        /// <summary>
        /// ImageSize labels are the member names unchanged, for example Regular gives "Regular";
        /// values with no case return "Unknown".
        /// </summary>
        public static string Description(this ImageSize enumeration)
        {
            var description = "Unknown";
            switch (enumeration)
            {
                case ImageSize.Undefined:
                    description = "Undefined";
                    break;
                case ImageSize.Icon:
                    description = "Icon";
                    break;
                case ImageSize.Small:
                    description = "Small";
                    break;
                case ImageSize.Regular:
                    description = "Regular";
                    break;
                case ImageSize.Large:
                    description = "Large";
                    break;
            }

            // As in every overload here, the method returns a non-null string built from literals
            // only, so the call has no side effects and allocates no new text.
            return description;
        }

        #endregion
    }
}
