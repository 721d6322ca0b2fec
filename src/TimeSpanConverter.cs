/*
 * Formats a bound TimeSpan as two-digit minutes and seconds for display. Converting back is not
 * supported, and ConvertBack always returns null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CsLib
{
    public class TimeSpanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // "value" is what is to be displayed...  "parameter" is extra info (not used here)...  "culture" is our culture, not used here...  "targetType" is the type to produce, not used here...

            TimeSpan inputValue = (TimeSpan)value;
            // Uses the Minutes and Seconds components rather than total minutes, so hours and days
            // are dropped: 1 h 5 min 7 s gives "05:07", and 90 s gives "01:30".
            string sFormattedResult = string.Format("{0:D2}:{1:D2}", inputValue.Minutes, inputValue.Seconds);
            return sFormattedResult;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
