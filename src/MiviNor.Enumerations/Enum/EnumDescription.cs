/*
 * Maps values of four enums (Brand, FileType, ModelComplexity and ModelDimension) to fixed,
 * human-readable text through extension methods, so callers write value.Description() rather than
 * calling ToString(). Each overload keeps the same shape. A local starts as "Unknown", a switch
 * overwrites it for each listed member, and the local is returned once at the end. The methods
 * share no state and depend on no call order, so they can be called from any thread in any
 * sequence. A value that no case lists, such as a number cast to the enum, yields "Unknown"
 * instead of throwing.
 */
namespace MiviNor.Enumerations.Enum
{
    /// <summary>
    /// Static and non-generic, as C# requires for a class that holds extension methods. The
    /// overload that runs is chosen by the compile-time type of the receiver, so a Brand held in an
    /// object or int variable will not bind to these methods.
    /// </summary>
    public static class EnumDescription
    {
        /// <summary>
        /// Returns the display text for a Brand. Many texts differ from the member name by casing,
        /// by added words, or by being wholly different text, so ToString() is no substitute. For
        /// example, Brand.All gives "All Brands" rather than "All".
        /// </summary>
        public static string Description(this Brand enumeration)
        {
            // Fallback for any value the switch does not list. For example, (Brand)9999, if no
            // member has that number, leaves this as "Unknown". Callers can tell it apart from
            // Brand.Undefined, which returns "Undefined".
            string enumDescription = "Unknown";

            // Cases match on the enum's underlying numeric value. If two members shared a number,
            // the compiler would reject the duplicate case labels, so each listed member must have
            // its own value.
            switch (enumeration)
            {
                case Brand.Undefined:
                    enumDescription = "Undefined";
                    break;
                case Brand.MiviNor:
                    enumDescription = "MiviNor";
                    break;
                case Brand.Ixrivik:
                    enumDescription = "Ixrivik";
                    break;
                case Brand.Dalnovel:
                    enumDescription = "DALNOVEL";
                    break;
                case Brand.Talrodex:
                    enumDescription = "Talrodex";
                    break;
                case Brand.Eldatix:
                    enumDescription = "Eldatix";
                    break;
                case Brand.User:
                    enumDescription = "User";
                    break;
                case Brand.MultipleStageless:
                    enumDescription = "MultipleStageless";
                    break;
                case Brand.Melvirix:
                    enumDescription = "Melvirix Materials";
                    break;
                case Brand.ZenneLia:
                    enumDescription = "ZenneLia";
                    break;
                case Brand.Command:
                    enumDescription = "Command Tooling Systems";
                    break;
                // All and Licensed are not single brands. Their texts read as group labels ("All
                // Brands", "Licensed Brands"), so code that displays these strings next to real
                // brand names shows them as collective entries.
                case Brand.All:
                    enumDescription = "All Brands";
                    break;
                case Brand.Raptor:
                    enumDescription = "Raptor";
                    break;
                case Brand.BigKaiser:
                    enumDescription = "BigKaiser";
                    break;
                case Brand.QuaroFen:
                    enumDescription = "5th Axis";
                    break;
                case Brand.Zalvivia:
                    enumDescription = "Zalvivia";
                    break;
                case Brand.Ews:
                    enumDescription = "EWS";
                    break;
                case Brand.Destiny:
                    enumDescription = "Destiny";
                    break;
                case Brand.Valvilia:
                    enumDescription = "Valvilia";
                    break;
                case Brand.Quavarix:
                    enumDescription = "Quavarix";
                    break;
                case Brand.Fenvito:
                    enumDescription = "FENVITO";
                    break;
                case Brand.Alviria:
                    enumDescription = "ALVIRIA";
                    break;
                case Brand.CyteTo:
                    enumDescription = "CyteTo";
                    break;
                // Group label like Brand.All. Adding another grouping member needs its own case
                // here, or it shows as "Unknown".
                case Brand.Licensed:
                    enumDescription = "Licensed Brands";
                    break;
                case Brand.DalnoVio:
                    enumDescription = "DalnoVio";
                    break;
                case Brand.RedLine:
                    enumDescription = "RedLine Tools";
                    break;
                case Brand.BribeRix:
                    enumDescription = "BribeRix";
                    break;
                case Brand.TalviVan:
                    enumDescription = "TalviVan Tool";
                    break;
                case Brand.CalteLor:
                    enumDescription = "CalteLor";
                    break;
                // Other and User are ordinary cases whose text matches their member names. Only
                // values missing from this switch reach the "Unknown" default.
                case Brand.Other:
                    enumDescription = "Other";
                    break;
                case Brand.Garvarix:
                    enumDescription = "Garvarix";
                    break;
                case Brand.IxbeLia:
                    enumDescription = "IxbeLia";
                    break;
                case Brand.Melrodex:
                    enumDescription = "Melrodex";
                    break;
                case Brand.TapExtension:
                    enumDescription = "Tap Associates";
                    break;
                case Brand.ELVIFENAlbefen:
                    enumDescription = "ELVIFEN Albefen";
                    break;
                case Brand.Miletix:
                    enumDescription = "Miletix Nikken";
                    break;
                case Brand.Jaltalin:
                    enumDescription = "Jaltalin Corporation";
                    break;
                case Brand.Meltazo:
                    enumDescription = "Meltazo";
                    break;
                case Brand.Selratia:
                    enumDescription = "Selratia";
                    break;
                case Brand.Solriria:
                    enumDescription = "SOLRIRIA";
                    break;
                case Brand.JalrovikSGS:
                    enumDescription = "JALROVIK SGS";
                    break;
                case Brand.Caltelin:
                    enumDescription = "Caltelin";
                    break;
                case Brand.Cyvinor:
                    enumDescription = "Cyvinor";
                    break;
                case Brand.Allied:
                    enumDescription = "Allied Machine";
                    break;
                case Brand.Privebex:
                    enumDescription = "Privebex";
                    break;
                case Brand.Totem:
                    enumDescription = "Totem";
                    break;
                case Brand.Selbeno:
                    enumDescription = "Selbeno";
                    break;
                case Brand.ElrenorTool:
                    enumDescription = "ELRENOR";
                    break;
                case Brand.Pelvavel:
                    enumDescription = "Pelvavel";
                    break;
                case Brand.Draviria:
                    // The display text is written out per case, not built from the member name.
                    // Draviria reads "Moldino", TapExtension reads "Tap Associates" and Miletix
                    // reads "Miletix Nikken". Renaming a member leaves its text unchanged, and
                    // changing the text leaves the enum unchanged.
                    enumDescription = "Moldino";
                    break;
                case Brand.Soltezo:
                    enumDescription = "Soltezo";
                    break;
                case Brand.Velrazo:
                    enumDescription = "Velrazo";
                    break;
                case Brand.Braririo:
                    enumDescription = "Braririo";
                    break;
                case Brand.NorvaVia:
                    enumDescription = "NorvaVia";
                    break;
                case Brand.TalraRio:
                    enumDescription = "ATA Group";
                    break;
                case Brand.ZalteLio:
                    enumDescription = "ZALTELIO";
                    break;
                case Brand.Lanmetor:
                    enumDescription = "Lanmetor Automation Inc.";
                    break;
                case Brand.ZenleVia:
                    enumDescription = "ZenleVia";
                    break;
                case Brand.Cyrino:
                    enumDescription = "Cyrino";
                    break;
                case Brand.BridaZo:
                    enumDescription = "3D Live";
                    break;
                case Brand.Kurt:
                    enumDescription = "Kurt";
                    break;
                case Brand.McType:
                    enumDescription = "McType";
                    break;
                case Brand.Pct:
                    enumDescription = "Precision Cutting Tools";
                    break;
                case Brand.DmgMori:
                    enumDescription = "DMG MORI";
                    break;
                case Brand.CrossBrand:
                    enumDescription = "CrossBrand";
                    break;
                case Brand.YG1:
                    enumDescription = "YG-1";
                    break;
                case Brand.ECommerce:
                    enumDescription = "ECommerce";
                    break;
                case Brand.GorillaMill:
                    enumDescription = "Gorilla Mill";
                    break;
                case Brand.DormerPramet:
                    enumDescription = "Dormer Pramet";
                    break;
            }
            // The single return after the switch means a new Brand member added without a case
            // compiles silently and reports "Unknown" at run time. The text has to be added here
            // by hand.
            return enumDescription;
        }
        /// <summary>
        /// Returns a long descriptive name for a FileType rather than its extension. For example,
        /// FileType.PDF gives "Portable Document Format", not "PDF". It uses the same
        /// default-then-switch pattern as the Brand overload.
        /// </summary>
        public static string Description(this FileType enumeration)
        {
            // Same fallback rule as the Brand overload. Unlisted values report "Unknown", while
            // FileType.Undefined reports "Undefined".
            string enumDescription = "Unknown";

            switch (enumeration)
            {
                case FileType.Undefined:
                    enumDescription = "Undefined";
                    break;
                // Member names are upper-case extension abbreviations, but the returned texts are
                // descriptions. Code that needs the extension itself has to use the member name,
                // not this text.
                case FileType.PRT:
                    enumDescription = "Unigraphics File";
                    break;
                case FileType.JT:
                    enumDescription = "Siemens PLM File";
                    break;
                case FileType.STP:
                    enumDescription = "STEP File";
                    break;
                case FileType.IGS:
                    enumDescription = "IGES File";
                    break;
                case FileType.XT:
                    enumDescription = "Parasolid File";
                    break;
                case FileType.DXF:
                    enumDescription = "DXF Drawing File";
                    break;
                case FileType.STL:
                    enumDescription = "Stereolithography File";
                    break;
                case FileType.DWG:
                    enumDescription = "DWG Drawing File";
                    break;
                // Most file-type texts end in "File". PDF, XML and GLTF do not, so code that
                // strips or expects that suffix has to allow for both forms.
                case FileType.GDML:
                    enumDescription = "Geometry Description XML File";
                    break;
                case FileType.SVG:
                    enumDescription = "Scalable Vector Graphics File";
                    break;
                case FileType.PNG:
                    enumDescription = "Portable Network Graphics File";
                    break;
                case FileType.PDF:
                    enumDescription = "Portable Document Format";
                    break;
                case FileType.PLY:
                    enumDescription = "Stanford Polygon File";
                    break;
                case FileType.XML:
                    enumDescription = "Extensible Markup Language";
                    break;
                // A product-specific visualization format, listed next to the general formats with
                // the same treatment.
                case FileType.MCVF:
                    enumDescription = "MiviNor Visualization File";
                    break;
                case FileType.GLTF:
                    enumDescription = "GL Transmission Format";
                    break;
            }

            // Returned unchanged. The strings are literals, so every call gives an equal value for
            // the same input.
            return enumDescription;
        }
        /// <summary>
        /// Returns text for a ModelComplexity level. LWT and GTM map to descriptive phrases
        /// ("Light/Simulation Models", "Detail Models"), while TDM keeps its abbreviation in "TDM
        /// Drawing".
        /// </summary>
        public static string Description(this ModelComplexity enumeration)
        {
            // Fallback for unlisted or cast values, the same as the other overloads.
            string enumDescription = "Unknown";

            switch (enumeration)
            {
                case ModelComplexity.Undefined:
                    enumDescription = "Undefined";
                    break;
                case ModelComplexity.LWT:
                    enumDescription = "Light/Simulation Models";
                    break;
                // The slash in "Light/Simulation Models" above is part of the literal. Code that
                // builds paths or keys from these strings would treat it as a separator.
                case ModelComplexity.GTM:
                    enumDescription = "Detail Models";
                    break;
                // Unlike the other two levels, this text names a drawing rather than a set of
                // models, and it keeps the member's abbreviation as given.
                case ModelComplexity.TDM:
                    enumDescription = "TDM Drawing";
                    break;
            }

            return enumDescription;
        }
        /// <summary>
        /// Returns text for a ModelDimension. It has the fewest cases of the four overloads:
        /// Undefined, _2D and _3D.
        /// </summary>
        public static string Description(this ModelDimension enumeration)
        {
            string enumDescription = "Unknown";

            switch (enumeration)
            {
                case ModelDimension.Undefined:
                    enumDescription = "Undefined";
                    break;
                // The member names start with an underscore because a C# identifier cannot begin
                // with a digit. The texts spell the dimension out in words ("Two Dimensional
                // model"), so ToString() would give "_2D" instead.
                case ModelDimension._2D:
                    enumDescription = "Two Dimensional model";
                    break;
                case ModelDimension._3D:
                    enumDescription = "Three Dimensional model";
                    break;
            }

            // As with the other overloads, an unlisted value such as (ModelDimension)5 returns
            // "Unknown".
            return enumDescription;
        }
    }
}
