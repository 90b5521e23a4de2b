using System.Linq;
using Xunit;

namespace MiviNor.Tests
{
    /// <summary>
    /// Ranking the inserts that fit a tool body: the assembly page offers the body's insert group, the group's tree
    /// offers help in deciding, the ranking inputs lead to the inserts ranked; the one tapped goes into the assembly.
    /// </summary>
    [Collection("WebServices")]
    public class RankingTests
    {
        [HostFact]
        public void ABodysInsertsAreRankedFromItsAssemblyPageThroughTheHost()
        {
            using var host = new Host();
            var log = new StringWriter();
            host.Server.Router.Log = TextWriter.Synchronized(log);
            var screens = host.SignedIn(
                "choose listView 0", "wait 5", "choose GridView 0", "wait 5", "choose GridView 3", "wait 5",
                // The face mill body into a new assembly; its page offers the inserts for its pockets.
                "tap SpreadSheetViewRowText 0", "wait 3", "tap MenuElement", "wait 10", "screen",
                "tap Title", "wait 10", "screen",
                "check ViewSwitch", "wait 10", "screen",
                "tap MenuElement 0", "wait 10", "screen",
                // The first ranked insert tapped goes into the assembly, linked to the ranking inputs; back on the assembly page.
                "choose spreadSheetLayout 0", "wait 3", "back", "wait 3", "back", "wait 3", "back", "wait 5");

            var page = screens.Substring(screens.IndexOf("> tap MenuElement\n"));
            page = page.Substring(0, page.IndexOf("> tap Title"));
            Assert.Contains("[SpreadSheetViewRowText] TextView \"IX-FM-050-5\"", page);
            Assert.Contains("[Title] TextView \"Insert\"", page);
            // The insert group's tree: the node of the two inserts that fit the body.
            var tree = screens.Substring(screens.IndexOf("> tap Title"));
            tree = tree.Substring(0, tree.IndexOf("> check ViewSwitch"));
            Assert.Contains("[treeViewTitle] TextView \"Milling inserts\"\n      [treeViewCount] TextView \"2\"", tree);
            // Help me decide: the ranking inputs, the depth of cut with its default, and the user's machines.
            var inputs = screens.Substring(screens.IndexOf("> check ViewSwitch"));
            inputs = inputs.Substring(0, inputs.IndexOf("> tap MenuElement 0"));
            Assert.Contains("TextView \"Ranking properties\"", inputs);
            Assert.Matches(@"\[headerTextView\] TextView ""Cutting conditions""\n  \[featureTitle\] TextView ""Depth of cut""\n  (\[\d+\] )?EditText ""2""", inputs);  // the field goes by the number the app gives it
            Assert.Contains("[featureTitle] TextView \"Machine\"", inputs);
            Assert.DoesNotContain("Unable to retrieve ranking input parameters", inputs);
            // Continue: both inserts ranked for 2 mm, the finishing insert (up to 2 mm) before the medium one (1 to 6 mm).
            var ranked = screens.Substring(screens.IndexOf("> tap MenuElement 0"), screens.IndexOf("> choose spreadSheetLayout 0") - screens.IndexOf("> tap MenuElement 0"));
            Assert.Contains("TextView \"Tool items by rank\"", ranked);
            Assert.Contains("#0 TextView \"1\"", ranked);
            Assert.Contains("#5 TextView \"IX-SE-1204-F\"\n  #6 TextView \"2\"", ranked);
            Assert.Contains("#11 TextView \"IX-SE-1204-M\"", ranked);
            Assert.DoesNotContain("tv_ErrorMessage", ranked);
            // The assembly page: the body and the finishing insert tapped in the ranked list; the insert keeps the depth of cut it was ranked for.
            Assert.Matches("\\[SpreadSheetViewRowText\\] TextView \"IX-FM-050-5\"[^>]*\\[SpreadSheetViewRowText\\] TextView \"IX-SE-1204-F\"", screens.Substring(screens.LastIndexOf("> wait 5")));
            var assembly = host.Server.State.ToolAssemblies.Single();
            Assert.DoesNotContain("404 ", log.ToString());
            Assert.Equal("2", assembly.RankingData[assembly.Items.Single(i => i.ProductInfo.CatalogNumber == "IX-SE-1204-F").Id]["Size"]);
        }
    }
}
