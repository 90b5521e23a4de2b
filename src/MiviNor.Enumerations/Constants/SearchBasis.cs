/*
 * Names the bases a search can use.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum SearchBasis
    {
        /// <summary>
        /// Undefined, Unknown, None and Unspecified all share value 0, so parsing any of those
        /// names yields the same value.
        /// </summary>
        Undefined   = 0,
        AllObjects  = 1,
        AllTools    = 2,
        ActiveTools = 3,
        InactiveTools=4,
        ByBrandGrade = 5,
        ActiveOrPendingInactive = 6,
        Certified = 7,
        ActiveOnly = 8,
        InactiveOnly = 9,
        Unknown = Undefined,
        ActiveAndInactive = 10,
        All = 11,
        None = Undefined,
        And = 12,
        Unspecified = Undefined,
        Tools = 13,
        OrganicObject = 14,
        ThreeDimensional = 15,
        SearchDbAndSubstitutes = 16,
        TechnologyName = 17,
    }
}
