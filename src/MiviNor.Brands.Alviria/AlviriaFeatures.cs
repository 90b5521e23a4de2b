/*
 * Customizes the default catalog features for one brand. It forces metric units, turns on callout
 * tag adjustment and the display of undefined item groups, and hides the advanced workpiece
 * options and the ANSI quick search. It also relabels three grid column headers with localized
 * resource strings.
 */
namespace MiviNor.Brands.Alviria
{
    #region Namespaces

    using MiviNor.Client;
    using MiviNor.Enumerations;
    using MiviNor.Brands.Remote;

    #endregion

    public class AlviriaFeatures : DefaultFeatures
    {
        #region - Overrides -

        public override bool AdjustCalloutTagProperties
        {
            get { return true; }
        }

        public override bool DisplayUndefinedItemGroups
        {
            get { return true; }
        }

        public override bool DisplayAdvancedWorkpieceOptions
        {
            get { return false; }
        }

        /// <summary>
        /// The unit is returned as a fixed value, not read from any setting.
        /// </summary>
        public override Enumerations.Constants.Units UnitOverride
        {
            get { return Enumerations.Constants.Units.Metric; }
        }

        /// <summary>
        /// Each header is looked up in the localized resources on every get rather than cached
        /// here.
        /// </summary>
        public override string CatalogNumberColumnHeader
        {
            get { return Common.ClientLocalizableResources.Resource.CatalogNumber; }
        }

        /// <summary>
        /// The order number column is labelled with the material id resource.
        /// </summary>
        public override string OrderNumberColumnHeader
        {
            get { return Common.ClientLocalizableResources.Resource.MaterialId; }
        }

        /// <summary>
        /// The grade column is labelled with the coating resource.
        /// </summary>
        public override string GradeColumnHeader
        {
            get { return Common.ClientLocalizableResources.Resource.Coating; }
        }

        public override bool DisplayANSIQuickSearch
        {
            get { return false; }
        }

        #endregion
    }
}
