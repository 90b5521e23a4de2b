/*
 * Turns on a fixed set of brand catalog features for the Ixrivik brand by overriding
 * DefaultFeatures flags; every override here returns true, and any flag not overridden keeps its
 * inherited value.
 */
using MiviNor.Brands.Remote;

namespace MiviNor.Brands.Ixrivik
{
    /// <summary>
    /// IxrivikPlugin creates one instance and returns it through its Features property.
    /// </summary>
    public class IxrivikFeatures : DefaultFeatures
    {
        public override bool AdjustCalloutTagProperties => true;
        public override bool CanCheckAvailability => true;
        public override bool CanAccessToolAdvisor => true;
        public override bool CanAccessCustomTool => true;
        public override bool CanAccessECommerce => true;
        public override bool CanReportAssemblyProblem => true;

        public override bool CanAccessFeatures => true;
        public override bool CanShowNewTools => true;
        public override bool CanShowPreferredTools => true;
        public override bool DisplayUndefinedItemGroups => true;
        public override bool DisplayAlternateWorkpiece => true;
        public override bool CanAccessIndustrySolution => true;

        public override bool CanAccessAdapterAdvisor => true;
    }
}
