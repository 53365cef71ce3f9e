using Newtonsoft.Json;
using System;
using System.Threading;

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum DeviceType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Invalid")]
        Invalid = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Text")]
        Text = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Timer")]
        Timer = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"Thermostat")]
        Thermostat = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"Relay")]
        Relay = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"TempSensor")]
        TempSensor = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"Switch")]
        Switch = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"Delay")]
        Delay = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"IR_Out")]
        IR_Out = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"RS232_OUT")]
        RS232_OUT = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"HTTPRequest")]
        HTTPRequest = 17,

        [System.Runtime.Serialization.EnumMember(Value = @"RS232_IN")]
        RS232_IN = 20,

        [System.Runtime.Serialization.EnumMember(Value = @"Dimmer")]
        Dimmer = 21,

        [System.Runtime.Serialization.EnumMember(Value = @"Memory")]
        Memory = 23,

        [System.Runtime.Serialization.EnumMember(Value = @"Socket")]
        Socket = 24,

        [System.Runtime.Serialization.EnumMember(Value = @"Macro")]
        Macro = 25,

        [System.Runtime.Serialization.EnumMember(Value = @"IO")]
        IO = 28,

        [System.Runtime.Serialization.EnumMember(Value = @"Buffer")]
        Buffer = 29,

        [System.Runtime.Serialization.EnumMember(Value = @"MemoryString")]
        MemoryString = 31,

        [System.Runtime.Serialization.EnumMember(Value = @"ExtThermostat")]
        ExtThermostat = 34,

        [System.Runtime.Serialization.EnumMember(Value = @"TwelveChannel")]
        TwelveChannel = 36,

        [System.Runtime.Serialization.EnumMember(Value = @"Mq")]
        Mq = 38,

        [System.Runtime.Serialization.EnumMember(Value = @"HeatRelay")]
        HeatRelay = 39,

        [System.Runtime.Serialization.EnumMember(Value = @"ElectricCarCharger")]
        ElectricCarCharger = 40,

        [System.Runtime.Serialization.EnumMember(Value = @"Smartmeter")]
        Smartmeter = 41,

        [System.Runtime.Serialization.EnumMember(Value = @"Door")]
        Door = 1000,

        [System.Runtime.Serialization.EnumMember(Value = @"Lock")]
        Lock = 1001,

        [System.Runtime.Serialization.EnumMember(Value = @"Alarm")]
        Alarm = 1002,

        [System.Runtime.Serialization.EnumMember(Value = @"Meter")]
        Meter = 1003,

        [System.Runtime.Serialization.EnumMember(Value = @"Usage")]
        Usage = 1004,

        [System.Runtime.Serialization.EnumMember(Value = @"InternalLock")]
        InternalLock = 1005,

        [System.Runtime.Serialization.EnumMember(Value = @"HeatPump")]
        HeatPump = 1006,

        [System.Runtime.Serialization.EnumMember(Value = @"AssaultAlarm")]
        AssaultAlarm = 1036,

        [System.Runtime.Serialization.EnumMember(Value = @"SocialCareAlarm")]
        SocialCareAlarm = 1037,

        [System.Runtime.Serialization.EnumMember(Value = @"Camera")]
        Camera = 1038,

        [System.Runtime.Serialization.EnumMember(Value = @"Tracker")]
        Tracker = 1039,

        [System.Runtime.Serialization.EnumMember(Value = @"Beacon")]
        Beacon = 1040,

        [System.Runtime.Serialization.EnumMember(Value = @"TrackerLargeButton")]
        TrackerLargeButton = 1041,

        [System.Runtime.Serialization.EnumMember(Value = @"MotionDetector")]
        MotionDetector = 1042,

        [System.Runtime.Serialization.EnumMember(Value = @"DoorSensor")]
        DoorSensor = 1043,

        [System.Runtime.Serialization.EnumMember(Value = @"PullCord")]
        PullCord = 1044,

        [System.Runtime.Serialization.EnumMember(Value = @"SmokeDetector")]
        SmokeDetector = 1045,

        [System.Runtime.Serialization.EnumMember(Value = @"FallDetector")]
        FallDetector = 1046,

        [System.Runtime.Serialization.EnumMember(Value = @"WaterLeakageSensor")]
        WaterLeakageSensor = 1048,

        [System.Runtime.Serialization.EnumMember(Value = @"DoorPhone")]
        DoorPhone = 1049,

        [System.Runtime.Serialization.EnumMember(Value = @"SupervisionSensor")]
        SupervisionSensor = 1050,

        [System.Runtime.Serialization.EnumMember(Value = @"AlarmTriggerWithVoice")]
        AlarmTriggerWithVoice = 1051,

        [System.Runtime.Serialization.EnumMember(Value = @"TrackingTag")]
        TrackingTag = 1052,

        [System.Runtime.Serialization.EnumMember(Value = @"MultiDetector")]
        MultiDetector = 1053,

        [System.Runtime.Serialization.EnumMember(Value = @"MedicineDispenser")]
        MedicineDispenser = 1054,

        [System.Runtime.Serialization.EnumMember(Value = @"AudioDevice")]
        AudioDevice = 1055,

        [System.Runtime.Serialization.EnumMember(Value = @"AlarmReceiver")]
        AlarmReceiver = 1056,

        [System.Runtime.Serialization.EnumMember(Value = @"Speaker")]
        Speaker = 1057,

        [System.Runtime.Serialization.EnumMember(Value = @"BeaconHost")]
        BeaconHost = 1058,

        [System.Runtime.Serialization.EnumMember(Value = @"AlarmTriggerForResident")]
        AlarmTriggerForResident = 1059,

        [System.Runtime.Serialization.EnumMember(Value = @"ClientApplication")]
        ClientApplication = 10000,

        [System.Runtime.Serialization.EnumMember(Value = @"Controller")]
        Controller = 11000,
    }
}
