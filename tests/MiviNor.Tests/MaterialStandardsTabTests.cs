/*
 * Checks the material standards tab's chain of selections (standard, then material, then hardness)
 * against a fake workpiece material service, and checks its name-matching rule. Each selection
 * that loads data is awaited through ExecuteAsyncTask before the next one is made.
 */
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.ViewModels.Workpieces;
using MiviNor.Data;
using MiviNor.DataContracts;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using Xunit;
using Fake = MiviNor.Tests.JobViewModelsTests.Fake;

namespace MiviNor.Tests
{
    public class MaterialStandardsTabTests
    {
        [Fact]
        public async Task StandardThenMaterialThenHardnessGivesTheActiveMaterial()
        {
            var description = new MaterialDescription { MaterialId = "7", MaterialGroup = "P2", MajorMaterialGroup = "P", HBLowLimit = 150, HBHighLimit = 250 };
            var service = Fake.Create<IWorkpieceMaterialService>(new()
            {
                ["GetMaterialByStandard"] = new List<IToolMaterial> { new ToolMaterial("DIN", "C45") },
                ["GetMaterialSpecification"] = new List<IMaterialNumberItem> { new MaterialNumberItem("DIN", "C45", 7) { Description = new MaterialDescriptionItem(description) } },
            });
            var tab = new MaterialStandardsTabViewModel(service, Brand.Undefined);

            tab.SelectedStandard = "DIN";
            await tab.ExecuteAsyncTask;
            tab.SelectedMaterialObject = tab.HierarchicalSelectableValues.Single();
            await tab.ExecuteAsyncTask;

            // The description gives only HB limits, so the HB scale shows 150 - 250, and after
            // switching to HRC the value shows a dash.
            Assert.Equal("150 - 250", tab.SelectedHardness.HardnessValue);
            Assert.Equal(("DIN", "C45", 7), (tab.ActiveMaterial.MaterialStandard, tab.ActiveMaterial.MaterialName, tab.ActiveMaterial.MaterialId));
            tab.SelectedHardnessScale = "HRC";
            Assert.Equal("-", tab.SelectedHardness.HardnessValue);
            // Clearing the standard drops the active material and disables the material choice.
            tab.SelectedStandard = null;
            Assert.Null(tab.ActiveMaterial);
            Assert.False(tab.MaterialsEnabled);
        }

        [Fact]
        public void SimilarIgnoresCaseAndPunctuation()
        {
            // Case, spaces, hyphens and dots are ignored, and the query may be shorter than the
            // name, so "x5 crni" matches and 1.0503 equals 10503; C45 and C46 still differ.
            Assert.True(MaterialStandardsTabViewModel.IsSimilar("X5CrNi18-10", "x5 crni"));
            Assert.True(MaterialStandardsTabViewModel.IsSimilar("1.0503", "10503"));
            Assert.False(MaterialStandardsTabViewModel.IsSimilar("C45", "C46"));
        }
    }
}
