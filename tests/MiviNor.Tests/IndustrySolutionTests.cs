using Xunit;

namespace MiviNor.Tests
{
    /// <summary>
    /// Industry solutions through the host, from the app's start, against the web services stand-in's tree of industries
    /// (catalogue.xml): a node's children, a leaf's template jobs, a template copied into the user's jobs and left.
    /// </summary>
    [Collection("WebServices")]
    public class IndustrySolutionTests
    {
        [HostFact]
        public void IndustriesOpenTheirNodesAndTemplatesAndATemplateLeftIsKeptWithYesAndDeletedWithNoThroughTheHost()
        {
            using var host = new Host();
            var log = new StringWriter();
            host.Server.Router.Log = TextWriter.Synchronized(log);
            var output = host.SignedIn(
                // Home > Industry Solutions lists the industries; Medical, a leaf without templates, shows the no-results message.
                "choose listView 1", "wait 3", "screen", "choose GridView 2", "wait 3", "screen",
                // Search > Search by industry lists them again; Aerospace opens its node, whose leaf lists its template.
                "choose taskbarList 3", "choose taskbarSubmenu 3", "wait 3", "screen", "choose GridView 0", "wait 2", "screen", "choose GridView 0", "wait 3", "screen",
                // The template opened is copied into Ada's jobs and shows its job page (Tools, then Features); leaving it asks, and Yes keeps it.
                "choose SpreadSheetLayout 0.1.0", "tap MenuElement", "wait 6", "screen", "tap android:text1 2", "wait 4", "screen",
                "tap layout_nav_bar_back", "screen", "tap android:button_1", "wait 3",
                // Automotive's template opened and left with No, which deletes it.
                "choose taskbarList 3", "choose taskbarSubmenu 3", "wait 3", "choose GridView 1", "wait 3", "choose SpreadSheetLayout 0.1.0", "tap MenuElement", "wait 6", "screen",
                "tap layout_nav_bar_back", "tap android:button_3", "wait 3");
            // After a restart Ada's jobs hold the kept copy only, with its material, features and tools.
            output += host.Run("wait 3", "type edit_email ada@example.com", "type edit_password secret1", "tap android:button_1", "wait 5", "choose PartnersGrid 0", "wait 5",
                "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 5", "screen", "tap SpreadSheetViewRowText 0", "tap MenuButtonText 2", "wait 6", "screen",
                "tap android:text1 2", "wait 5", "screen");
            var screens = output.Split("> screen").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();
            string[] Texts(string screen, string id) => screen.Split("[" + id + "] TextView \"").Skip(1).Select(r => r.Substring(0, r.IndexOf('"'))).ToArray();
            var industries = new[] { "Aerospace", "Automotive", "Medical" };
            var wingRib = new[] { "Rivet holes", "Rivet hole drilling", "Rib flange", "Flange milling" };

            Assert.Equal(industries, Texts(screens[0], "treeViewTitle"));
            Assert.Contains("[tv_NotificationMessage] TextView \"Notify of available notification\"", screens[1]);
            Assert.Empty(Texts(screens[1], "treeViewTitle"));
            Assert.Equal(industries, Texts(screens[2], "treeViewTitle"));
            Assert.Contains("TextView \"Search tools\"\n  TextView \"»\"\n  TextView \"Aerospace\"\n", screens[3]);
            Assert.Equal(new[] { "Airframe parts" }, Texts(screens[3], "treeViewTitle"));
            Assert.Contains("TextView \"Airframe parts\"\n", screens[4]);
            Assert.Contains("[HeaderText] TextView \"Job Name\"", screens[4]);
            Assert.Contains("#1 TextView \"Wing rib\"", screens[4]);
            Assert.Contains("TextView \"Airframe parts\"\n  TextView \"»\"\n  TextView \"Wing rib\"\n", screens[5]);
            Assert.Equal(new[] { "1", "Rivet hole drilling", "2", "Flange milling" }, Texts(screens[5], "SpreadSheetViewRowText"));
            Assert.Equal(wingRib, Texts(screens[6], "SpreadSheetViewRowText"));
            Assert.Contains("-- dialog AlertDialog \"Search by industry\"\n  [android:title] TextView \"Search by industry\"\n  [android:message] TextView \"This job was made from a template. Do you want to keep it in your jobs?\"\n" +
                "  [android:button_3] Button \"No\"\n  [android:button_2] Button \"Cancel\"\n  [android:button_1] Button \"Yes\"", screens[7]);
            Assert.Contains("TextView \"Automotive\"\n  TextView \"»\"\n  TextView \"Gearbox housing\"\n", screens[8]);
            Assert.Equal(new[] { "1", "Face shoulder milling" }, Texts(screens[8], "SpreadSheetViewRowText"));

            Assert.Equal(new[] { "Wing rib" }, Texts(screens[9], "SpreadSheetViewRowText"));
            Assert.Contains("[JobNameEdit] EditText \"Wing rib\"", screens[10]);
            Assert.Contains("[MaterialSpinner] DropDownList (1 items, #0 chosen)\n    LinearLayout\n      [Material] TextView \"N1\"\n      [android:text1] TextView \"Wrought aluminium alloy, 75 HB\"", screens[10]);
            Assert.Equal(wingRib, Texts(screens[11], "SpreadSheetViewRowText"));
            Assert.DoesNotContain("== ExceptionActivity", output);
            Assert.DoesNotContain("404 ", log.ToString());
        }
    }
}
