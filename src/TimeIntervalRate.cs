/*
 * Repeat rates from hourly down to every minute; a higher value means a shorter interval.
 */
namespace CsLib
{
    public enum TimeIntervalRate
    {
        Hourly = 0,
        Every30Minutes = 1,
        Every15Minutes = 2,
        Every10Minutes = 3,
        Every5Minutes = 4,
        EveryMinute = 5,
    }
}
