/*
 * Holds the device's setup values: host name, phone number, device name, whether alarms come from
 * several locations, and a creation time stamp.
 */
using System;

namespace MobileAlarmCentral
{
    public class BasicSetup
    {
        public string Hostname { get; set; }
        public bool ReceiveAlarmsFromMultipleLocations { get; set; }
        public string PhoneNumber { get; set; }
        public string DeviceName { get; set; }

        public long TimeStampUtc { get; set; }

        public BasicSetup()
        {
        }

        public BasicSetup(string hostname, bool receiveAlarmsFromMultipleLocations, string phoneNumber, string deviceName)
        {
            Hostname = hostname;
            ReceiveAlarmsFromMultipleLocations = receiveAlarmsFromMultipleLocations;
            PhoneNumber = phoneNumber;
            DeviceName = deviceName;
            // Stores the ticks of the current UTC time; the parameterless constructor leaves this
            // at zero.
            TimeStampUtc = DateTime.UtcNow.Ticks;
        }
    }
}
