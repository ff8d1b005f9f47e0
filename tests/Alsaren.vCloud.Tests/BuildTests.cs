using Xunit;

namespace Alsaren.vCloud.Tests
{
    public class BuildTests
    {
        [Fact]
        public void CoreAssemblyLoads()
        {
            Assert.NotNull(typeof(Alsaren.IUS.Common.Transfer.Message).Assembly);
        }
    }
}
