/*
 * Display record for one device in a zone: names, type, technology, serial, battery level and last
 * contact. The device details have internal setters, so only code in this assembly fills them.
 */
using Veltelio.UnityWebService.Client;
using System;

namespace Veltelio
{
    public class DeviceItem
    {
        public bool IsCombined { get; set; }
        public int ZoneLevel { get; set; }
        public string DeviceName { get; set; }
        public string ZoneName { get; set; }
        public DeviceType DeviceType { get; internal set; }
        public int? BatteryPercent { get; internal set; }
        public string LastContactTimeUtcFormatted { get; internal set; }
        public string Serial { get; internal set; }
        public DeviceTech Tech { get; internal set; }
        public DateTime? LastContactTimeUtc { get; internal set; }
    }
}
