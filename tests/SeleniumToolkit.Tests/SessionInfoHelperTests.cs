/*
 * Checks how CopyAttributes layers attribute values: class values first, then method values over
 * them, while a WebTest that sets no Timeout leaves the preset 5000 in place.
 */
using SeleniumToolkit.Core;
using Xunit;

namespace SeleniumToolkit.Tests
{
    public class SessionInfoHelperTests
    {
        [WebFixture("*mock", "http://localhost/")]
        class Fixture
        {
            [WebTest(BaseUrl = "http://localhost/other/")]
            public void Test() { }
        }

        [Fact]
        public void MethodOverridesFixtureAndUnsetTimeoutIsIgnored()
        {
            var info = new SessionInfo { Timeout = "5000" };
            SessionInfoHelper.CopyAttributes(info, typeof(Fixture));
            // BaseUrl comes from the fixture until the method's copy replaces it.
            Assert.Equal("http://localhost/", info.BaseUrl);
            SessionInfoHelper.CopyAttributes(info, typeof(Fixture).GetMethod("Test"));
            Assert.Equal("*mock", info.DefaultBrowser);
            Assert.Equal("http://localhost/other/", info.BaseUrl);
            Assert.Equal("5000", info.Timeout);
        }
    }
}
