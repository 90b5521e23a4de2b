/*
 * Fills a TinyIocWrapper with the program's own brand registrations by calling the private static
 * Bootstrapper.RegisterBrandPlugins through reflection. It then checks what BrandPluginManager
 * loads from that container, how it fails on an empty one, and which brands remain after
 * private-label settings are applied.
 */
using System.Reflection;
using MiviNor.Client.Services.Branding;
using MiviNor.CommonMobile;
using MiviNor.Enumerations.Enum;
using Xunit;

namespace MiviNor.Tests
{
    public class BrandPluginTests
    {
        private static TinyIocWrapper ContainerWithProgramPlugins()
        {
            // The program registers its brand plug-ins in the container at start-up.
            var container = new TinyIocWrapper();
            // GetMethod returns null if the method is renamed or its binding changes, and the
            // Invoke call then throws NullReferenceException.
            typeof(Bootstrapper).GetMethod("RegisterBrandPlugins", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { container });
            return container;
        }

        [Fact]
        public void LoadBrandPlugins_LoadsTheRegisteredPlugins()
        {
            var manager = new BrandPluginManager(ContainerWithProgramPlugins());

            Assert.True(manager.LoadBrandPlugins("Brands"));
            // The brands come in the order Ixrivik, then Dalnovel.
            Assert.Equal(new[] { Brand.Ixrivik, Brand.Dalnovel }, manager.LoadedBrands);
            Assert.Equal("FirstChoiceIcon.png", manager.GetPreferredItemIconImageName(Brand.Ixrivik));
        }

        [Fact]
        public void LoadBrandPlugins_WithoutPlugins_Throws()
        {
            var manager = new BrandPluginManager(new TinyIocWrapper());

            // Assert.Throws matches only the exact type System.Exception, not a subclass.
            Assert.Throws<Exception>(() => manager.LoadBrandPlugins("Brands"));
        }

        [Fact]
        public void UpdatePluginBrandsWithPrivateLabelSettings_DropsInactiveBrands()
        {
            var manager = new BrandPluginManager(ContainerWithProgramPlugins());
            manager.LoadBrandPlugins("Brands");

            // The brand passed in is the one removed, so only Ixrivik stays loaded, and any lookup
            // for Dalnovel then throws.
            manager.UpdatePluginBrandsWithPrivateLabelSettings(new[] { Brand.Dalnovel });

            Assert.Equal(new[] { Brand.Ixrivik }, manager.LoadedBrands);
            Assert.Throws<Exception>(() => manager.GetPreferredItemIconImageName(Brand.Dalnovel));
        }
    }
}
