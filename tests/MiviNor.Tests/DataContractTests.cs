/*
 * Checks that UpdateUserPreferences survives an XML round trip with its interface-typed query
 * context rebuilt as the concrete class, and that a user privilege refuses the All brand.
 */
using MiviNor.Common.Core.Serialization;
using MiviNor.DataContracts;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using Xunit;

namespace MiviNor.Tests
{
    public class DataContractTests
    {
        [Fact]
        public void UpdateUserPreferencesRoundTripsAsTheClientPostsIt()
        {
            // BaseServiceClient posts this contract; its query context is interface-typed.
            var sent = new UpdateUserPreferences(
                new QueryContextFields(new List<Brand> { Brand.Dalnovel, Brand.Ixrivik }, Units.Metric),
                new Dictionary<PreferenceType, string> { { PreferenceType.BaseUnit, "Metric" } });

            var xml = SerializeUtil.SerializeToString(sent);
            var read = DeserializeUtil.Deserialize<UpdateUserPreferences>(xml);

            // The XML must name the contract namespace, and the query context read back must be
            // the concrete QueryContextFields with its brands, unit and preference intact.
            Assert.Contains("MiviNor.DataContracts", xml);
            Assert.IsType<QueryContextFields>(read.QueryContext);
            Assert.Equal(new[] { Brand.Dalnovel, Brand.Ixrivik }, read.QueryContext.Brands);
            Assert.Equal(Units.Metric, read.QueryContext.Unit);
            Assert.Equal("Metric", read.Preferences[PreferenceType.BaseUnit]);
        }

        [Fact]
        public void PrivilegeRefusesAllBrands()
        {
            // The throw happens in the BrandId setter, inside the object initializer.
            Assert.Throws<ArgumentOutOfRangeException>(() => new UserPrivilege { BrandId = Brand.All });
        }
    }
}
