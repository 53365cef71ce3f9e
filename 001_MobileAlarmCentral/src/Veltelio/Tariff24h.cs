using System;

namespace Veltelio
{
    /// <summary>
    /// Holds 24 hourly tariff values indexed by hour.
    /// </summary>
    public class Tariff24h : ControllerObject
    {
        public Tariff24h(long id, string name = null, string friendlyName = null)
            : base(id, name, friendlyName)
        {
        }

        /// <summary>
        /// Моментальное значение тарифа в Вт.
        /// </summary>
        /// <param name="index">Индекс от 0 до 23</param>
        public double? TariffValue(int index) => Values?.Length > index && Values[index] is double ? ((double)Values[index]) : (double?)null;

        /// <summary>
        /// Моментальное значение тарифа в кВт для текущего часа по времени Осло
        /// </summary>
        public string GetCurrentHourValueInKw()
        {
            // Uses the hour in the Europe/Oslo zone, whatever the device's own zone is.
            var currentHour = TimeZoneInfo.ConvertTime(DateTime.Now, TimeZoneInfo.FindSystemTimeZoneById("Europe/Oslo")).TimeOfDay;
            // Zero, negative or missing values show "--"; otherwise watts become kilowatts to two
            // decimals, e.g. 1534 becomes 1.53.
            return Values?.Length > currentHour.Hours && TariffValue(currentHour.Hours).HasValue && TariffValue(currentHour.Hours).Value > 0 ? (Math.Round(TariffValue(currentHour.Hours).Value / 1000.0, 2)).ToString() : "--";
        }
    }
}
