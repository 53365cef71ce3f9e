using Newtonsoft.Json;

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum AlarmTypeCodes
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Unknown")]
        Unknown = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"GeneralAlarm")]
        GeneralAlarm = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"PatientSignalAlarm")]
        PatientSignalAlarm = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"FixedSocialCareAlarm")]
        FixedSocialCareAlarm = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete5")]
        Obsolete5 = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"MobileAssaultAlarm")]
        MobileAssaultAlarm = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"FixedAssaultAlarm")]
        FixedAssaultAlarm = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"HighTemperatureAlarm")]
        HighTemperatureAlarm = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"LowTemperatureAlarm")]
        LowTemperatureAlarm = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"WanderingAlarm")]
        WanderingAlarm = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"MobileSocialCareAlarm")]
        MobileSocialCareAlarm = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"OutOfBedAlarm")]
        OutOfBedAlarm = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"GpsTrackingAlarm")]
        GpsTrackingAlarm = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"MobileAssistanceAlarm")]
        MobileAssistanceAlarm = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"OutOfRoomAlarm")]
        OutOfRoomAlarm = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"FireAlarm")]
        FireAlarm = 47,

        [System.Runtime.Serialization.EnumMember(Value = @"NotClosedAlarm")]
        NotClosedAlarm = 899,

        [System.Runtime.Serialization.EnumMember(Value = @"NotOutOfBedAlarm")]
        NotOutOfBedAlarm = 900,

        [System.Runtime.Serialization.EnumMember(Value = @"InactivityAlarm")]
        InactivityAlarm = 901,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete902")]
        Obsolete902 = 902,

        [System.Runtime.Serialization.EnumMember(Value = @"SoundLevelAlarm")]
        SoundLevelAlarm = 903,

        [System.Runtime.Serialization.EnumMember(Value = @"EpilepsyAlarm")]
        EpilepsyAlarm = 904,

        [System.Runtime.Serialization.EnumMember(Value = @"LowFoodIntakeAlarm")]
        LowFoodIntakeAlarm = 905,

        [System.Runtime.Serialization.EnumMember(Value = @"PronePositionAlarm")]
        PronePositionAlarm = 906,

        [System.Runtime.Serialization.EnumMember(Value = @"IncontinenceAlarm")]
        IncontinenceAlarm = 907,

        [System.Runtime.Serialization.EnumMember(Value = @"NotBackInBedAlarm")]
        NotBackInBedAlarm = 908,

        [System.Runtime.Serialization.EnumMember(Value = @"StoveGuardAlarm")]
        StoveGuardAlarm = 909,

        [System.Runtime.Serialization.EnumMember(Value = @"WaterLeakageAlarm")]
        WaterLeakageAlarm = 910,

        [System.Runtime.Serialization.EnumMember(Value = @"UprightInBedAlarm")]
        UprightInBedAlarm = 911,

        [System.Runtime.Serialization.EnumMember(Value = @"ActivityAlarm")]
        ActivityAlarm = 912,

        [System.Runtime.Serialization.EnumMember(Value = @"PersonEntersRoomAlarm")]
        PersonEntersRoomAlarm = 913,

        [System.Runtime.Serialization.EnumMember(Value = @"OutOfChairAlarm")]
        OutOfChairAlarm = 914,

        [System.Runtime.Serialization.EnumMember(Value = @"TooLongGoneAlarm")]
        TooLongGoneAlarm = 915,

        [System.Runtime.Serialization.EnumMember(Value = @"AbsenceAlarm")]
        AbsenceAlarm = 916,

        [System.Runtime.Serialization.EnumMember(Value = @"LackOfMovementInBedAlarm")]
        LackOfMovementInBedAlarm = 917,

        [System.Runtime.Serialization.EnumMember(Value = @"MedicinesNotTakenAlarm")]
        MedicinesNotTakenAlarm = 918,

        [System.Runtime.Serialization.EnumMember(Value = @"MedicineSoonEmptyAlarm")]
        MedicineSoonEmptyAlarm = 919,

        [System.Runtime.Serialization.EnumMember(Value = @"MedicineEmptyAlarm")]
        MedicineEmptyAlarm = 920,

        [System.Runtime.Serialization.EnumMember(Value = @"RespirationRateAlarm")]
        RespirationRateAlarm = 921,

        [System.Runtime.Serialization.EnumMember(Value = @"OxygenSaturationAlarm")]
        OxygenSaturationAlarm = 922,

        [System.Runtime.Serialization.EnumMember(Value = @"MedicineNotTakenAlarm")]
        MedicineNotTakenAlarm = 923,

        [System.Runtime.Serialization.EnumMember(Value = @"OfflineAlert")]
        OfflineAlert = 950,

        [System.Runtime.Serialization.EnumMember(Value = @"BatteryLowAlert")]
        BatteryLowAlert = 951,

        [System.Runtime.Serialization.EnumMember(Value = @"BatteryFailureAlert")]
        BatteryFailureAlert = 952,

        [System.Runtime.Serialization.EnumMember(Value = @"JammedAlert")]
        JammedAlert = 953,

        [System.Runtime.Serialization.EnumMember(Value = @"PowerFailureAlert")]
        PowerFailureAlert = 954,

        [System.Runtime.Serialization.EnumMember(Value = @"TamperAlert")]
        TamperAlert = 955,

        [System.Runtime.Serialization.EnumMember(Value = @"LowSignalAlert")]
        LowSignalAlert = 956,

        [System.Runtime.Serialization.EnumMember(Value = @"CriticallyLowBatteryAlert")]
        CriticallyLowBatteryAlert = 957,

        [System.Runtime.Serialization.EnumMember(Value = @"MalfunctionAlert")]
        MalfunctionAlert = 966,

        [System.Runtime.Serialization.EnumMember(Value = @"MalfunctionContentContainerAlert")]
        MalfunctionContentContainerAlert = 967,

        [System.Runtime.Serialization.EnumMember(Value = @"MalfunctionExcessContainerAlert")]
        MalfunctionExcessContainerAlert = 968,

        [System.Runtime.Serialization.EnumMember(Value = @"LoggedOutAlert")]
        LoggedOutAlert = 980,

        [System.Runtime.Serialization.EnumMember(Value = @"HighEnergyAlert")]
        HighEnergyAlert = 981,

        [System.Runtime.Serialization.EnumMember(Value = @"LowEnergyAlert")]
        LowEnergyAlert = 982,

        [System.Runtime.Serialization.EnumMember(Value = @"LoadErrorAlert")]
        LoadErrorAlert = 984,

        [System.Runtime.Serialization.EnumMember(Value = @"MaintenanceNeededAlert")]
        MaintenanceNeededAlert = 1001,

        [System.Runtime.Serialization.EnumMember(Value = @"PowerOverloadAlert")]
        PowerOverloadAlert = 1002,

        [System.Runtime.Serialization.EnumMember(Value = @"ConfigurationAlert")]
        ConfigurationAlert = 1003,

        [System.Runtime.Serialization.EnumMember(Value = @"OutdatedSoftwareAlert")]
        OutdatedSoftwareAlert = 1004,

        [System.Runtime.Serialization.EnumMember(Value = @"PowerOffAlert")]
        PowerOffAlert = 1005,

        [System.Runtime.Serialization.EnumMember(Value = @"LightsOnMiracle")]
        LightsOnMiracle = 10003,

        [System.Runtime.Serialization.EnumMember(Value = @"LightsOffMiracle")]
        LightsOffMiracle = 10004,

        [System.Runtime.Serialization.EnumMember(Value = @"LockedMiracle")]
        LockedMiracle = 10007,

        [System.Runtime.Serialization.EnumMember(Value = @"UnlockedMiracle")]
        UnlockedMiracle = 10008,

        [System.Runtime.Serialization.EnumMember(Value = @"DoorCallMiracle")]
        DoorCallMiracle = 10009,

        [System.Runtime.Serialization.EnumMember(Value = @"OpenMiracle")]
        OpenMiracle = 10010,

        [System.Runtime.Serialization.EnumMember(Value = @"ClosedMiracle")]
        ClosedMiracle = 10011,

        [System.Runtime.Serialization.EnumMember(Value = @"VideoSupervisionMiracle")]
        VideoSupervisionMiracle = 10012,

        [System.Runtime.Serialization.EnumMember(Value = @"DigitalSupervisionMiracle")]
        DigitalSupervisionMiracle = 10013,

        [System.Runtime.Serialization.EnumMember(Value = @"MedicineTakenMiracle")]
        MedicineTakenMiracle = 10014,

        [System.Runtime.Serialization.EnumMember(Value = @"PresentMiracle")]
        PresentMiracle = 10015,

        [System.Runtime.Serialization.EnumMember(Value = @"TwoWaySpeechMiracle")]
        TwoWaySpeechMiracle = 10016,

        [System.Runtime.Serialization.EnumMember(Value = @"RegularCallMiracle")]
        RegularCallMiracle = 10017,

        [System.Runtime.Serialization.EnumMember(Value = @"SocialCareAlarmCallMiracle")]
        SocialCareAlarmCallMiracle = 10018,
    }
}
