/*
 * Checks that MapUtils.FormatPostalCode pads one- and two-digit postal codes with leading zeros to
 * four digits and returns a four-digit code unchanged.
 */
using MobileAlarmCentral;
using Xunit;

namespace MobileAlarmCentral.Tests
{
    public class MapUtilsTests
    {
        [Theory]
        [InlineData("47", "0047")]
        [InlineData("5", "0005")]
        [InlineData("0150", "0150")]
        public void PostalCodesArePaddedToFourDigits(string given, string shown)
        {
            Assert.Equal(shown, MapUtils.FormatPostalCode(given));
        }
    }
}
