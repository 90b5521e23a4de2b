using MiviNor.Common.ClientLocalizableResources;
using Xunit;

namespace MiviNor.Tests
{
    // The strings come from the embedded Resource.resx; a wrong manifest name reads every one as null.
    public class LocalizableResourceTests
    {
        [Fact]
        public void FormattedResourceStringCarriesItsArgument()
        {
            var text = string.Format(Resource.UnableToConnectWithinSecsToAnyOfTheseServers, 30, "https://localhost");

            Assert.Contains("30", text);
            Assert.Contains("https://localhost", text);
        }
    }
}
