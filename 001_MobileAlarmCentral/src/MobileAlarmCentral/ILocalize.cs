/*
 * Contract for reading and setting the culture used for localization.
 */
using System.Globalization;

namespace MobileAlarmCentral
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();

        void SetLocale(CultureInfo ci);
    }
}
