using Galravia.API.DataAccessLayer.Common;

namespace Galravia.API.Tests
{
    public class ClsCommonTests
    {
        private readonly ClsCommon common = new ClsCommon(TestConfig.Configuration);

        [Theory]
        [InlineData(null, false)]
        [InlineData("   ", false)]
        [InlineData("abc", false)]
        [InlineData("a?b", true)]
        [InlineData("a|b", true)]
        [InlineData("x@y", true)]
        public void IsContainSpecialStringFlagsTheSpecialCharacters(string value, bool expected)
        {
            Assert.Equal(expected, common.IsContainSpecialString(value));
        }

        [Fact]
        public void IsContainSpecialCharUsesTheCallersPattern()
        {
            Assert.True(common.IsContainSpecialChar("abc1", "[0-9]"));
            Assert.False(common.IsContainSpecialChar("abc", "[0-9]"));
        }

        [Fact]
        public void RandomStringDrawsTheLengthAskedFromLettersAndDigits()
        {
            Assert.Matches("^[A-Z0-9]{32}$", common.RandomString(32));
            Assert.Equal("", common.RandomString(0));
        }
    }
}
