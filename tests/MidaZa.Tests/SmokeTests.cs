using BrariDor.Objects;
using Xunit;

namespace MidaZa.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void SortsByPlayedCount()
        {
            var a = new SpotElem(); 
            Assert.Equal(0, new SortElemByPlayedCount().Compare(a, a));
        }
    }
}
