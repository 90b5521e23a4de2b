/*
 * Turns values of five enumerations into display or code strings through overloaded extension
 * methods named Description, so callers write value.Description() and the compiler picks the
 * overload from the value's static type. Each method starts from the fallback "Unknown",
 * overwrites it in a switch when the value matches a listed member, and returns the result. The
 * methods share no state and need no call order.
 */
namespace MiviNor.Enumerations.Oav
{
    /// <summary>
    /// Must stay static and non-generic so that the compiler accepts its methods as extension
    /// methods.
    /// </summary>
    public static class EnumDescription
    {
        /// <summary>
        /// Yields two-letter lowercase language codes in the ISO 639-1 style, not language names,
        /// except for the Undefined value, which yields the word itself.
        /// </summary>
        public static string Description(this LanguageId enumeration)
        {
            // Kept when the switch matches no case, for example an integer cast to LanguageId that
            // names no listed member, so the method never returns null.
            var description = @"Unknown";
            switch (enumeration)
            {
                // Gives the literal word, not a code, so a caller building a culture or locale
                // string from this result should check for this value first.
                case LanguageId.Undefined:
                    description = @"Undefined";
                    break;
                case LanguageId.English:
                    description = @"en";
                    break;
                case LanguageId.German:
                    description = @"de";
                    break;
                // Gives the same "en" as English, so the mapping cannot be reversed: parsing "en"
                // back cannot tell which of the two members produced it.
                case LanguageId.EnglishForDisplay:
                    description = @"en";
                    break;
                case LanguageId.French:
                    description = @"fr";
                    break;
                case LanguageId.Italian:
                    description = @"it";
                    break;
                case LanguageId.Spanish:
                    description = @"es";
                    break;
                case LanguageId.Portuguese:
                    description = @"pt";
                    break;
                case LanguageId.Chinese:
                    description = @"zh";
                    break;
                case LanguageId.Korean:
                    description = @"ko";
                    break;
                case LanguageId.Japanese:
                    description = @"ja";
                    break;
                case LanguageId.Russian:
                    description = @"ru";
                    break;
                case LanguageId.Hungarian:
                    description = @"hu";
                    break;
                case LanguageId.Polish:
                    description = @"pl";
                    break;
                case LanguageId.Slovak:
                    description = @"sk";
                    break;
                case LanguageId.Czech:
                    description = @"cs";
                    break;
                case LanguageId.Turkish:
                    description = @"tr";
                    break;
                case LanguageId.Danish:
                    description = @"da";
                    break;
                case LanguageId.Dutch:
                    description = @"nl";
                    break;
                case LanguageId.Swedish:
                    description = @"sv";
                    break;
                case LanguageId.Finnish:
                    description = @"fi";
                    break;
            }
            return description;
        }
        /// <summary>
        /// Two of these results contain a space ("Short Description", "Tool Tips"), so they differ
        /// from the member names, and Enum.Parse on a result will not round-trip for those members.
        /// </summary>
        public static string Description(this PropertyAttribute enumeration)
        {
            var description = @"Unknown";
            switch (enumeration)
            {
                case PropertyAttribute.Undefined:
                    description = @"Undefined";
                    break;
                case PropertyAttribute.Name:
                    description = @"Name";
                    break;
                case PropertyAttribute.Caption:
                    description = @"Caption";
                    break;
                case PropertyAttribute.ShortDescription:
                    // The space is part of the returned text; any code that compares against this
                    // string must use the spaced form.
                    description = @"Short Description";
                    break;
                case PropertyAttribute.ToolTips:
                    description = @"Tool Tips";
                    break;
            }
            return description;
        }
        /// <summary>
        /// No Undefined value appears among the cases here, so anything outside the five listed
        /// types falls through to "Unknown".
        /// </summary>
        public static string Description(this PropertyType enumeration)
        {
            // Differs from the other overloads, where an Undefined member yields "Undefined"; here
            // any unlisted value, including the enum's default, yields "Unknown" unless that
            // default is one of the five cases.
            var description = @"Unknown";
            switch (enumeration)
            {
                case PropertyType.Int32:
                    description = @"Int32";
                    break;
                case PropertyType.Int64:
                    description = @"Int64";
                    break;
                case PropertyType.Decimal:
                    description = @"Decimal";
                    break;
                case PropertyType.String:
                    description = @"String";
                    break;
                case PropertyType.DateTime:
                    description = @"DateTime";
                    break;
            }
            return description;
        }
        /// <summary>
        /// Every listed result equals its member name with no spacing, for example
        /// ToolProductTreeNode gives "ToolProductTreeNode", so for these members the output matches
        /// what ToString would give.
        /// </summary>
        public static string Description(this PropertyGroup enumeration)
        {
            var description = @"Unknown";
            switch (enumeration)
            {
                case PropertyGroup.Undefined:
                    description = @"Undefined";
                    break;
                case PropertyGroup.Feature:
                    description = @"Feature";
                    break;
                case PropertyGroup.ToolProductItem:
                    description = @"ToolProductItem";
                    break;
                case PropertyGroup.ToolProductTreeNode:
                    description = @"ToolProductTreeNode";
                    break;
                case PropertyGroup.Rule:
                    description = @"Rule";
                    break;
                case PropertyGroup.Material:
                    description = @"Material";
                    break;
                case PropertyGroup.MaterialStandard:
                    description = @"MaterialStandard";
                    break;
                case PropertyGroup.FeedsAndSpeeds:
                    description = @"FeedsAndSpeeds";
                    break;
                case PropertyGroup.Ranking:
                    description = @"Ranking";
                    break;
                case PropertyGroup.Machine:
                    description = @"Machine";
                    break;
            }
            return description;
        }
        /// <summary>
        /// Uses None, not Undefined, as its empty member, so callers treating "Undefined" as the
        /// unset marker must check "None" here instead.
        /// </summary>
        public static string Description(this PropertySubGroup enumeration)
        {
            var description = @"Unknown";
            switch (enumeration)
            {
                // A matched None returns "None"; only values outside the six listed cases return
                // "Unknown".
                case PropertySubGroup.None:
                    description = @"None";
                    break;
                case PropertySubGroup.Application:
                    description = @"Application";
                    break;
                case PropertySubGroup.Abstract:
                    description = @"Abstract";
                    break;
                case PropertySubGroup.Dependent:
                    description = @"Dependent";
                    break;
                case PropertySubGroup.Display:
                    description = @"Display";
                    break;
                case PropertySubGroup.Generic:
                    description = @"Generic";
                    break;
            }
            return description;
        }
    }
}
