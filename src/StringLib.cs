/*
 * Small text helpers for the parsers and their messages: plurals and ordinals, character
 * descriptions, character classes, English number and day words, hexadecimal markers, and the
 * unit word that follows a number ("10.5ft", "3 km").
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CsLib
{
    public static class StringLib
    {
        private static readonly string[] s_cardinals = { "zero", "one", "two", "three", "four", "five", "six",
            "seven", "eight", "nine", "ten", "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen",
            "seventeen", "eighteen", "nineteen", "twenty" };
        // thirty is at index 0: the value is 30 + 10 * index.
        private static readonly string[] s_tens = { "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety" };
        // The ordinal words that ParseLib.ParseForNumericValue does not strip to a cardinal; value is index + 1.
        private static readonly string[] s_ordinals = { "first", "second", "third", null, "fifth", null, null, "eighth", "ninth" };

        private static readonly Dictionary<char, string> s_characterNames = new Dictionary<char, string>
        {
            { ' ', "space" }, { '\t', "tab" }, { '\r', "carriage return" }, { '\n', "line feed" },
            { '-', "hyphen" }, { '.', "period" }, { ',', "comma" }, { '+', "plus sign" }, { '$', "dollar sign" },
            { '@', "at sign" }, { '_', "underscore" }, { '/', "slash" }, { '\\', "backslash" }, { ':', "colon" },
            { ';', "semicolon" }, { '\'', "apostrophe" }, { '"', "quotation mark" }, { '*', "asterisk" },
            { '%', "percent sign" }, { '&', "ampersand" }, { '#', "number sign" }, { '!', "exclamation mark" },
            { '?', "question mark" }, { '<', "less-than sign" }, { '>', "greater-than sign" }, { '|', "vertical bar" },
        };

        public static string WithPlurality(int count, string noun)
        {
            return count + " " + noun + (count == 1 ? "" : "s");
        }

        public static bool ContainsDigit(string text, out string digit, out int position)
        {
            for (position = 0; position < text.Length; position++)
            {
                if (char.IsDigit(text[position]))
                {
                    digit = text[position].ToString();
                    return true;
                }
            }
            digit = null;
            position = -1;
            return false;
        }

        /// <summary>
        /// 1st, 2nd, 3rd, 4th, 11th, 21st...; slanted sets the ordinal off as *italic*.
        /// </summary>
        public static string ToOrdinal(int number, bool slanted = false)
        {
            int lastTwo = Math.Abs(number % 100);
            int last = lastTwo % 10;
            string suffix = "th";
            if (lastTwo < 11 || lastTwo > 13)
            {
                suffix = last == 1 ? "st" : last == 2 ? "nd" : last == 3 ? "rd" : "th";
            }
            string ordinal = number + suffix;
            return slanted ? "*" + ordinal + "*" : ordinal;
        }

        public static bool IsComposedOfCharactersFrom(char c, char[] characters)
        {
            return Array.IndexOf(characters, c) >= 0;
        }

        public static string CharacterDecription(char c)
        {
            string name;
            if (s_characterNames.TryGetValue(c, out name))
            {
                return name;
            }
            return char.IsControl(c) ? "a control character" : "'" + c + "'";
        }

        /// <summary>
        /// Hex digits with a 0x or &amp;h prefix or an h or hex suffix, or hex digits with a letter a-f.
        /// </summary>
        public static bool IsExpressedInHexadecimal(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text.Trim(),
                "^(0x|&h)[0-9a-f]+$|^[0-9a-f]+(h|hex)$|^[0-9]*[a-f][0-9a-f]*$", RegexOptions.IgnoreCase);
        }

        public static string WithoutAtStart(string text, string prefix, bool insensitive)
        {
            StringComparison comparison = insensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return text.StartsWith(prefix, comparison) ? text.Substring(prefix.Length) : text;
        }

        public static string WithoutAtEnd(string text, string suffix, bool insensitive)
        {
            StringComparison comparison = insensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return text.EndsWith(suffix, comparison) ? text.Substring(0, text.Length - suffix.Length) : text;
        }

        /// <summary>
        /// "none" and "nothing" are number words without a value.
        /// </summary>
        public static bool IsANumberWord(string text, out int? value, out bool ordinal)
        {
            value = null;
            ordinal = false;
            if (text == "none" || text == "nothing")
            {
                return true;
            }
            int i = Array.IndexOf(s_cardinals, text);
            if (i >= 0)
            {
                value = i;
                return true;
            }
            i = Array.IndexOf(s_tens, text);
            if (i >= 0)
            {
                value = 30 + 10 * i;
                return true;
            }
            i = Array.IndexOf(s_ordinals, text);
            if (i >= 0)
            {
                value = i + 1;
                ordinal = true;
                return true;
            }
            return false;
        }

        public static bool IsOnlyDigitsAndPeriod(string text)
        {
            return Regex.IsMatch(text, "^[+-]?[0-9.]+$");
        }

        public static bool IsEnglishAlphabetLetter(char c)
        {
            return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z');
        }

        public static bool IsPathnameCharacterValid(char c)
        {
            return !char.IsControl(c) && "<>\"|?*".IndexOf(c) < 0;
        }

        public static bool IsAllDigits(string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(char.IsDigit);
        }

        /// <summary>
        /// English day names and their three-letter abbreviations, any case.
        /// </summary>
        public static bool IsADayOfTheWeek(string word, out DayOfWeek day)
        {
            foreach (DayOfWeek d in Enum.GetValues(typeof(DayOfWeek)))
            {
                string name = d.ToString();
                if (string.Equals(word, name, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(word, name.Substring(0, 3), StringComparison.OrdinalIgnoreCase))
                {
                    day = d;
                    return true;
                }
            }
            day = DayOfWeek.Sunday;
            return false;
        }

        public static string Capitalized(string text)
        {
            return string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0]) + text.Substring(1);
        }

        // Units. The unit word is what follows the leading number ("ft" in "10.5ft"); it matches a
        // form that it equals, with or without a plural "s".

        public static bool TestIfContainsAndRemove(string text, string form1, string form2, out string numberPart)
        {
            return TestIfContainsAndRemove(text, form1, form2, form2, out numberPart);
        }

        /// <summary>
        /// numberPart is text less its unit word, whether or not the unit matched.
        /// </summary>
        public static bool TestIfContainsAndRemove(string text, string form1, string form2, string form3, out string numberPart)
        {
            string unit = UnitOf(text, out numberPart);
            return Matches(unit, form1) || Matches(unit, form2) || Matches(unit, form3);
        }

        public static bool ContainsRoot(string text, string root)
        {
            string numberPart;
            return Matches(UnitOf(text, out numberPart), root);
        }

        public static bool Matches(string unit, string word)
        {
            return string.Equals(unit, word, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(unit, word + "s", StringComparison.OrdinalIgnoreCase);
        }

        private static string UnitOf(string text, out string numberPart)
        {
            // The unit word is the trailing run of characters that are neither digits, white space,
            // periods nor commas.
            Match match = Regex.Match(text, @"^(.*?)\s*([^\s\d.,]*)$");
            numberPart = match.Groups[1].Value.Trim();
            return match.Groups[2].Value;
        }
    }
}
