/*
 * Checks that disposing a camera builder that never created its native object still closes the ORB
 * handle it was given.
 */
using CompassWrapper;
using Xunit;

namespace Timex.Tests.Compass
{
    public class CameraBuilderTests
    {
        [Fact]
        public void DisposingABuilderWithNoNativeObjectClosesItsOrbHandle()
        {
            var orb = new ORBHandle();
            var builder = new CameraBuilder(orb).WithIP("127.0.0.1").WithPort(554).Authorize("admin", "secret");

            builder.Dispose();
            Assert.True(orb.IsClosed);
        }
    }
}
