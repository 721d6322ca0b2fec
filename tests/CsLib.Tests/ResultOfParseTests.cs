/*
 * Checks ParseLib results through their string forms, unit-converted value views and IsOk/IsBad
 * flags, with empty input accepted or rejected according to the arguments passed.
 */
using System.Collections.Generic;
using CsLib;
using Xunit;

namespace CsLib.Tests
{
    public class ResultOfParseTests
    {
        [Fact]
        public void AResultDescribesItselfAndItsValueViews()
        {
            Assert.Equal("{Ok[1234.5],currency=USD}", ParseLib.ParseForMoney("$1,234.50").ToString());
            Assert.Equal("{Invalid: this has a negative value}", ParseLib.ParseForDecimal("-1", false).ToString());
            Assert.Equal("{Ok[2.5],HasFractionalPart}", $"{ParseLib.ParseForDecimal("2.5", false)}");

            // The expected value converts feet to metres and back, so it is compared to 9 decimal
            // places rather than exactly.
            Assert.Equal(10.5 * 0.3048 * 3.28084, ParseLib.ParseForLinearMeasure("10.5 ft").ValueInFeet.Value, 9);
            Assert.Equal(250m, ParseLib.ParseForTimeInterval(new List<string> { "250", "milliseconds" }).ValueInMilliseconds);
        }

        [Fact]
        public void EmptinessIsOkOnlyWhenAllowed()
        {
            var optional = ParseLib.ParseForText("", true, true, true, null, 0);
            Assert.True(optional.IsOk);
            Assert.False(optional.IsBad);

            // Empty input with false passed must come back bad, unlike the empty text above.
            var required = ParseLib.ParseForDecimal("", false);
            Assert.True(required.IsBad);
            Assert.False(required.IsOk);
        }
    }
}
