/*
 * Validates text typed by a user and works out its meaning: free text, integers, decimals,
 * hexadecimal, booleans, money, folders, lengths, email addresses, times, dates and time
 * intervals. Each parser returns a result object holding a ParseStatus, a readable Reason and
 * detail flags, and most bad input is reported there rather than thrown. Numeric parsing goes
 * through ParseForNumericValue, which ParseForDecimal and ParseForInteger wrap with sign and range
 * rules; ParseForMoney, ParseForLinearMeasure and ParseForTimeInterval reach it after removing
 * currency or unit text. Most overloads taking a TextBox record the control on the result and, on
 * failure, focus it and select its text. The only shared state is the optional fixed clock behind
 * RightNow, which the day-of-week date parser reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace CsLib
{
    /// <summary>
    /// A static class used for parsing strings (such as
    /// user input) to determine whether or not they are
    /// valid and, if they are valid, extracting their
    /// meaning.
    /// </summary>
    /// <remarks>
    /// Throughout this static class, when the language
    /// is English, the convention is to use the comma (,)
    /// to separate groups of three digits, while the
    /// convention is to use the period (.) to demark the
    /// division between the whole number portion of a 
    /// decimal value and its fractional part. For example,
    /// an English speaker would read the value "one thousand
    /// two hundred and thirty-four" in a decimal number as
    /// "1,234.0". Being that there is just one decimal point
    /// in it, we know that the 4 immediately to its left is
    /// simply 4, or 4.0. But there are six more digits to
    /// the left to turn into the actual value 1,234.0. The
    /// convention is to group the digits of a large number
    /// into groups of three to make the value of a number
    /// easier to read. But they should not be read in groups
    /// of three - at least not in English. For comparison,
    /// a Portuguese speaker would write the value that is
    /// "one thousand two hundred and thirty-four" as
    /// "1.234,0" - the comma is the decimal point and the
    /// period serves as the group-of-three separator.
    /// </remarks>
    public static class ParseLib
    {
        /// <summary>
        /// Reason used for empty or whitespace-only input; ParseForBoolean and ParseForFolder set
        /// it together with the Empty status.
        /// </summary>
        const string _expressionOfEmptyValue = "Nothing";
        /// <summary>
        /// Reason ParseForBoolean gives when the text matches none of the accepted spellings, or
        /// names a hexadecimal value that could not be converted.
        /// </summary>
        const string _expressionOfReqForBoolean = "this value needs to be a simple 1 or 0, or true/false, yes/no, or on/off";
        /// <summary>
        /// Shared Reason for a value rejected only because it is below zero, used by the
        /// ParseForDecimal and ParseForInteger paths that disallow negatives.
        /// </summary>
        const string _expressionOfNegativeValue = "this has a negative value";
        /// <summary>
        /// Reason ParseForFolder gives when the drive letter at the start of the input is not among
        /// the drives that IsDriveLetterValid finds.
        /// </summary>
        const string _expressionOfInvalidDrive = "that disk drive is not present at this moment";
        /// <summary>
        /// Backing store for RightNow; while null, RightNow reads the system clock. Because it is
        /// static, a value assigned by one caller changes what "today" means for every later
        /// day-of-week parse in the process.
        /// </summary>
        static DateTime? s_rightNow = null;
        /// <summary>
        /// Forwards to the full overload with a maximum length of 255 characters. As an extension
        /// method it can be called as someText.ParseForText(...).
        /// </summary>
        public static ResultOfParseForTextPattern ParseForText(this string text, bool allowUppercase,
            bool allowLowercase, bool allowDigits, char[] otherCharacters, int minimumLength)
        {
            return ParseForText(text,
                allowUppercase, allowLowercase, allowDigits, otherCharacters,
                minimumLength, 255);
        }
        /// <summary>
        /// The checks run in a fixed order and the first one that fails decides Status and Reason:
        /// empty, too long, too short, a leading negative number, a digit when digits are not
        /// allowed, then each character against the allowed set. All lengths are measured after
        /// trimming, and LocationOfError is always a one-based character position.
        /// </summary>
        public static ResultOfParseForTextPattern ParseForText(this string text, bool allowUppercase,
            bool allowLowercase, bool allowDigits, char[] otherCharacters, int minimumLength, int maximumLength)
        {
            ResultOfParseForTextPattern result = new ResultOfParseForTextPattern();
            // Surrounding whitespace is removed before any test, so it never counts toward the
            // length limits and is never checked as a character. Trim is called directly on text,
            // so text must not be null.
            string trimmed = text.Trim();
            // A zero or negative maximum is treated as a caller error and throws, instead of being
            // reported in the result like problems with the text itself.
            if ( maximumLength == 0 )
            {
                throw new ArgumentException("maximumLength must not be zero");
            }
            if ( maximumLength < 0 )
            {
                throw new ArgumentException("maximumLength must not be negative");
            }
            // Set on every path, so a caller receiving Status Empty can tell whether its own
            // minimum allows an empty value.
            result.IsEmptyConsideredOk = (minimumLength == 0);
            // Empty input always gets Status Empty, never Invalid, even when a minimum applies;
            // the caller sees the shortfall through IsTooShort and Reason instead.
            if ( string.IsNullOrEmpty(trimmed) )
            {
                result.Status = ParseStatus.Empty;
                if ( minimumLength > 0 )
                {
                    result.IsTooShort = true;
                    result.Reason = "must have at least " + StringLib.WithPlurality(minimumLength, "character");
                }
            }
            else
            {
                int len = trimmed.Length;
                // Too long is tested before too short. If minimumLength is greater than
                // maximumLength, text above the maximum reports too long and text below the
                // minimum reports too short.
                if ( len > maximumLength )
                {
                    result.Status = ParseStatus.Invalid;
                    result.IsTooLong = true;
                    result.Reason = "must have no more than " + StringLib.WithPlurality(maximumLength, "character");
                }
                else if ( len < minimumLength )
                {
                    result.Status = ParseStatus.Invalid;
                    result.IsTooShort = true;
                    result.Reason = "must have at least " + StringLib.WithPlurality(minimumLength, "character");
                }
                else if ( len >= 2 && trimmed[0] == '-' && char.IsDigit(trimmed[1]) )
                {
                    result.Status = ParseStatus.Invalid;
                    result.IsInvalidCharacter = true;
                    result.LocationOfError = 1;
                    result.Reason = "cannot start with a negative number";
                }
                else
                {
                    int nPositionDigitRejected;
                    string sIllegalDigit;
                    // Runs only when digits are forbidden. One is added to the position
                    // ContainsDigit reports, which makes it one-based: a digit at index 2 is
                    // reported as the third character.
                    if ( !allowDigits &&
                        StringLib.ContainsDigit(trimmed, out sIllegalDigit, out nPositionDigitRejected) )
                    {
                        result.Status = ParseStatus.Invalid;
                        result.IsInvalidCharacter = true;
                        result.LocationOfError = nPositionDigitRejected + 1;
                        result.Reason = "cannot have any numeric digits. The " +
                            StringLib.ToOrdinal(result.LocationOfError) +
                            " character is digit " + sIllegalDigit;
                        // The early return means the character-class loop below never runs once a
                        // forbidden digit has been found.
                        return result;
                    }
                    // Builds a one-character regular-expression class. For example, upper and
                    // lower case allowed without digits gives "[A-Za-z\s]". Whitespace is always
                    // in the class, so spaces inside the text pass.
                    StringBuilder sbRegularExpression = new StringBuilder("[");
                    // True only when exactly one letter case is allowed. Then a rejected letter is
                    // reported as the wrong case rather than as an invalid character; with both
                    // cases or neither allowed, the general message is used.
                    bool bCaseMatter = allowLowercase ^ allowUppercase;
                    if ( allowUppercase )
                    {
                        sbRegularExpression.Append("A-Z");
                    }
                    if ( allowLowercase )
                    {
                        sbRegularExpression.Append("a-z");
                    }
                    if ( allowDigits )
                    {
                        sbRegularExpression.Append("0-9");
                    }
                    sbRegularExpression.Append("\\s]");
                    string regularExpression = sbRegularExpression.ToString();
                    // Status is set to Ok before the loop. The loop changes it to Invalid at the
                    // first bad character and stops, so at most one character is ever reported.
                    result.Status = ParseStatus.Ok;
                    for ( int i = 0; i < len; i++ )
                    {
                        char c = trimmed[i];
                        string s = c.ToString();
                        // Each character is tested alone as a one-character string. A character
                        // outside the class gets a second chance through otherCharacters; a null
                        // array means nothing extra is allowed.
                        if ( !Regex.IsMatch(s, regularExpression) )
                        {
                            if ( otherCharacters == null ||
                                !StringLib.IsComposedOfCharactersFrom(c, otherCharacters) )
                            {
                                result.LocationOfError = i + 1;
                                // Worked example: "abC" with only lowercase allowed and no extras
                                // builds the class "[a-z\s]". 'C' fails, and since bCaseMatter is
                                // true and 'C' is a letter, the result gets IsIncorrectCase, the
                                // uppercase Reason and LocationOfError 3.
                                if ( bCaseMatter && char.IsLetter(c) )
                                {
                                    result.IsIncorrectCase = true;
                                    if ( allowLowercase )
                                    {
                                        result.Reason = "is not expected to contain uppercase letters";
                                    }
                                    else
                                    {
                                        result.Reason = "is not expected to contain lowercase letters";
                                    }
                                }
                                else
                                {
                                    // For a character that is not a letter, or when the case rule
                                    // does not apply, the message names the character's position
                                    // as an ordinal along with StringLib's description of the
                                    // character.
                                    result.Reason = "is defined such that the " +
                                        StringLib.ToOrdinal(result.LocationOfError, slanted: false) + " character (" +
                                        StringLib.CharacterDecription(c) + ") is not considered valid";
                                }
                                result.Status = ParseStatus.Invalid;
                                result.IsInvalidCharacter = true;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Parses with fractions allowed, then applies the sign and range rules only if the parse
        /// succeeded. The negative test comes first, so a negative value below the minimum reports
        /// the negative Reason. Both bounds are inclusive, since only strictly lower or higher
        /// values fail, and the comparison uses DoubleValue.
        /// </summary>
        public static ResultOfParseForNumber ParseForDecimal(this string sText, bool bAllowNegative, double minimumValue, double maximumValue)
        {
            ResultOfParseForNumber result = ParseForNumericValue(sText, false);
            result.IsNegativeOk = bAllowNegative;
            if ( result.IsOk )
            {
                if ( result.IsNegative && !bAllowNegative )
                {
                    result.Reason = _expressionOfNegativeValue;
                    result.Status = ParseStatus.Invalid;
                }
                else if ( result.DoubleValue < minimumValue )
                {
                    result.Reason = "this is less than the minimum value " + minimumValue.ToString();
                    result.Status = ParseStatus.Invalid;
                    result.IsTooLow = true;
                }
                else if ( result.DoubleValue > maximumValue )
                {
                    result.Reason = "this exceeds the maximum value " + maximumValue.ToString();
                    result.Status = ParseStatus.Invalid;
                    result.IsTooHigh = true;
                }
            }
            return result;
        }
        /// <summary>
        /// Same parse as the range overload but with no bounds; only the negative rule is added on
        /// top of ParseForNumericValue's result.
        /// </summary>
        public static ResultOfParseForNumber ParseForDecimal(string sText, bool bAllowNegative)
        {
            ResultOfParseForNumber result = ParseForNumericValue(sText, false);
            result.IsNegativeOk = bAllowNegative;
            if ( result.IsOk && result.IsNegative && !bAllowNegative )
            {
                result.Reason = _expressionOfNegativeValue;
                result.Status = ParseStatus.Invalid;
            }
            return result;
        }
        /// <summary>
        /// ControlItCameFrom is set for every outcome. Focus and SelectAll happen only on failure,
        /// so the user can type over the bad entry straight away.
        /// </summary>
        public static ResultOfParseForNumber ParseForDecimal(TextBox textBox, bool bAllowNegative)
        {
            ResultOfParseForNumber result = ParseForDecimal(textBox.Text, bAllowNegative);
            result.ControlItCameFrom = textBox;
            if ( !result.IsOk )
            {
                textBox.Focus();
                textBox.SelectAll();
            }
            return result;
        }
        /// <summary>
        /// Behaves like the overload above with bAllowNegative false, so any negative entry fails
        /// and the box is focused.
        /// </summary>
        public static ResultOfParseForNumber ParseForDecimal(TextBox textBox)
        {
            ResultOfParseForNumber result = ParseForDecimal(textBox.Text, false);
            result.ControlItCameFrom = textBox;
            if ( !result.IsOk )
            {
                textBox.Focus();
                textBox.SelectAll();
            }
            return result;
        }
        /// <summary>
        /// Parses with the whole-number flag, so "3.5" is Invalid while "3.00" is accepted.
        /// Exceptions become Invalid results rather than reaching the caller; if the exception
        /// comes before result is assigned, a new result is created in the catch.
        /// </summary>
        public static ResultOfParseForNumber ParseForInteger(string sText, bool bAllowNegative)
        {
            ResultOfParseForNumber result = null;
            try
            {
                result = ParseForNumericValue(sText, true);
                if ( result.IsOk && !bAllowNegative && result.IsNegative )
                {
                    result.IsNegative = true;
                    result.Reason = _expressionOfNegativeValue;
                    result.Status = ParseStatus.Invalid;
                }
            }
            catch ( OverflowException )
            {
                if ( result == null ) result = new ResultOfParseForNumber();
                result.Status = ParseStatus.Invalid;
                // The overflow message quotes long.MaxValue as the integer limit.
                result.Reason = "value resulted in an OverflowException - the integer limit is " + long.MaxValue.ToString();
            }
            catch ( Exception x )
            {
                if ( result == null ) result = new ResultOfParseForNumber();
                result.Status = ParseStatus.Invalid;
                StringBuilder sb = new StringBuilder();
                sb.Append("Exception in ParseLib.ParseForInteger(\"");
                sb.Append(sText);
                sb.Append("\", ..): ");
                sb.Append(x.Message);
                result.Reason = sb.ToString();
            }
            return result;
        }
        /// <summary>
        /// TextBox form of ParseForInteger: records the control and, on failure, focuses it and
        /// selects its text.
        /// </summary>
        public static ResultOfParseForNumber ParseForInteger(TextBox textBox, bool bAllowNegative)
        {
            ResultOfParseForNumber result = ParseForInteger(textBox.Text, bAllowNegative);
            result.ControlItCameFrom = textBox;
            if ( !result.IsOk )
            {
                textBox.Focus();
                textBox.SelectAll();
            }
            return result;
        }
        /// <summary>
        /// Text that StringLib classes as hexadecimal goes to the 32-bit hex parser. Everything
        /// else is parsed as a decimal integer with negatives rejected.
        /// </summary>
        public static ResultOfParseForNumber ParseForIntegerAsDecimalOrHex(string sText)
        {
            if ( StringLib.IsExpressedInHexadecimal(sText) )
            {
                return ParseForHexadecimalValue(sText);
            }
            return ParseForInteger(sText, false);
        }
        /// <summary>
        /// Parses a string to determine whether it
        /// can be expressed as a hexadecimal-value,
        /// and if it can, returns this in an object
        /// which includes the 32-bit int value and
        /// its 8-character hex representation.
        /// </summary>
        /// <param name="sText">a string value</param>
        /// <returns>a ResultOfParseForNumber object
        /// which tells whether it could or could
        /// not (e.g. invalid character) be expressed
        /// as a hexadecimal value, and provides
        /// additional information, too, that helps
        /// tell what went wrong
        /// </returns>
        public static ResultOfParseForNumber ParseForHexadecimalValue(string sText)
        {
            // Method body: test the text against the hex patterns, strip any prefix and suffix
            // markers, check the digit count, and convert with base 16.
            ResultOfParseForNumber result = new ResultOfParseForNumber();
            try
            {
                string t = sText.Trim();
                // Text is taken as hex if any one of these patterns matches. The second pattern
                // has no anchors and an optional h, so any text containing a single hex digit
                // matches it. Final checking therefore falls to Convert.ToInt32 below, whose
                // format exception ends in the general catch with its message as Reason.
                Regex regexPlain = new Regex("^0[xX]?[0-9a-fA-F]+");
                Regex regexEndsWithH = new Regex("[0-9a-fA-F]+[hH]?");
                Regex regexEndsWithHex = new Regex("[0-9a-fA-F]+Hex", RegexOptions.IgnoreCase);
                Regex regexBeginsWithAmpersandH = new Regex("&h[0-9a-fA-F]+", RegexOptions.IgnoreCase);
                if ( regexPlain.IsMatch(t) ||
                    regexEndsWithH.IsMatch(t) ||
                    regexEndsWithHex.IsMatch(t) ||
                    regexBeginsWithAmpersandH.IsMatch(t) )
                {
                    result.IsHexadecimalInput = true;
                    // Markers are removed in a fixed order, each only if present, ignoring case.
                    // For example "&H1F" becomes "1F", "0x1f" becomes "1f", "1FHex" becomes "1F"
                    // and "FFh" becomes "FF". A trailing "x" is also removed.
                    t = StringLib.WithoutAtStart(t, "&h", insensitive: true);
                    t = StringLib.WithoutAtStart(t, "0x", insensitive: true);
                    t = StringLib.WithoutAtEnd(t, "hex", insensitive: true);
                    t = StringLib.WithoutAtEnd(t, "h", insensitive: true);
                    t = StringLib.WithoutAtEnd(t, "x", insensitive: true);
                    // Eight hex digits fill 32 bits. Longer digit strings, such as the nine-digit
                    // "123456789", are reported as too high without any conversion.
                    if ( t.Length > 8 )
                    {
                        result.Status = ParseStatus.Invalid;
                        result.IsTooHigh = true;
                        result.Reason = string.Format("this value has {0} hex characters; please enter no more than 8", t.Length);
                    }
                    else
                    {
                        // Convert.ToInt32 with base 16 reads an eight-digit value as two's
                        // complement: "FFFFFFFF" gives -1 and "80000000" gives int.MinValue
                        // instead of overflowing. IntegerValue can therefore be negative even
                        // though no sign was typed.
                        int i32 = Convert.ToInt32(t, 16);
                        result.Status = ParseStatus.Ok;
                        result.IntegerValue = i32;
                    }
                }
                else
                {
                    result.Status = ParseStatus.Invalid;
                    result.Reason = "this is not recognized as a valid hexadecimal value.";
                }
            }
            catch ( OverflowException )
            {
                if ( result == null ) result = new ResultOfParseForNumber();
                result.Status = ParseStatus.Invalid;
                result.Reason = "value is too large for a 32-bit integer - limit is " + int.MaxValue.ToString();
            }
            catch ( Exception x )
            {
                if ( result == null ) result = new ResultOfParseForNumber();
                result.Status = ParseStatus.Invalid;
                StringBuilder sb = new StringBuilder();
                sb.Append("Exception in ParseLib.ParseForHexadecimalValue(\"");
                sb.Append(sText);
                sb.Append("\"): ");
                sb.Append(x.Message);
                result.Reason = sb.ToString();
            }
            return result;
        }
        /// <summary>
        /// Parses a string to determine whether
        /// it is valid as a decimal numeric
        /// value - supports having an ordinal
        /// suffix such as "1st" or "2nd" -
        /// and returns the interpreted value,
        /// if it is valid, or an indication that
        /// is is not, if not.
        /// </summary>
        /// <param name="sText">a string to be
        /// parsed; what a user might enter into
        /// a text-box, for example</param>
        /// <param name="bWholeNumberOnly">
        /// whether only whole number values are
        /// to be considered acceptable - (true
        /// means that a value with a non-zero
        /// fractional part is rejected)
        /// </param>
        /// <returns>a ResultOfParseForNumber value with
        /// the result of the parse</returns>
        public static ResultOfParseForNumber ParseForNumericValue(
            string sText, bool bWholeNumberOnly)
        {
            ResultOfParseForNumber result =
                new ResultOfParseForNumber();
            // Records whether a fractional part is acceptable before any parsing, so the flag is
            // present on every outcome, including early returns.
            result.IsFractionalPartOk = !bWholeNumberOnly;
            result.Status = ParseStatus.Ok;
            bool bIsParsed = false;
            // Only null or zero-length input returns Empty here. Whitespace is handled by the trim
            // on the next line.
            if ( string.IsNullOrEmpty(sText) )
            {
                result.Status = ParseStatus.Empty;
                return result;
            }
            // Lowercasing makes the ordinal suffixes and number words below match whatever case
            // was typed, so "21ST" is treated like "21st".
            string text = sText.Trim().ToLower();
            // Suffixes - can't say "First" or "Second", but "One" works...
            if ( text != "first" && text.EndsWith("st") )
            {
                result.IsOrdinal = true;
                text = text.Substring(0, text.Length - 2);
            }
            else if ( text != "second" && text.EndsWith("nd") )
            {
                result.IsOrdinal = true;
                text = text.Substring(0, text.Length - 2);
            }
            else if ( text.EndsWith("th") && text != "fifth" && text != "eighth" && text != "ninth" )
            {
                result.IsOrdinal = true;
                text = text.Substring(0, text.Length - 2);
            }
            else if ( text.EndsWith("rd") && text != "third" )
            {
                result.IsOrdinal = true;
                text = text.Substring(0, text.Length - 2);
            }
            int len = text.Length;
            // Detects plain unsigned digit strings: no sign, comma or point. A string like that
            // can be parsed directly, without the sign, separator and fraction handling further
            // down.
            bool bOnlyDigits = true;
            int i;
            for ( i = 0; i < len; i++ )
            {
                if ( !char.IsDigit(text[i]) )
                {
                    bOnlyDigits = false;
                    break;
                }
            }
            if ( bOnlyDigits )
            {
                // Both the 64-bit and the decimal form are stored when they fit. A twenty-digit
                // string overflows Int64 but still fits a decimal, so only DecimalValue is set and
                // Status stays Ok. This path returns before the whole-number checks, which cannot
                // apply to bare digits.
                try
                {
                    Int64 i64;
                    if ( Int64.TryParse(text, out i64) )
                    {
                        result.Integer64BitValue = i64;
                    }
                    decimal v;
                    if ( decimal.TryParse(text, out v) )
                    {
                        result.DecimalValue = v;
                    }
                    result.Status = ParseStatus.Ok;
                }
                catch ( Exception x )
                {
                    result.Reason = x.Message;
                    result.Status = ParseStatus.Invalid;
                }
                return result;
            }
            int? nHowManyToNothin;
            bool bOrdinal;
            // Spelled-out numbers are tried next. A recognized word that comes with no count gives
            // Empty instead of a value, and an ordinal word sets IsOrdinal even when no digit
            // suffix was removed.
            if ( StringLib.IsANumberWord(text, out nHowManyToNothin, out bOrdinal) )
            {
                if ( nHowManyToNothin.HasValue )
                {
                    result.NullableDecimalValue = nHowManyToNothin.Value;
                    result.HasFractionalPart = false;
                    result.Status = ParseStatus.Ok;
                }
                else
                {
                    result.Status = ParseStatus.Empty;
                }
                if ( bOrdinal ) result.IsOrdinal = true;
                return result;
            }
            // np is the index of the first point. The whole-number test and the manual path below
            // use it to tell which side of the point a digit or comma is on.
            int np = text.IndexOf('.');
            bool bHasDecimalPoint = (np >= 0);
            int n;
            // In whole-number mode the characters after the point may only be zeros or commas.
            // "12.", "12.00" and "12.0,0" go on to be parsed, while "12.50" returns Invalid at
            // once with HasFractionalPart set.
            if ( bWholeNumberOnly )
            {
                if ( bHasDecimalPoint )
                {
                    // the following checks only apply if the string
                    // has a decimal point
                    // Look for a fractional part; zeros after a
                    // decimal point are acceptable (e.g., in a
                    // DataGrid if a cell is declared to have Double
                    // content, i.e. to be of a numeric-type, then
                    // a whole-number value will be converted to a
                    // numeric one, with a decimal point and a zero-
                    // or-more-digit fractional part after the point:
                    bool bOkay = true;
                    string trailing = text.Substring(np + 1);
                    int ntrailing = trailing.Length;
                    if ( ntrailing > 0 )
                    {
                        for ( n = 0; n < ntrailing; n++ )
                        {
                            if ( trailing[n] != '0' && trailing[n] != ',' )
                            {
                                bOkay = false;
                                break;
                            }
                        }
                    }
                    if ( !bOkay )
                    {
                        result.Status = ParseStatus.Invalid;
                        result.HasFractionalPart = true;
                        result.Reason = "this has a fractional part, but a whole number is called for";
                        return result;
                    }
                }
            }
            // Without a point, int.Parse accepts an optional leading sign and surrounding
            // whitespace, so "-17" becomes -17 with IsNegative set. Text with commas, or a value
            // outside the int range, throws. The exception is swallowed and leaves bIsParsed
            // false, so later paths try again.
            if ( !bHasDecimalPoint )
            {
                result.HasFractionalPart = false;
                try
                {
                    int ip = int.Parse(text);
                    if ( ip < 0 ) result.IsNegative = true;
                    result.NullableDecimalValue = ip;
                    result.Status = ParseStatus.Ok;
                    return result;
                }
                catch ( Exception )
                {
                    bIsParsed = false;
                }
            }
            // Text of only digits and periods is parsed with NumberStyles.Any under the current
            // culture; for example "3.75" gives 3.75 with HasFractionalPart. A failure here sets
            // Invalid but leaves bIsParsed false, so the manual path still runs and can set Status
            // back to Ok.
            if ( StringLib.IsOnlyDigitsAndPeriod(text) )
            {
                try
                {
                    decimal v = decimal.Parse(text,
                   System.Globalization.NumberStyles.Any);
                    result.NullableDecimalValue = v;
                    result.Status = ParseStatus.Ok;
                    if ( v < 0 )
                    {
                        result.IsNegative = true;
                    }
                    // decimal.Remainder(v, 1) is zero for any whole value, so "2.0" counts as
                    // whole and does not set HasFractionalPart.
                    if ( decimal.Remainder(v, 1) != 0 )
                    {
                        result.HasFractionalPart = true;
                        if ( bWholeNumberOnly )
                        {
                            result.Status = ParseStatus.Invalid;
                            result.Reason = "Only whole integer values permited";
                            return result;
                        }
                    }
                    bIsParsed = true;
                }
                catch ( Exception x )
                {
                    result.Status = ParseStatus.Invalid;
                    result.Reason = x.Message;
                    bIsParsed = false;
                }
            }
            // Manual path for text the earlier parsers could not handle, such as signs combined
            // with commas. It checks each character and gives a Reason naming the first one that
            // cannot be accepted.
            if ( !bIsParsed ) // could be because of unexpected character
            {
                int len2 = text.Length;
                // A single non-digit such as "x" or "," is rejected with a message naming the
                // character before any further checks.
                if ( len2 == 1 && !Char.IsDigit(text[0]) )
                {
                    result.Status = ParseStatus.Invalid;
                    result.Reason = "a single " + StringLib.CharacterDecription(text[0]) + " is not something we can interpret as a number";
                    return result;
                }
                // Trims trailing zeros after the point. Walking left from the end, zeros are
                // counted and commas skipped until another character appears; then that many
                // characters are cut from the end. For example "1.500" becomes "1.5". The walk
                // stops before index 0, so the first character is never looked at.
                if ( bHasDecimalPoint )
                {
                    int nPlacesMoved = 0;
                    for ( int i2 = len2 - 1; i2 > 0; i2-- )
                    {
                        char c2 = text[i2];
                        if ( c2 == '0' )
                        {
                            nPlacesMoved++;
                            continue;
                        }
                        if ( c2 == ',' )
                        {
                            continue;
                        }
                        if ( nPlacesMoved > 0 )
                        {
                            text = text.Substring(0, len2 - nPlacesMoved);
                            len2 = text.Length;
                            break;
                        }
                        break;
                    }
                }
                // The first character must be a digit or a sign. Text such as "$5" ends here with
                // a Reason naming the dollar sign.
                char c1 = text[0];
                if ( !char.IsDigit(c1) && c1 != '-' && c1 != '+' )
                {
                    result.Status = ParseStatus.Invalid;
                    result.Reason = "the first character, " + StringLib.CharacterDecription(c1) +
                        ", is unexpected: please put only numeric digits";
                    return result;
                }
                // Rebuilds the number from right to left in sb, keeping digits, the one point and
                // a leading minus. Commas are dropped once checked, and a leading plus is dropped.
                // nAfterNearestDigit counts the integer-part digits already passed, so at each
                // comma it equals the number of digits between that comma and the point or the
                // end.
                int nAfterNearestDigit = 0;
                StringBuilder sb = new StringBuilder();
                for ( i = len2 - 1; i >= 0; i-- )
                {
                    char c = text[i];
                    if ( char.IsDigit(c) )
                    {
                        sb.Insert(0, c);
                        if ( !bHasDecimalPoint || i < np )
                        {
                            nAfterNearestDigit++;
                        }
                    }
                    else if ( c == ',' )
                    {
                        // A comma to the right of the point gets Status Ambiquous rather than
                        // Invalid, which lets callers tell this case apart from an outright error.
                        if ( bHasDecimalPoint && i > np )
                        {
                            result.Status = ParseStatus.Ambiquous;
                            result.Reason = "it has a comma after the decimal-point, which makes it possibly ambiquous";
                            return result;
                        }
                        else
                        {
                            // Worked example: in "1,234,567" the comma at index 5 sees 3 digits
                            // and the one at index 1 sees 6; both are multiples of three, so the
                            // rebuilt text is "1234567". In "12,34" the comma sees 2 digits, so
                            // the text is Invalid.
                            if ( nAfterNearestDigit % 3 != 0 )
                            {
                                result.Status = ParseStatus.Invalid;
                                result.Reason = "a comma is in an unexpected position. For this language (English) you use commas to separate groups of three digits. For example: \"1,234,567\".";
                                return result;
                            }
                        }
                    }
                    else if ( c == '.' )
                    {
                        // np is the first point, so a point found at any other index must be a
                        // second one.
                        if ( i != np )
                        {
                            result.Status = ParseStatus.Invalid;
                            result.Reason = "it has more than one decimal-point";
                            return result;
                        }
                        sb.Insert(0, c);
                    }
                    else if ( c == '-' )
                    {
                        // A minus is allowed only at index 0 and is kept in sb, so decimal.Parse
                        // sees the sign.
                        if ( i > 0 )
                        {
                            result.Status = ParseStatus.Invalid;
                            result.Reason = "to express a negative value, the hyphen can only be the first character";
                            return result;
                        }
                        sb.Insert(0, c);
                    }
                    else if ( c == '+' )
                    {
                        // A plus is allowed only at index 0 and is never copied into sb, since an
                        // unsigned value is already positive.
                        if ( i > 0 )
                        {
                            result.Status = ParseStatus.Invalid;
                            result.Reason = "if you want to include the plus-sign, it should be the first character";
                            return result;
                        }
                    }
                    else
                    {
                        result.Status = ParseStatus.Invalid;
                        result.Reason = "the " + StringLib.ToOrdinal(i + 1) + " character, " +
                            StringLib.CharacterDecription(c) + ", is unexpected: please put only numeric digits";
                        return result;
                    }
                }
                text = sb.ToString();
                // The cleaned string is limited to 39 characters. Anything longer is marked
                // IsTooHigh without being parsed; shorter strings beyond the decimal range still
                // fail in decimal.Parse and are caught below.
                if ( text.Length > 39 )
                {
                    result.Reason = "it is too long a value";
                    result.Status = ParseStatus.Invalid;
                    result.IsTooHigh = true;
                    return result;
                }
                try
                {
                    // Same value, sign and whole-number handling as the earlier decimal parse.
                    // Here the whole-number failure does not return early but falls through to the
                    // single return at the end.
                    decimal v = decimal.Parse(text,
                        System.Globalization.NumberStyles.Any);
                    result.NullableDecimalValue = v;
                    result.Status = ParseStatus.Ok;
                    if ( v < 0 )
                    {
                        result.IsNegative = true;
                    }
                    if ( decimal.Remainder(v, 1) != 0 )
                    {
                        result.HasFractionalPart = true;
                        if ( bWholeNumberOnly )
                        {
                            result.Status = ParseStatus.Invalid;
                            result.Reason = "Only whole integer values permited";
                        }
                    }
                }
                catch ( Exception x )
                {
                    // Status was preset to Ok but this
                    // overrides that if we encounter an exception
                    // in trying to parse the Decimal-value, i.e.
                    // Decimal.Parse will raise an Exception if
                    // the value is out of that data-type's range:
                    result.Status = ParseStatus.Invalid;
                    StringBuilder sbm = new StringBuilder();
                    sbm.Append("an ");
                    sbm.Append("Exception");
                    sbm.Append(" was raised trying to interpret what you entered as a number (\"");
                    sbm.Append(text);
                    sbm.Append("\"): ");
                    sbm.Append(x.Message);
                    result.Reason = sbm.ToString();
                }
            }
            return result;
        }
        /// <summary>
        /// Null or whitespace gives Empty. Fixed words are then compared without regard to case,
        /// and hexadecimal text is accepted only when it converts to 0 or 1. Anything else is
        /// Invalid. "0" and "1" match the word lists first, so they never reach the hex path.
        /// </summary>
        public static ResultOfParseForBoolean ParseForBoolean(string text)
        {
            ResultOfParseForBoolean result = new ResultOfParseForBoolean();
            try
            {
                if ( string.IsNullOrWhiteSpace(text) )
                {
                    result.Status = ParseStatus.Empty;
                    result.NullableBooleanValue = null;
                    result.Reason = _expressionOfEmptyValue;
                }
                else
                {
                    string t = text.Trim().ToLower();
                    if ( t == "0" || t == "no" || t == "false" || t == "off" || t == "zero" )
                    {
                        result.BooleanValue = false;
                        result.Status = ParseStatus.Ok;
                    }
                    else if ( t == "1" || t == "yes" || t == "true" || t == "on" || t == "one" )
                    {
                        result.BooleanValue = true;
                        result.Status = ParseStatus.Ok;
                    }
                    else if ( StringLib.IsExpressedInHexadecimal(t) )
                    {
                        var numericResult = ParseForHexadecimalValue(t);
                        if ( numericResult.IsOk )
                        {
                            if ( numericResult.IntegerValue == 0 )
                            {
                                result.BooleanValue = false;
                                result.Status = ParseStatus.Ok;
                            }
                            else if ( numericResult.IntegerValue == 1 )
                            {
                                result.BooleanValue = true;
                                result.Status = ParseStatus.Ok;
                            }
                            else
                            {
                                result.Reason = "this value needs to be 0 or 1";
                                result.NullableBooleanValue = null;
                                result.Status = ParseStatus.Invalid;
                            }
                        }
                        else
                        {
                            result.Reason = _expressionOfReqForBoolean;
                            result.NullableBooleanValue = null;
                            result.Status = ParseStatus.Invalid;
                        }
                    }
                    else
                    {
                        result.Reason = _expressionOfReqForBoolean;
                        result.NullableBooleanValue = null;
                        result.Status = ParseStatus.Invalid;
                    }
                }
            }
            catch ( Exception x )
            {
                if ( result == null ) result = new ResultOfParseForBoolean();
                result.Status = ParseStatus.Invalid;
                StringBuilder sb = new StringBuilder();
                sb.Append("Exception in ParseLib.ParseForBoolean(\"");
                sb.Append(text);
                sb.Append("\"): ");
                sb.Append(x.Message);
                result.Reason = sb.ToString();
            }
            return result;
        }
        /// <summary>
        /// Removes one leading minus and at most one currency marker, restores the sign, then
        /// parses with ParseForDecimal allowing negatives. CurrencyString is "USD" when a marker
        /// was found and an empty string otherwise.
        /// </summary>
        public static ResultOfParseForMoney ParseForMoney(string sText)
        {
            string sCurrencyString = "";
            if ( string.IsNullOrWhiteSpace(sText) )
            {
                return new ResultOfParseForMoney()
                {
                    Status = ParseStatus.Empty
                };
            }
            string text = sText.Trim();
            bool bNegative = false;
            // Allow a leading negative-sign:
            if ( text.Length > 1 && text[0] == '-' )
            {
                bNegative = true;
                text = text.Substring(1);
            }
            // If it is just a dollar-sign by itself, then next
            // step, ParseForNumber, will fail as if Empty.
            // To be reasonable, we treat that as an empty
            // dollar-amount:
            if ( text.Length == 1 && text.Equals("$") )
            {
                return new ResultOfParseForMoney()
                {
                    Status = ParseStatus.Empty,
                    CurrencyString = "USD"
                };
            }
            // Only the first matching marker in this order is removed: "$" or "USD" at the start,
            // then "$", "USD", "dollar" or "dollars" at the end. Only "dollar" ignores case. A
            // space left behind, as in "5 " from "5 dollars", is removed later by the trim inside
            // ParseForNumericValue.
            if ( text[0] == '$' )
            {
                sCurrencyString = "USD";
                text = text.Substring(1);
            }
            else if ( text.StartsWith("USD") )
            {
                sCurrencyString = "USD";
                text = text.Substring(3);
            }
            else if ( text.EndsWith("$") )
            {
                sCurrencyString = "USD";
                text = text.Substring(0, text.Length - 1);
            }
            else if ( text.EndsWith("USD") )
            {
                sCurrencyString = "USD";
                text = text.Substring(0, text.Length - 3);
            }
            else if ( text.EndsWith("dollar", StringComparison.CurrentCultureIgnoreCase) )
            {
                sCurrencyString = "USD";
                text = text.Substring(0, text.Length - 6);
            }
            else if ( text.EndsWith("dollars") )
            {
                sCurrencyString = "USD";
                text = text.Substring(0, text.Length - 7);
            }
            if ( bNegative )
            {
                text = '-' + text;
            }
            // The numeric outcome comes back as a ResultOfParseForNumber, so its fields are copied
            // one by one into the money result.
            ResultOfParseForNumber result =
                ParseForDecimal(text, bAllowNegative: true);
            ResultOfParseForMoney resultMoney =
                new ResultOfParseForMoney()
                {
                    Status = result.Status,
                    NullableDecimalValue = result.NullableDecimalValue,
                    IsNegative = result.IsNegative,
                    HasFractionalPart = result.HasFractionalPart,
                    IsOrdinal = result.IsOrdinal,
                    Reason = result.Reason,
                    IsTooHigh = result.IsTooHigh,
                    UpperLimit = result.UpperLimit
                };
            // IsNegative is forced on whenever a leading minus was removed, even for "-$0", whose
            // parsed value is not below zero.
            if ( bNegative )
            {
                resultMoney.IsNegative = true;
            }
            resultMoney.CurrencyString = sCurrencyString;
            return resultMoney;
        }
        /// <summary>
        /// This method parses a string for use as
        /// a value that could either be a valid
        /// complete filesystem pathway (and, in fact
        /// an existing folder), or else something that
        /// is close enough to be usable.
        /// </summary>
        /// <param name="sUserInput">input provided by
        /// a user or read from a file or otherwised,
        /// and to be tested for being valid.
        /// </param>
        /// <returns>a ResultOfParseForFolder
        /// object containing all the details
        /// regarding the parse as well as a validity
        /// flag and some related flags for fine-
        /// tuning a decision</returns>
        public static ResultOfParseForFolder ParseForFolder(string sUserInput)
        {
            // Method body: the checks run from the cheapest to the most involved. Bare drive
            // letters are checked first, then a drive prefix on a longer path, then whether the
            // folder exists, and finally path-shaped patterns that decide the Reason.
            ResultOfParseForFolder result =
                new ResultOfParseForFolder();
            // Null throws instead of giving a result. Whitespace-only input gives Empty with
            // IsDiskDefault set.
            if ( sUserInput == null )
            {
                throw new ArgumentNullException(
                    "The input to ParseForFolder must not be null.");
            }
            if ( string.IsNullOrWhiteSpace(sUserInput) )
            {
                result.Status = ParseStatus.Empty;
                result.IsDiskDefault = true;
                result.Reason = _expressionOfEmptyValue;
            }
            else
            {
                string text = sUserInput.Trim();
                // "d", "D:" and "D:\" are all normalized to Folder "D:\" with an uppercase letter.
                // The outcome depends only on whether that drive is listed by DriveInfo.GetDrives;
                // Directory.Exists is not called.
                if ( text.Length == 1 && StringLib.IsEnglishAlphabetLetter(text[0]) ||
                    ( text.Length == 2 && StringLib.IsEnglishAlphabetLetter(text[0]) && text[1] == ':' ) ||
                    ( text.Length == 3 && StringLib.IsEnglishAlphabetLetter(text[0]) && text[1] == ':' && text[2] == '\\' ) )
                {
                    result.IsDiskDefault = false;
                    result.DriveLetter = text[0].ToString().ToUpper();
                    result.Folder = result.DriveLetter + ":\\";
                    result.IsFormatValid = true;
                    if ( IsDriveLetterValid(text[0]) )
                    {
                        result.Status = ParseStatus.Ok;
                        result.Exists = true;
                        result.IsDiskValid = true;
                    }
                    else
                    {
                        result.Status = ParseStatus.Invalid;
                        result.Exists = false;
                        result.IsDiskValid = false;
                        result.Reason = _expressionOfInvalidDrive;
                    }
                    return result;
                }
                // For a longer path that starts with a letter, colon and backslash, the drive is
                // checked first, so a missing drive returns at once with the drive Reason. When
                // the drive is present, Folder holds only the root unless a later branch replaces
                // it.
                if ( text.Length > 3 && StringLib.IsEnglishAlphabetLetter(text[0]) && text[1] == ':' && text[2] == '\\' )
                {
                    result.IsDiskDefault = false;
                    result.DriveLetter = text[0].ToString().ToUpper();
                    result.Folder = result.DriveLetter + ":\\";
                    if ( IsDriveLetterValid(text[0]) )
                    {
                        result.IsDiskValid = true;
                    }
                    else
                    {
                        result.Status = ParseStatus.Invalid;
                        result.Exists = false;
                        result.IsDiskValid = false;
                        result.Reason = _expressionOfInvalidDrive;
                        return result;
                    }
                }
                // An existing directory gives Ok. A relative path is resolved against the
                // process's current directory, and Folder keeps the trimmed text as typed, not a
                // full path.
                if ( Directory.Exists(text) )
                {
                    result.Folder = text;
                    result.Exists = true;
                    result.IsDiskValid = true;
                    result.IsFormatValid = true;
                    result.Status = ParseStatus.Ok;
                }
                else
                {
                    // Matches a drive letter, colon and slash or backslash, then segments of
                    // letters, digits and underscores, optionally ending in a name with a dot and
                    // an extension of up to three characters. "D:\work\data" matches; "D:\my docs"
                    // does not because of the space.
                    Regex regex1 = new Regex(
                        @"^[a-zA-Z]:[\\/]([_a-zA-Z0-9]+[\\/]?)*([_a-zA-Z0-9]+\.[_a-zA-Z0-9]{0,3})?$",
                        RegexOptions.CultureInvariant);
                    Match match = regex1.Match(text);
                    if ( match.Success )
                    {
                        result.IsFormatValid = true;
                        result.Folder = text;
                        // The drive letter is taken again from the text because this branch also
                        // accepts forward-slash paths such as "D:/x", which the backslash-only
                        // drive check above skipped.
                        regex1 = new Regex("^[a-zA-Z]");
                        match = regex1.Match(text);
                        if ( match.Success )
                        {
                            string sDrive = match.Value;
                            if ( IsDriveLetterValid(sDrive[0]) )
                            {
                                result.IsDiskValid = true;
                                result.Reason = "That folder does not exist.";
                            }
                            else
                            {
                                result.IsDiskValid = false;
                                result.Reason = "That disk drive is not present at this moment.";
                            }
                        }
                    }
                    else
                    {
                        // Anchored only at the end, so any text ending in a separator followed by
                        // word-character segments matches, for example "..\data" or a drive path
                        // whose earlier segments contain spaces. DirectoryInfo then resolves the
                        // text against the current directory.
                        regex1 = new Regex(
                            @"[\\/]([_a-zA-Z0-9]+[\\/]?)*([_a-zA-Z0-9]+\.[_a-zA-Z0-9]{0,3})?$",
                            RegexOptions.CultureInvariant);
                        match = regex1.Match(text);
                        if ( match.Success )
                        {
                            bool bFound = false;
                            DirectoryInfo dir = new DirectoryInfo(text);
                            DirectoryInfo dirParent = dir.Parent;
                            DirectoryInfo dirRoot = dir.Root;
                            // A parent whose name equals the root's name is not mentioned. Only a
                            // deeper parent that exists is named, using its full path in Reason.
                            if ( dirParent != null && dirParent.Name != dirRoot.Name && dirParent.Exists )
                            {
                                result.Reason = "That folder does not exist on the current drive, but " + dirParent.FullName + " does.";
                                bFound = true;
                            }
                            result.IsDiskDefault = true;
                            result.IsDiskValid = true;
                            result.IsFormatValid = true;
                            result.Exists = false;
                            if ( !bFound )
                            {
                                result.Reason = "That folder does not exist on the current drive.";
                            }
                        }
                        else
                        {
                            // For text neither pattern accepts, the Reason is chosen in priority
                            // order: a trailing period, then the first character
                            // IsPathnameCharacterValid rejects (as a one-based ordinal), then a
                            // general format message.
                            result.IsFormatValid = false;
                            if ( text.EndsWith(".") )
                            {
                                result.Reason = "a filesystem pathname cannot end with a period";
                            }
                            else
                            {
                                bool bReasonFound = false;
                                for ( int n = 0; n < text.Length; n++ )
                                {
                                    char nextChar = text[n];
                                    if ( !StringLib.IsPathnameCharacterValid(nextChar) )
                                    {
                                        bReasonFound = true;
                                        result.Reason = "the " + StringLib.ToOrdinal(n + 1) +
                                            " character, \"" +
                                            StringLib.CharacterDecription(nextChar) +
                                            "\", cannot be used within a Windows pathname";
                                        break;
                                    }
                                }
                                if ( !bReasonFound )
                                {
                                    result.Reason = "that is an invalid format for a folder";
                                }
                            }
                        }
                    }
                    // Every branch for a folder that does not exist ends with Exists false and
                    // Status Invalid, even when the format and disk are valid. Callers tell these
                    // cases apart through IsFormatValid, IsDiskValid and IsDiskDefault.
                    result.Exists = false;
                    result.Status = ParseStatus.Invalid;
                }
            }
            return result;
        }
        /// <summary>
        /// The text is lowercased, the first matching unit sets the unit name and the factor that
        /// converts it to meters, and the number is parsed by ParseForDecimal. Text with no
        /// recognized unit leaves Units null and the factor zero, so ValueInMeters is never set.
        /// </summary>
        public static ResultOfParseForLinearMeasure ParseForLinearMeasure(string sText, bool bAllowNegative, bool bAllowZero)
        {
            ResultOfParseForLinearMeasure result = new ResultOfParseForLinearMeasure();
            if ( string.IsNullOrEmpty(sText) )
            {
                result.Status = ParseStatus.Empty;
                return result;
            }
            string text = sText.Trim().ToLower();
            string xt = text;
            string sUnits = null;
            decimal conversionFactor = 0m;
            //
            // The following map unsigned numeric input to a float
            // that represents that number of meters -
            // Set conversionFactor to: multiply input value by to get
            // result in meters, which is the key as well as the type
            // of our outcome, the value we calculate and return to our
            // caller - Hold on! How is this relevant to a 'text'-based
            // parse? Because input might be whatever plus some units,
            // and we want to achieve a value in meters even if the
            // input is specified in feet, like: "10.5ft":
            //
            if ( StringLib.TestIfContainsAndRemove(text, "meter", "m", out xt) )
            {
                sUnits = "meter";
                conversionFactor = 1m; // m to m
            }
            else if ( StringLib.TestIfContainsAndRemove(text, "inch", "inches", "in", out xt) )
            {
                sUnits = "inch";
                conversionFactor = 0.0254m; // in to m
            }
            else if ( StringLib.ContainsRoot(text, "foot") || StringLib.ContainsRoot(text, "feet") ||
                StringLib.ContainsRoot(text, "ft") || text.Contains("'") )
            {
                sUnits = "foot";
                conversionFactor = 0.3048m; // ft to m
            }
            else if ( StringLib.ContainsRoot(text, "yard") || StringLib.ContainsRoot(text, "yd") )
            {
                sUnits = "yard";
                conversionFactor = 0.9144m; // yd to m
            }
            else if ( StringLib.ContainsRoot(text, "mile") || StringLib.ContainsRoot(text, "mi") )
            {
                sUnits = "mile";
                conversionFactor = 1609.344m; // mi to m
            }
            else if ( StringLib.ContainsRoot(text, @"milimeter") ||
                StringLib.ContainsRoot(text, @"millimeter") || StringLib.ContainsRoot(text, @"mm") )
            {
                sUnits = "millimeter";
                conversionFactor = 0.001m; // mm to m
            }
            else if ( StringLib.ContainsRoot(text, @"centimeter") || StringLib.ContainsRoot(text, @"cm") )
            {
                sUnits = "centimeter";
                conversionFactor = 0.01m;
            }
            else if ( StringLib.ContainsRoot(text, @"decimeter") || StringLib.ContainsRoot(text, @"dm") )
            {
                sUnits = "decimeter";
                conversionFactor = 0.1m;
            }
            else if ( StringLib.ContainsRoot(text, @"kilometer") ||
                StringLib.ContainsRoot(text, @"killometer") || StringLib.ContainsRoot(text, @"km") )
            {
                sUnits = "kilometer";
                conversionFactor = 1000m;
            }
            else if ( StringLib.ContainsRoot(text, @"fathom") )
            {
                sUnits = "fathom";
                conversionFactor = 1.8288m;
            }
            // other:
            else if ( StringLib.ContainsRoot(text, @"micrometer") || StringLib.ContainsRoot(text, @"um") )
            {
                sUnits = "micrometer";
                conversionFactor = 0.000001m;
            }
            else if ( StringLib.ContainsRoot(text, @"nanometer") || StringLib.ContainsRoot(text, @"nm") )
            {
                sUnits = "nanometer";
                conversionFactor = 0.000000001m;
            }
            else if ( StringLib.ContainsRoot(text, @"angstrom") )
            {
                sUnits = "angstrom";
                conversionFactor = 0.0000000001m;
            }
            else
            {
                // With no unit found, the whole lowercased text is handed to the number parser.
                xt = text; // unmodified text
            }
            ResultOfParseForNumber number = ParseForDecimal(xt, bAllowNegative);
            result = new ResultOfParseForLinearMeasure() { Status = number.Status, Reason = number.Reason,
                NullableDecimalValue = number.NullableDecimalValue, IsNegative = number.IsNegative,
                HasFractionalPart = number.HasFractionalPart, IsOrdinal = number.IsOrdinal, IsTooHigh = number.IsTooHigh };
            result.Units = sUnits;
            // ValueInMeters is computed in decimal and then cast to double. For example, a parsed
            // 10.5 with the foot factor 0.3048 gives 3.2004 meters. It is skipped when the parse
            // was bad or no unit was found.
            if ( !result.IsBad && conversionFactor != 0m )
            {
                result.ValueInMeters = (double)(result.DecimalValue * conversionFactor);
            }
            return result;
        }
        /// <summary>
        /// Uses the full overload with bAllowZero set to true.
        /// </summary>
        public static ResultOfParseForLinearMeasure ParseForLinearMeasure(string sText, bool bAllowNegative)
        {
            return ParseForLinearMeasure(sText, bAllowNegative, bAllowZero: true);
        }
        /// <summary>
        /// Uses the full overload with negatives rejected and bAllowZero set to true.
        /// </summary>
        public static ResultOfParseForLinearMeasure ParseForLinearMeasure(string sText)
        {
            return ParseForLinearMeasure(sText, bAllowNegative: false, bAllowZero:true);
        }
        public static ResultOfParseForEmailAddress ParseForEmailAddress(string sAddress)
        {
            // Null or empty gives Empty with a prompt as Reason. Other text is trimmed and tested
            // against one anchored pattern; a failed match gets the most specific Reason the
            // checks below can find.
            ResultOfParseForEmailAddress result = new ResultOfParseForEmailAddress();
            if ( string.IsNullOrEmpty(sAddress) )
            {
                result.Status = ParseStatus.Empty;
                result.Reason = "You did not enter a value for the email address.";
                return result;
            }
            string text = sAddress.Trim();
            // Local part of letters, digits, underscore, hyphen and dot, then "@", then either a
            // bracketed form starting with three dotted groups of one to three digits, or one or
            // more dot-terminated labels. It ends with two to four letters or one to three digits
            // and an optional closing bracket. A five-letter final label fails to match.
            string patternEmail = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            Regex regex = new Regex(patternEmail);
            if ( regex.IsMatch(text) )
            {
                result.Status = ParseStatus.Ok;
            }
            else
            {
                result.Status = ParseStatus.Invalid;
                // The missing "@" is checked before the missing period, so text lacking both
                // reports only the "@". Text containing both but failing the pattern gets the
                // general message.
                if ( text.IndexOf('@') == -1 )
                {
                    result.Reason = "It should contain one at sign (\"@\")";
                }
                else if ( text.IndexOf('.') == -1 )
                {
                    result.Reason = "It should contain one period";
                }
                else
                {
                    result.Reason = "It is in an invalid format";
                }
            }
            return result;
        }
        /// <summary>
        /// TextBox form: records the control and, on failure, focuses it and selects its text.
        /// </summary>
        public static ResultOfParseForEmailAddress ParseForEmailAddress(TextBox textBox)
        {
            ResultOfParseForEmailAddress result =
                ParseForEmailAddress(textBox.Text);
            result.ControlItCameFrom = textBox;
            if ( !result.IsOk )
            {
                textBox.Focus();
                textBox.SelectAll();
            }
            return result;
        }
        /// <summary>
        /// Accepts "H:MM" or "HH:MM" with an optional AM or PM after zero, one or two spaces, or a
        /// bare hour in digits. The date part comes from DateTime.Now, not RightNow, and seconds
        /// are always zero. inputText must not be null because Trim is called on it.
        /// </summary>
        public static ResultOfParseForTime ParseForTime(string inputText)
        {
            ResultOfParseForTime result =
                new ResultOfParseForTime();
            string t = inputText.Trim();
            if ( string.IsNullOrEmpty(t) )
            {
                result.Status = ParseStatus.Empty;
            }
            else if ( t.Contains(@":") )
            {
                string x = t.ToUpper();
                int len = x.Length;
                // Single-digit-hour form: a digit, a colon and two digits. Uppercasing lets
                // "7:05pm" and "7:05 PM" be read the same way. Trailing text that is not a
                // recognized AM or PM falls through to the Invalid result after both shapes.
                if ( len >= 4 &&
                    Char.IsDigit(x[0]) && x[1] == ':' && Char.IsDigit(x[2]) && Char.IsDigit(x[3]) )
                {
                    string sHour = x.Substring(0, 1);
                    int nHour = int.Parse(sHour);
                    if ( nHour > 24 )
                    {
                        result.Status = ParseStatus.Invalid;
                        result.Reason = "The value " + t + " is not a recognized time value. An hour value should be 0 to 23.";
                        return result;
                    }
                    // Minutes are always the two characters after the colon, limited to 00 through
                    // 59.
                    string sMinute = x.Substring(2, 2);
                    int nMinute = int.Parse(sMinute);
                    if ( nMinute > 59 )
                    {
                        result.Status = ParseStatus.Invalid;
                        result.Reason = "The value " + t + " is not a recognized time value. A minute value should be 00 to 59.";
                        return result;
                    }
                    // Exactly four characters, as in "7:05", are read as 24-hour time with no
                    // suffix.
                    if ( len > 4 )
                    {
                        if ( len == 6 && x[4] == 'A' && x[5] == 'M' ||
                            len == 7 && x[4] == ' ' && x[5] == 'A' && x[6] == 'M' ||
                            len == 8 && x[4] == ' ' && x[5] == ' ' && x[6] == 'A' && x[7] == 'M' )
                        {
                            if ( nHour > 12 )
                            {
                                result.Status = ParseStatus.Invalid;
                                result.Reason = "The value " + t + " is not a recognized time value. The AM suffix indicates a 12-hour format thus the hour value should be 0 to 12.";
                                return result;
                            }
                            DateTime dtNow = DateTime.Now;
                            result.ValueAsDateTime = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day,
                                nHour, nMinute, 0); // zero second
                            result.Status = ParseStatus.Ok;
                            return result;
                        }
                        else if ( len == 6 && x[4] == 'P' && x[5] == 'M' ||
                            len == 7 && x[4] == ' ' && x[5] == 'P' && x[6] == 'M' ||
                            len == 8 && x[4] == ' ' && x[5] == ' ' && x[6] == 'P' && x[7] == 'M' )
                        {
                            if ( nHour > 12 )
                            {
                                result.Status = ParseStatus.Invalid;
                                result.Reason = "The value " + t + " is not a recognized time value. The PM suffix indicates a 12-hour format thus the hour value should be 0 to 12.";
                                return result;
                            }
                            // PM adds 12 to the hour: "1:30 PM" becomes 13:30 and "0:15PM" becomes
                            // 12:15.
                            nHour += 12;
                            DateTime dtNow = DateTime.Now;
                            result.ValueAsDateTime = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day,
                                nHour, nMinute, 0); // zero second
                            result.Status = ParseStatus.Ok;
                            return result;
                        }
                    }
                    else
                    {
                        DateTime dtNow = DateTime.Now;
                        result.ValueAsDateTime = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day,
                            nHour, nMinute, 0); // zero second
                        result.Status = ParseStatus.Ok;
                        return result;
                    }
                }
                else if ( len >= 5 &&
                    Char.IsDigit(x[0]) && Char.IsDigit(x[1]) && x[2] == ':' && Char.IsDigit(x[3]) && Char.IsDigit(x[4]) )
                {
                    // Two-digit-hour form "HH:MM", with the hour limited to 00 through 23 before
                    // any suffix is checked.
                    string sHour = x.Substring(0, 2);
                    int nHour = int.Parse(sHour);
                    if ( nHour > 23 )
                    {
                        result.Status = ParseStatus.Invalid;
                        result.Reason = "The value " + t + " is not a recognized time value. An hour value should be 0 to 23.";
                        return result;
                    }
                    string sMinute = x.Substring(3, 2);
                    int nMinute = int.Parse(sMinute);
                    if ( nMinute > 59 )
                    {
                        result.Status = ParseStatus.Invalid;
                        result.Reason = "The value " + t + " is not a recognized time value. A minute value should be 00 to 59.";
                        return result;
                    }
                    if ( len > 5 )
                    {
                        if ( len == 7 && x[5] == 'A' && x[6] == 'M' ||
                            len == 8 && x[5] == ' ' && x[6] == 'A' && x[7] == 'M' ||
                            len == 9 && x[5] == ' ' && x[6] == ' ' && x[7] == 'A' && x[8] == 'M' )
                        {
                            if ( nHour > 12 )
                            {
                                result.Status = ParseStatus.Invalid;
                                result.Reason = "The value " + t + " is not a recognized time value. The AM suffix indicates a 12-hour format thus the hour value should be 0 to 12.";
                                return result;
                            }
                            // With AM, hour % 12 maps 12 to midnight: "12:30 AM" becomes 00:30,
                            // while "09:30 AM" stays at 9.
                            DateTime dtNow = DateTime.Now;
                            result.ValueAsDateTime = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day,
                                nHour % 12, nMinute, 0); // zero second
                            result.Status = ParseStatus.Ok;
                            return result;
                        }
                        else if ( len == 7 && x[5] == 'P' && x[6] == 'M' ||
                            len == 8 && x[5] == ' ' && x[6] == 'P' && x[7] == 'M' ||
                            len == 9 && x[5] == ' ' && x[6] == ' ' && x[7] == 'P' && x[8] == 'M' )
                        {
                            if ( nHour > 12 )
                            {
                                result.Status = ParseStatus.Invalid;
                                result.Reason = "The value " + t + " is not a recognized time value. The PM suffix indicates a 12-hour format thus the hour value should be 0 to 12.";
                                return result;
                            }
                            // With PM, hour % 12 + 12 keeps noon at 12: "12:15 PM" becomes 12:15
                            // and "01:15 PM" becomes 13:15.
                            DateTime dtNow = DateTime.Now;
                            result.ValueAsDateTime = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day,
                                nHour % 12 + 12, nMinute, 0); // zero second
                            result.Status = ParseStatus.Ok;
                            return result;
                        }
                    }
                    else
                    {
                        DateTime dtNow = DateTime.Now;
                        result.ValueAsDateTime = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day,
                            nHour, nMinute, 0); // zero second
                        result.Status = ParseStatus.Ok;
                        return result;
                    }
                }
                // Reached when a colon is present but neither shape fits, or the suffix is not
                // recognized, for example "7:5", "07:30 XM" or "07:30:15".
                result.Status = ParseStatus.Invalid;
                result.Reason = t + " is not a recognized time value.";
            }
            else if ( StringLib.IsAllDigits(t) )
            {
                int nHour;
                if ( int.TryParse(t, out nHour) )
                {
                    if ( nHour > 23 )
                    {
                        result.Status = ParseStatus.Invalid;
                        result.Reason = "The number " + t + " is an ambiquous time value.";
                    }
                    else
                    {
                        DateTime dtNow = DateTime.Now;
                        result.ValueAsDateTime = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, nHour, 0, 0);
                        result.Status = ParseStatus.Ok;
                    }
                }
                else
                {
                    result.Status = ParseStatus.Invalid;
                    result.Reason = t + " is not a recognized time value.";
                }
            }
            else
            {
                result.Status = ParseStatus.Invalid;
                result.Reason = t + " is not a recognized time value.";
            }
            return result;
        }
        /// <summary>
        /// DateTime.TryParse with the current culture is tried first. Failing that, a day-of-week
        /// first word is resolved to that day's next date after RightNow; anything else stays
        /// Invalid with no Reason. sWhen must not be null, because Split is called on it.
        /// </summary>
        public static ResultOfParseForDate ParseForDate(string sWhen)
        {
            ResultOfParseForDate result = new ResultOfParseForDate();
            DateTime dt;
            if ( DateTime.TryParse(sWhen, out dt) )
            {
                result.Status = ParseStatus.Ok;
                result.NullableDateValue = dt;
            }
            else
            {
                string[] splits = sWhen.Split();
                string sFirstWord = "";
                int dayPosition = 0;
                DayOfWeek dowThen;
                bool bFirstWordIsDoW = false;
                if ( splits.Length > 0 )
                {
                    sFirstWord = splits[0];
                    bFirstWordIsDoW = StringLib.IsADayOfTheWeek(sFirstWord, out dowThen);
                    // Gives a one-based weekday position: Sunday, which DayOfWeek numbers 0,
                    // becomes 1, and Saturday becomes 7. Zero means no weekday was named.
                    if ( bFirstWordIsDoW ) dayPosition = (int)dowThen + 1;
                }
                result.Status = ParseStatus.Invalid;
                if ( bFirstWordIsDoW )
                {
                    // Reads RightNow, so a value assigned to it fixes what "today" is here. The
                    // result keeps today's time of day, since AddDays does not change it.
                    DateTime dtToday = RightNow;
                    DayOfWeek todayDayOfTheWeek = dtToday.DayOfWeek;
                    const string sIncomplete =
                        @"You specified only a day-of-the-week, which happens to be today but could be next week? Please be more definite.";
                    // Each case moves to the next occurrence after today: a later weekday adds the
                    // difference in positions, an earlier one wraps into next week. For example,
                    // on a Tuesday (position 3), "Monday" (2) adds 2 + 4 = 6 days and "Friday" (6)
                    // adds 6 - 3 = 3. When the named day is today, Monday through Wednesday return
                    // Ambiquous with IsIncomplete. The other days break out and keep the Invalid
                    // status set above.
                    switch ( todayDayOfTheWeek )
                    {
                        case DayOfWeek.Sunday:
                            if ( dayPosition > 1 )
                            {
                                result.NullableDateValue = dtToday.AddDays(dayPosition - 1);
                                result.Status = ParseStatus.Ok;
                                return result;
                            }
                            break;
                        case DayOfWeek.Monday:
                            if ( dayPosition > 2 )
                            {
                                result.NullableDateValue = dtToday.AddDays(dayPosition - 2);
                                result.Status = ParseStatus.Ok;
                            }
                            else if ( dayPosition == 1 )
                            {
                                result.NullableDateValue = dtToday.AddDays(dayPosition + 5);
                                result.Status = ParseStatus.Ok;
                            }
                            else
                            {
                                result.Status = ParseStatus.Ambiquous;
                                result.IsIncomplete = true;
                                result.Reason = sIncomplete;
                            }
                            return result;
                        case DayOfWeek.Tuesday:
                            if ( dayPosition > 3 )
                            {
                                result.NullableDateValue = dtToday.AddDays(dayPosition - 3);
                                result.Status = ParseStatus.Ok;
                            }
                            else if ( dayPosition < 3 )
                            {
                                result.NullableDateValue = dtToday.AddDays(dayPosition + 4);
                                result.Status = ParseStatus.Ok;
                            }
                            else
                            {
                                result.Status = ParseStatus.Ambiquous;
                                result.IsIncomplete = true;
                                result.Reason = sIncomplete;
                            }
                            return result;
                        case DayOfWeek.Wednesday:
                            if ( dayPosition > 4 )
                            {
                                result.NullableDateValue = dtToday.AddDays(dayPosition - 4);
                                result.Status = ParseStatus.Ok;

                            }
                            else if ( dayPosition < 4 )
                            {
                                result.NullableDateValue = dtToday.AddDays(dayPosition + 3);
                                result.Status = ParseStatus.Ok;
                            }
                            else
                            {
                                result.Status = ParseStatus.Ambiquous;
                                result.IsIncomplete = true;
                                result.Reason = sIncomplete;
                            }
                            return result;
                        case DayOfWeek.Thursday:
                            if ( dayPosition > 5 )
                            {
                                result.NullableDateValue = dtToday.AddDays(dayPosition - 5);
                                result.Status = ParseStatus.Ok;
                                return result;
                            }
                            else if ( dayPosition < 5 )
                            {
                                result.NullableDateValue = dtToday.AddDays(dayPosition + 2);
                                result.Status = ParseStatus.Ok;
                                return result;
                            }
                            break;
                        case DayOfWeek.Friday:
                            if ( dayPosition > 6 )
                            {
                                result.NullableDateValue = dtToday.AddDays(dayPosition - 6);
                                result.Status = ParseStatus.Ok;
                                return result;
                            }
                            else if ( dayPosition < 6 )
                            {
                                result.NullableDateValue = dtToday.AddDays(dayPosition + 1);
                                result.Status = ParseStatus.Ok;
                                return result;
                            }
                            break;
                        case DayOfWeek.Saturday:
                            if ( dayPosition < 7 )
                            {
                                result.NullableDateValue = dtToday.AddDays(dayPosition);
                                result.Status = ParseStatus.Ok;
                                return result;
                            }
                            break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Reads the year box, the month list and the day box, validates each, applies completeness
        /// rules, then builds the DateTime. Each problem sets a ProblemWith flag and focuses the
        /// control concerned. The month's SelectedValue must be a string of digits; int.Parse is
        /// outside any try, so other values throw. A month of 0 counts as not chosen.
        /// </summary>
        public static ResultOfParseForDate ParseForDate(
            TextBox txtYear, ComboBox ddlMonth, TextBox txtDay)
        {
            ResultOfParseForDate result = new ResultOfParseForDate();
            string sYear = txtYear.Text;
            int nYear = 0;
            string sDay = txtDay.Text;
            int nDay = 0;
            int nMonth = int.Parse((string)ddlMonth.SelectedValue);
            if ( !string.IsNullOrEmpty(sYear) )
            {
                // The year goes through ParseForInteger with negatives rejected. An empty box
                // leaves 0, and a typed "0" also ends up counting as missing.
                ResultOfParseForNumber resultYear = ParseForInteger(sYear, false);
                if ( resultYear.IsBad )
                {
                    result.Status = ParseStatus.Invalid;
                    result.Reason = "Regarding what you entered for the year: "+ resultYear.Reason;
                    result.ProblemWithYear = true;
                    txtYear.Focus();
                    return result;
                }
                nYear = resultYear.IntegerValue;
            }
            if ( !string.IsNullOrEmpty(sDay) )
            {
                ResultOfParseForNumber resultDay = ParseForInteger(sDay, false);
                if ( resultDay.IsBad )
                {
                    result.Status = ParseStatus.Invalid;
                    result.Reason = "Regarding what you entered for the day: "+ resultDay.Reason;
                    result.ProblemWithDay = true;
                    txtDay.Focus();
                    return result;
                }
                // The day limit is 31 unless both year and month are known, in which case
                // DaysInMonth applies; February of a leap year gives 29, so a day of 30 is
                // rejected. A day of 0 passes here and is later treated as missing.
                int nMaxDaysForMonth = 31;
                if ( nYear > 0 && nMonth > 0 )
                {
                    nMaxDaysForMonth = DateTime.DaysInMonth(nYear, nMonth);
                }
                if ( resultDay.IntegerValue > nMaxDaysForMonth )
                {
                    result.Status = ParseStatus.Invalid;
                    result.Reason = "Please limit the day-of-month value to " + nMaxDaysForMonth + " at most.";
                    result.ProblemWithDay = true;
                    txtDay.Focus();
                    return result;
                }
                nDay = resultDay.IntegerValue;
            }
            // All three parts missing is Empty rather than Invalid, so a blank date can be told
            // apart from a partly entered one.
            if ( nYear == 0 && nMonth == 0 && nDay == 0 )
            {
                result.Status = ParseStatus.Empty;
                result.IsIncomplete = true;
                return result;
            }
            // Exactly one part missing: the Reason asks for that part and focuses its control.
            if ( nYear == 0 && nMonth > 0 && nDay > 0 )
            {
                result.Status = ParseStatus.Invalid;
                result.Reason = "Please indicate the year.";
                result.ProblemWithYear = true;
                result.IsIncomplete = true;
                txtYear.Focus();
                return result;
            }
            else if ( nYear > 0 && nMonth == 0 && nDay > 0 )
            {
                result.Status = ParseStatus.Invalid;
                result.Reason = "Please indicate the month.";
                result.ProblemWithMonth = true;
                result.IsIncomplete = true;
                ddlMonth.Focus();
                return result;
            }
            else if ( nYear > 0 && nMonth > 0 && nDay == 0 )
            {
                result.Status = ParseStatus.Invalid;
                result.Reason = "Please indicate the day.";
                result.ProblemWithDay = true;
                result.IsIncomplete = true;
                txtDay.Focus();
                return result;
            }
            // Exactly two parts missing: a lone day asks for year and month, a lone month asks for
            // year and day, and a lone year asks for month and day.
            if ( nYear == 0 && nMonth == 0 )
            {
                result.Status = ParseStatus.Invalid;
                result.Reason = "There's no benefit to providing only PART of a date; please enter the year and month.";
                result.IsIncomplete = true;
                result.ProblemWithYear = true;
                result.ProblemWithMonth = true;
                txtYear.Focus();
                return result;
            }
            else if ( nYear == 0 && nDay == 0 )
            {
                result.Status = ParseStatus.Invalid;
                result.Reason = "There's no benefit to providing only PART of a date; please enter the year and day.";
                result.IsIncomplete = true;
                result.ProblemWithYear = true;
                result.ProblemWithDay = true;
                txtYear.Focus();
                return result;
            }
            else if ( nMonth == 0 && nDay == 0 )
            {
                result.Status = ParseStatus.Invalid;
                result.Reason = "There's no benefit to providing only PART of a date; please enter the month and day.";
                result.IsIncomplete = true;
                result.ProblemWithMonth = true;
                result.ProblemWithDay = true;
                ddlMonth.Focus();
                return result;
            }
            // The constructor can still throw, for example for a year beyond DateTime's range of
            // 9999 or a month value above 12 from the list. The message becomes the Reason.
            try
            {
                result.NullableDateValue = new DateTime(nYear, nMonth, nDay);
                result.Status = ParseStatus.Ok;
            }
            catch ( Exception x )
            {
                result.Status = ParseStatus.Invalid;
                result.Reason = x.Message;
            }
            return result;
        }
        /// <summary>
        /// Expects exactly two tokens, a number and a unit. The number goes through ParseForDecimal
        /// with negatives rejected, and the unit is compared with StringLib.Matches. The value is
        /// converted to seconds in decimal: ["250", "millisecond"] gives 0.25 and ["2", "day"]
        /// gives 172800. Status starts as Ok and is replaced on a failed number or an unknown unit.
        /// </summary>
        public static ResultOfParseForTimeInterval ParseForTimeInterval(List<string> tokens)
        {
            ResultOfParseForTimeInterval result =
                new ResultOfParseForTimeInterval();
            int tokenCount = tokens.Count;
            if ( tokenCount == 0 )
            {
                result.Status = ParseStatus.Empty;
            }
            else if ( tokenCount == 2 )
            {
                result.Status = ParseStatus.Ok;
                ResultOfParseForNumber resultNumber =
                    ParseForDecimal(tokens[0], false);
                if ( resultNumber.IsOk )
                {
                    string unit = tokens[1];
                    if ( StringLib.Matches(unit, @"second") )
                    {
                        result.ValueInSeconds = resultNumber.DecimalValue;
                        result.Unit = "second";
                    }
                    else if ( StringLib.Matches(unit, @"millisecond") )
                    {
                        result.ValueInSeconds = resultNumber.DecimalValue / 1000;
                        result.Unit = "millisecond";
                    }
                    else if ( StringLib.Matches(unit, @"microsecond") )
                    {
                        result.ValueInSeconds = resultNumber.DecimalValue / 1000000;
                        result.Unit = "microsecond";
                    }
                    else if ( StringLib.Matches(unit, @"nanosecond") )
                    {
                        result.ValueInSeconds = resultNumber.DecimalValue / 1000000000;
                        result.Unit = "nanosecond";
                    }
                    else if ( StringLib.Matches(unit, @"femtosecond") )
                    {
                        // A femtosecond is 10^-15 seconds, so the divisor has fifteen zeros.
                        result.ValueInSeconds = resultNumber.DecimalValue / 1000000000000000;
                        result.Unit = "femtosecond";
                    }
                    else if ( StringLib.Matches(unit, @"day") )
                    {
                        result.ValueInSeconds = resultNumber.DecimalValue * 86400;
                        result.Unit = "day";
                    }
                    else
                    {
                        result.Status = ParseStatus.Invalid;
                        result.Reason = "unrecognized unit for a time-interval";
                    }
                }
                else
                {
                    result.Status = resultNumber.Status;
                    result.Reason = resultNumber.Reason;
                }
            }
            else
            {
                result.Status = ParseStatus.Invalid;
                result.Reason = "a time-interval needs a number and a unit";
            }
            return result;
        }
        /// <summary>
        /// Returns the assigned fixed time if there is one, otherwise the live clock. The setter
        /// takes a plain DateTime, so once a value is set it cannot be cleared through this
        /// property.
        /// </summary>
        public static DateTime RightNow
        {
            get
            {
                if ( s_rightNow.HasValue )
                {
                    return s_rightNow.Value;
                }
                return DateTime.Now;
            }
            set
            {
                s_rightNow = value;
            }
        }
        /// <summary>
        /// Compares the uppercased letter with the first character of each drive name returned by
        /// DriveInfo.GetDrives, such as 'C' from "C:\". Only presence in the list is tested; the
        /// drive's IsReady state is not checked.
        /// </summary>
        public static bool IsDriveLetterValid(char driveLetter)
        {
            char dl = char.ToUpper(driveLetter);
            DriveInfo[] drives = DriveInfo.GetDrives();
            bool bDiskValid = false;
            foreach ( DriveInfo d in drives )
            {
                string s = d.Name.ToUpper();
                if ( s[0] == dl )
                {
                    bDiskValid = true;
                    break;
                }
            }
            return bDiskValid;
        }
    }
}
