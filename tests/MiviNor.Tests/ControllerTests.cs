/*
 * Drives OrderController, JobController and SearchController against fakes from
 * JobViewModelsTests.Fake. Its Create takes a dictionary of values keyed by the names of the faked
 * members. Each test fills in only the entries its path reads, and a null entry models an absent
 * job.
 */
using System.Windows;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Data;
using MiviNor.Data.ProductTree;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using Xunit;
using Fake = MiviNor.Tests.JobViewModelsTests.Fake;

namespace MiviNor.Tests
{
    // Rules of the client infrastructure's controllers that the order and job flows rest on.
    public class ControllerTests
    {
        [Fact]
        public void CartIsFullOnceTheItemsToAddReachTheLimit()
        {
            // The cart holds 98 items with a limit of 100. Adding 1 stays below it, while adding 2
            // reaches exactly 100 and already counts as full.
            var context = Fake.Create<IApplicationContext>(new() { ["MaxAllowedECommerceItems"] = 100, ["ItemsCount"] = 98 });
            var orders = new OrderController(context, null);

            Assert.False(orders.ShoppingCartMaximumReached(1));
            Assert.True(orders.ShoppingCartMaximumReached(2));
        }

        [Fact]
        public void LeavingATemplateJobAsksAndCancelKeepsTheUserOnIt()
        {
            // One dictionary feeds both fakes: Show gives the message box answer, and the job fake
            // reads the template flag from it, so changing the flag affects the next job created.
            var values = new Dictionary<string, object> { ["Show"] = MessageBoxResult.Cancel, ["IsIndustrySolutionTemplateJob"] = true };
            var jobs = new JobController(Fake.Create<IApplicationContext>(values), null, null, null);

            Assert.False(jobs.CheckForIndustrialSolutionTemplateJob(Fake.Create<IJob>(values)));
            values["IsIndustrySolutionTemplateJob"] = false;
            // A job that is not a template job passes, so the user may leave it.
            Assert.True(jobs.CheckForIndustrialSolutionTemplateJob(Fake.Create<IJob>(values)));
        }

        [Fact]
        public void ClosingWhenNoJobIsCurrentDoesNotFail()
        {
            // There is no current job, and the template check is faked to allow leaving.
            var values = new Dictionary<string, object> { ["GetCurrentJob"] = null, ["CheckForIndustrialSolutionTemplateJob"] = true };
            var jobs = new JobController(Fake.Create<IApplicationContext>(values), null, null, null);

            // There is no assertion: the test passes when the call returns without throwing.
            jobs.CloseCurrentJob();
        }

        [Fact]
        public void ItemShownForReplacingGoesToTheLeafAsACopyAndTheToolItemStaysUnchanged()
        {
            // The leaf starts with an empty item list and side Invalid. The faked context hands
            // this same instance back for the leaf lookup, so its changes can be checked.
            var leaf = new TreeItemsLeafSourceInfo(10, Brand.Undefined, "Node", null, null, new List<IToolItemInfoExtended>(), AssemblyToolItemSide.Invalid, null);
            var search = new SearchController(Fake.Create<IApplicationContext>(new() { ["GetLeafNodeToolSourceInfo"] = leaf }), null);
            var toolItem = new ToolItem(new ToolItemInfo(7, 10, AssemblyToolItemSide.Item5));

            search.DisplayToolItemDetails(new BrandedNodeId(3, Brand.Undefined), new BrandedNodeId(10, Brand.Undefined), true, null, toolItem);

            // The given tool item keeps its plain ToolItemInfo, while the leaf takes its side
            // Item5 and holds exactly one new ReplacingToolItemInfo. So the replacing entry is a
            // copy, not the original converted in place.
            Assert.IsType<ToolItemInfo>(toolItem.Info);
            Assert.Equal(AssemblyToolItemSide.Item5, leaf.ToolItemSide);
            Assert.IsType<ReplacingToolItemInfo>(Assert.Single(leaf.ToolItemsList));
        }
    }
}
