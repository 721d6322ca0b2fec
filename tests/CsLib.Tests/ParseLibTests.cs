/*
 * Exercises ParseLib's parsers through their result objects. Each test checks the Status, the
 * flags a result sets, and the wording of its Reason; the wording is fixed exactly wherever Equal
 * is used. Date results depend on ParseLib.RightNow, which the date test sets. Folders are checked
 * against the real file system, and drive Q is assumed absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CsLib;
using Xunit;

namespace CsLib.Tests
{
    public class ParseLibTests
    {
        [Fact]
        public void TextIsCheckedAgainstItsCharacterPattern()
        {
            // With the third flag false, the digit here and the hyphen below are both refused. The
            // last argument is the minimum length. The Reason gives the 1-based position as an
            // ordinal.
            var noDigits = ParseLib.ParseForText("abc1", true, true, false, null, 2);
            Assert.Equal(ParseStatus.Invalid, noDigits.Status);
            Assert.Contains("The 4th character is digit 1", noDigits.Reason);

            // Whitespace-only text is Empty, not Invalid, yet it still flags IsTooShort against
            // the minimum of 3.
            var blank = ParseLib.ParseForText("  ", true, true, true, null, 3);
            Assert.Equal(ParseStatus.Empty, blank.Status);
            Assert.True(blank.IsTooShort);
            Assert.Equal("must have at least 3 characters", blank.Reason);

            var hyphen = ParseLib.ParseForText("ab-c", true, true, false, null, 1);
            // LocationOfError is 1-based, so the hyphen at index 2 of "ab-c" reports 3. Passing
            // the hyphen in the extra-characters array lets it through.
            Assert.Equal(3, hyphen.LocationOfError);
            Assert.Contains("3rd character (hyphen)", hyphen.Reason);
            Assert.True(ParseLib.ParseForText("ab-c", true, true, false, new[] { '-' }, 1).IsOk);
        }

        [Fact]
        public void DecimalsKeepTheirSignAndFraction()
        {
            var thousands = ParseLib.ParseForDecimal("1,234.50", false);
            Assert.True(thousands.IsOk);
            Assert.Equal(1234.5m, thousands.DecimalValue);

            // ToString shows the status with the value in brackets, then each flag that is set.
            // The second argument allows a sign: the same text with it false is Invalid.
            Assert.Equal("{Ok[-2.5],IsNegative,HasFractionalPart}", ParseLib.ParseForDecimal("-2.5", true).ToString());
            Assert.Equal(ParseStatus.Invalid, ParseLib.ParseForDecimal("-2.5", false).Status);
            Assert.Equal(-1234.5m, ParseLib.ParseForDecimal("-1,234.5", true).DecimalValue);

            var letter = ParseLib.ParseForDecimal("12a", false);
            Assert.Equal(ParseStatus.Invalid, letter.Status);
            // The 'a' in "12a" is the third character, so the message says 3rd and quotes the
            // character.
            Assert.Contains("the 3rd character, 'a', is unexpected", letter.Reason);
        }

        [Fact]
        public void DecimalsWithMisplacedSeparatorsAreRefused()
        {
            Assert.Contains("more than one decimal-point", ParseLib.ParseForDecimal("1.5.2", false).Reason);
            // A comma followed by only two digits is refused, not read as 1234. "1.234,5", with a
            // period before a comma, gives Ambiquous rather than Invalid.
            Assert.Contains("comma is in an unexpected position", ParseLib.ParseForDecimal("12,34", false).Reason);
            Assert.Equal(ParseStatus.Ambiquous, ParseLib.ParseForDecimal("1.234,5", false).Status);
            // The last two arguments are lower and upper limits. 150 is above 100, which sets
            // IsTooHigh and makes the status Invalid.
            var range = ParseLib.ParseForDecimal("150", false, 0, 100);
            Assert.True(range.IsTooHigh);
            Assert.Equal(ParseStatus.Invalid, range.Status);
        }

        [Fact]
        public void IntegersRefuseFractionsAndReachSixtyFourBits()
        {
            var fraction = ParseLib.ParseForInteger("2.5", false);
            Assert.Equal(ParseStatus.Invalid, fraction.Status);
            // 2.5 is refused as an integer but still reports HasFractionalPart.
            Assert.True(fraction.HasFractionalPart);

            var large = ParseLib.ParseForInteger("3000000000", false);
            Assert.True(large.IsOk);
            // 3000000000 exceeds int.MaxValue, so the value is read through Integer64BitValue.
            Assert.Equal(3000000000L, large.Integer64BitValue);
        }

        [Fact]
        public void HexadecimalIsRecognisedByItsMarkers()
        {
            // The markers are the prefixes 0x and &h and the suffixes h and hex: 0x1F = 16 + 15 =
            // 31, and 10hex = 16. "FF" has no marker, but its letters a-f make it hex, giving 255.
            var hex = ParseLib.ParseForIntegerAsDecimalOrHex("0x1F");
            Assert.Equal(31, hex.IntegerValue);
            Assert.True(hex.IsHexadecimalInput);
            Assert.Equal(16, ParseLib.ParseForIntegerAsDecimalOrHex("&h10").IntegerValue);
            Assert.Equal(31, ParseLib.ParseForIntegerAsDecimalOrHex("1Fh").IntegerValue);
            Assert.Equal(16, ParseLib.ParseForIntegerAsDecimalOrHex("10hex").IntegerValue);
            Assert.Equal(255, ParseLib.ParseForIntegerAsDecimalOrHex("FF").IntegerValue);

            // "42" has no marker and no letter a-f, so it is decimal 42, not 0x42 = 66.
            var plain = ParseLib.ParseForIntegerAsDecimalOrHex("42");
            Assert.Equal(42, plain.IntegerValue);
            Assert.False(plain.IsHexadecimalInput);

            // 0x123456789 is more than 32 bits can hold, so it is refused as too high.
            var tooLong = ParseLib.ParseForHexadecimalValue("123456789");
            Assert.Equal(ParseStatus.Invalid, tooLong.Status);
            Assert.True(tooLong.IsTooHigh);
        }

        [Fact]
        public void NumberWordsAndOrdinalsAreRead()
        {
            // "seven" is index 7 of StringLib's cardinals. "Ninety" is 30 + 10 × 6 = 90, matched
            // despite its capital letter.
            Assert.Equal(7m, ParseLib.ParseForNumericValue("seven", false).DecimalValue);
            Assert.Equal(90m, ParseLib.ParseForNumericValue("Ninety", false).DecimalValue);

            var fifth = ParseLib.ParseForNumericValue("fifth", false);
            Assert.Equal(5m, fifth.DecimalValue);
            Assert.True(fifth.IsOrdinal);
            // "fourth" has a null slot in StringLib's ordinal table, so it is reduced to a
            // cardinal, gives 4, and is still flagged IsOrdinal. The numeral "4th" gives the same
            // result.
            var fourth = ParseLib.ParseForNumericValue("fourth", false);
            Assert.Equal(4m, fourth.DecimalValue);
            Assert.True(fourth.IsOrdinal);
            var numeral = ParseLib.ParseForNumericValue("4th", false);
            Assert.Equal(4, numeral.IntegerValue);
            Assert.True(numeral.IsOrdinal);

            // "none" is a number word with no value, so it parses as Empty. "sevens" matches no
            // word in the tables and is Invalid.
            Assert.Equal(ParseStatus.Empty, ParseLib.ParseForNumericValue("none", false).Status);
            Assert.Equal(ParseStatus.Invalid, ParseLib.ParseForNumericValue("sevens", false).Status);
        }

        [Fact]
        public void BooleansAcceptWordsAndHexadecimalOneOrZero()
        {
            var yes = ParseLib.ParseForBoolean("Yes");
            Assert.True(yes.IsOk);
            Assert.True(yes.BooleanValue);
            // Hexadecimal 1 reads as true, while 0x2 is Invalid because only one or zero make a
            // boolean. Empty text is Empty, not Invalid.
            Assert.True(ParseLib.ParseForBoolean("0x1").BooleanValue);
            Assert.Equal(ParseStatus.Invalid, ParseLib.ParseForBoolean("0x2").Status);
            Assert.Equal(ParseStatus.Invalid, ParseLib.ParseForBoolean("maybe").Status);
            Assert.Equal(ParseStatus.Empty, ParseLib.ParseForBoolean("").Status);
        }

        [Fact]
        public void MoneyKeepsItsCurrency()
        {
            var dollars = ParseLib.ParseForMoney("$1,234.50");
            Assert.Equal(1234.5m, dollars.DecimalValue);
            // The dollar sign sets the currency code USD, as does the word "dollars" after the
            // number below.
            Assert.Equal("USD", dollars.CurrencyString);

            // A minus before the currency sign still makes the amount negative.
            var negative = ParseLib.ParseForMoney("-$5.25");
            Assert.Equal(-5.25m, negative.DecimalValue);
            Assert.True(negative.IsNegative);

            var words = ParseLib.ParseForMoney("20 dollars");
            Assert.Equal(20m, words.DecimalValue);
            Assert.Equal("USD", words.CurrencyString);
        }

        [Fact]
        public void FoldersAreCheckedForExistence()
        {
            // The temp folder exists on the test machine. A folder named by a new GUID under it is
            // assumed absent, so it fails with Invalid and Exists false.
            var existing = ParseLib.ParseForFolder(Path.GetTempPath());
            Assert.True(existing.IsOk);
            Assert.True(existing.Exists);

            var missing = ParseLib.ParseForFolder(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            Assert.Equal(ParseStatus.Invalid, missing.Status);
            Assert.False(missing.Exists);
        }

        [Fact]
        public void FoldersOnAMissingDriveOrWithForbiddenCharactersAreRefused()
        {
            // "Q:" is well formed, so IsFormatValid is true, yet the status is Invalid because the
            // drive is missing.
            Assert.False(ParseLib.IsDriveLetterValid('Q'));
            var drive = ParseLib.ParseForFolder("Q:");
            Assert.Equal(ParseStatus.Invalid, drive.Status);
            Assert.True(drive.IsFormatValid);

            var pipe = ParseLib.ParseForFolder("a|b");
            Assert.False(pipe.IsFormatValid);
            // The vertical bar is not a valid path character. The Reason gives its ordinal
            // position and StringLib's name for it in quotation marks.
            Assert.Contains("the 2nd character, \"vertical bar\"", pipe.Reason);
        }

        /// <summary>
        /// Expected meters: 10.5 ft × 0.3048 = 3.2004, and 12 in × 0.0254 = 0.3048. Units holds the
        /// singular name whatever form was typed, such as ft or inches. The values are compared to
        /// 9 decimal places.
        /// </summary>
        [Theory]
        [InlineData("10.5ft", 3.2004, "foot")]
        [InlineData("3 km", 3000.0, "kilometer")]
        [InlineData("25 mm", 0.025, "millimeter")]
        [InlineData("2 meters", 2.0, "meter")]
        [InlineData("12 inches", 0.3048, "inch")]
        public void LengthsAreConvertedToMeters(string text, double meters, string units)
        {
            var result = ParseLib.ParseForLinearMeasure(text);
            Assert.True(result.IsOk);
            Assert.Equal(meters, result.ValueInMeters.Value, 9);
            Assert.Equal(units, result.Units);
        }

        [Fact]
        public void LengthsWithoutAKnownUnitOrWithASignAreHandled()
        {
            // A bare number is Ok with null Units, while an unknown unit word is Invalid. A
            // negative length is refused unless the second argument allows a sign.
            var bare = ParseLib.ParseForLinearMeasure("10");
            Assert.True(bare.IsOk);
            Assert.Null(bare.Units);
            Assert.Equal(ParseStatus.Invalid, ParseLib.ParseForLinearMeasure("5 parsecs").Status);
            Assert.Equal(ParseStatus.Invalid, ParseLib.ParseForLinearMeasure("-3 m").Status);
            Assert.Equal(-3.0, ParseLib.ParseForLinearMeasure("-3 m", true).ValueInMeters);
        }

        [Fact]
        public void EmailAddressesNeedAnAtSign()
        {
            Assert.True(ParseLib.ParseForEmailAddress("a@b.com").IsOk);
            var noAt = ParseLib.ParseForEmailAddress("ab.com");
            Assert.Equal(ParseStatus.Invalid, noAt.Status);
            // The whole Reason text is fixed, so any rewording of the message breaks this test.
            Assert.Equal("It should contain one at sign (\"@\")", noAt.Reason);
        }

        [Fact]
        public void TimesOfDayReadTwelveHourSuffixes()
        {
            // 9 PM gives hour 21, 12 AM gives hour 0, and 12 PM gives hour 12. An hour of 13 is
            // Invalid with either suffix, and 25 is no hour at all.
            var evening = ParseLib.ParseForTime("9:30 PM");
            Assert.True(evening.IsOk);
            Assert.Equal(21, evening.Hours);
            Assert.Equal(30, evening.Minutes);
            Assert.Equal(0, ParseLib.ParseForTime("12:30 AM").Hours);
            Assert.Equal(12, ParseLib.ParseForTime("12:30 PM").Hours);
            Assert.Equal(ParseStatus.Invalid, ParseLib.ParseForTime("25").Status);
            Assert.Equal(ParseStatus.Invalid, ParseLib.ParseForTime("13:15 AM").Status);
            Assert.Equal(ParseStatus.Invalid, ParseLib.ParseForTime("13:15 PM").Status);
            // Seconds are not accepted: "12:30:45" is refused with a message that quotes the
            // input.
            Assert.Equal("12:30:45 is not a recognized time value.", ParseLib.ParseForTime("12:30:45").Reason);
        }

        [Fact]
        public void ADayOfTheWeekIsTakenFromToday()
        {
            // A year-month-day text is read as that date, before RightNow is set.
            Assert.Equal(new DateTime(2026, 3, 1), ParseLib.ParseForDate("2026-03-01").NullableDateValue);

            // RightNow stands in for the current date, and a day name goes to the next such day
            // after it. Monday is one day after the Sunday, and "fri" is five days after it.
            // RightNow is static, so the value set here stays for the rest of the run.
            ParseLib.RightNow = new DateTime(2026, 12, 20); // a Sunday
            Assert.Equal(new DateTime(2026, 12, 21), ParseLib.ParseForDate("Monday").NullableDateValue);
            Assert.Equal(new DateTime(2026, 12, 25), ParseLib.ParseForDate("fri").NullableDateValue);

            ParseLib.RightNow = new DateTime(2026, 12, 21); // a Monday
            // Naming RightNow's own weekday is not resolved to a date. It is reported as Ambiquous
            // and IsIncomplete.
            var today = ParseLib.ParseForDate("Monday");
            Assert.Equal(ParseStatus.Ambiquous, today.Status);
            Assert.True(today.IsIncomplete);
        }

        [Fact]
        public void TimeIntervalsAreConvertedToSeconds()
        {
            // An interval is a list of words, the number and then the unit. 250 ms is 250 / 1000 =
            // 0.25 s, and 1 day is 24 × 3600 = 86400 s. Unit holds the singular name. Weeks are
            // Invalid, and an empty list is Empty.
            Assert.Equal(3m, ParseLib.ParseForTimeInterval(new List<string> { "3", "seconds" }).ValueInSeconds);
            var milliseconds = ParseLib.ParseForTimeInterval(new List<string> { "250", "milliseconds" });
            Assert.Equal(0.25m, milliseconds.ValueInSeconds);
            Assert.Equal("millisecond", milliseconds.Unit);
            Assert.Equal(86400m, ParseLib.ParseForTimeInterval(new List<string> { "1", "day" }).ValueInSeconds);
            Assert.Equal(ParseStatus.Invalid, ParseLib.ParseForTimeInterval(new List<string> { "5", "weeks" }).Status);
            Assert.Equal(ParseStatus.Empty, ParseLib.ParseForTimeInterval(new List<string>()).Status);
        }
    }
}
