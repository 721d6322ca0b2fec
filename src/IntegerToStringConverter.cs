/*
 * Turns a bound value into display text and parses edited text back into an Int32. Failures are
 * written to the console instead of thrown, so each direction falls back to a default value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CsLib
{
	public class IntegerToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// "value" is what is to be displayed...  "parameter" is extra info (not used here)...  "culture" is our culture, not used here...  "targetType" is the type to produce, not used here...

			string sResult = "?";
			try
			{
				// A null value throws here and is caught, so the result stays "?".
				sResult = value.ToString();
			}
			catch (Exception ex)
			{
				Console.WriteLine("There was an exception within IntegerToStringConverter: " + ex.Message);
			}
			return sResult;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// "value" is what is to be displayed...  "parameter" is extra info (not used here)...  "culture" is our culture, not used here...  "targetType" is the type to produce, not used here...

			int iResult = 0;
			string sInputValue = value as string;
			if (String.IsNullOrWhiteSpace(sInputValue) == false)
			{
				// When parsing fails, TryParse leaves iResult at 0, so "12a" or "99999999999"
				// (beyond the Int32 range) returns 0.
				if (Int32.TryParse(sInputValue, out iResult) == false)
				{
					Console.WriteLine("in IntegerToStringConverter.ConvertBack, parse of sInputValue \"" + sInputValue + "\" failed.");
				}
			}
			else
			{
				Console.WriteLine("in IntegerToStringConverter.ConvertBack, sInputValue is null or empty.");
			}
			return iResult;
		}
	}
}
