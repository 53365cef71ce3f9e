using Newtonsoft.Json;

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum DeviceTech
    {
        [System.Runtime.Serialization.EnumMember(Value = @"XComfort")]
        XComfort = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"ZWave")]
        ZWave = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete2")]
        Obsolete2 = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete3")]
        Obsolete3 = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"TwoN")]
        TwoN = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"KNX")]
        KNX = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"Safemate")]
        Safemate = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"Bluetooth")]
        Bluetooth = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"Smartly")]
        Smartly = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"CareTech")]
        CareTech = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"ELTek")]
        ELTek = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete11")]
        Obsolete11 = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"Verisure")]
        Verisure = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete13")]
        Obsolete13 = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"SC1")]
        SC1 = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"Axis")]
        Axis = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"DLink")]
        DLink = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"Hikvision")]
        Hikvision = 17,

        [System.Runtime.Serialization.EnumMember(Value = @"Ycam")]
        Ycam = 18,

        [System.Runtime.Serialization.EnumMember(Value = @"Foscam")]
        Foscam = 19,

        [System.Runtime.Serialization.EnumMember(Value = @"InStar")]
        InStar = 20,

        [System.Runtime.Serialization.EnumMember(Value = @"SIO4R")]
        SIO4R = 21,

        [System.Runtime.Serialization.EnumMember(Value = @"DoorBird")]
        DoorBird = 22,

        [System.Runtime.Serialization.EnumMember(Value = @"MeshTech")]
        MeshTech = 23,

        [System.Runtime.Serialization.EnumMember(Value = @"Netatmo")]
        Netatmo = 24,

        [System.Runtime.Serialization.EnumMember(Value = @"WestMile")]
        WestMile = 25,

        [System.Runtime.Serialization.EnumMember(Value = @"ACTi")]
        ACTi = 26,

        [System.Runtime.Serialization.EnumMember(Value = @"ZWay")]
        ZWay = 27,

        [System.Runtime.Serialization.EnumMember(Value = @"NetworkDevice")]
        NetworkDevice = 28,

        [System.Runtime.Serialization.EnumMember(Value = @"Brickcom")]
        Brickcom = 29,

        [System.Runtime.Serialization.EnumMember(Value = @"SmarterThings")]
        SmarterThings = 30,

        [System.Runtime.Serialization.EnumMember(Value = @"Wanscam")]
        Wanscam = 31,

        [System.Runtime.Serialization.EnumMember(Value = @"LinkSys")]
        LinkSys = 32,

        [System.Runtime.Serialization.EnumMember(Value = @"Dahua")]
        Dahua = 33,

        [System.Runtime.Serialization.EnumMember(Value = @"WebcamsTravel")]
        WebcamsTravel = 34,

        [System.Runtime.Serialization.EnumMember(Value = @"IrControlledHeatPump")]
        IrControlledHeatPump = 35,

        [System.Runtime.Serialization.EnumMember(Value = @"ObsoleteScaip")]
        ObsoleteScaip = 36,

        [System.Runtime.Serialization.EnumMember(Value = @"Vivotek")]
        Vivotek = 37,

        [System.Runtime.Serialization.EnumMember(Value = @"ClimaxGx8")]
        ClimaxGx8 = 38,

        [System.Runtime.Serialization.EnumMember(Value = @"TPLink")]
        TPLink = 39,

        [System.Runtime.Serialization.EnumMember(Value = @"NewXcomfort")]
        NewXcomfort = 40,

        [System.Runtime.Serialization.EnumMember(Value = @"RoomMate")]
        RoomMate = 41,

        [System.Runtime.Serialization.EnumMember(Value = @"DoroCare")]
        DoroCare = 42,

        [System.Runtime.Serialization.EnumMember(Value = @"Tunstall")]
        Tunstall = 43,

        [System.Runtime.Serialization.EnumMember(Value = @"AVtech")]
        AVtech = 44,

        [System.Runtime.Serialization.EnumMember(Value = @"PhilipsHue")]
        PhilipsHue = 45,

        [System.Runtime.Serialization.EnumMember(Value = @"IntegrationPartner")]
        IntegrationPartner = 46,

        [System.Runtime.Serialization.EnumMember(Value = @"Sonos")]
        Sonos = 47,

        [System.Runtime.Serialization.EnumMember(Value = @"H7")]
        H7 = 48,

        [System.Runtime.Serialization.EnumMember(Value = @"Unfi")]
        Unfi = 49,

        [System.Runtime.Serialization.EnumMember(Value = @"GeneralScaip")]
        GeneralScaip = 50,

        [System.Runtime.Serialization.EnumMember(Value = @"Milesight")]
        Milesight = 51,

        [System.Runtime.Serialization.EnumMember(Value = @"Cedel")]
        Cedel = 52,

        [System.Runtime.Serialization.EnumMember(Value = @"YR")]
        YR = 53,

        [System.Runtime.Serialization.EnumMember(Value = @"ZigBee")]
        ZigBee = 54,

        [System.Runtime.Serialization.EnumMember(Value = @"Climax")]
        Climax = 55,

        [System.Runtime.Serialization.EnumMember(Value = @"Lutron")]
        Lutron = 56,

        [System.Runtime.Serialization.EnumMember(Value = @"Vayyar")]
        Vayyar = 57,

        [System.Runtime.Serialization.EnumMember(Value = @"Grandstream")]
        Grandstream = 58,

        [System.Runtime.Serialization.EnumMember(Value = @"Evondos")]
        Evondos = 59,

        [System.Runtime.Serialization.EnumMember(Value = @"Veltelio")]
        Veltelio = 60,

        [System.Runtime.Serialization.EnumMember(Value = @"Virtual")]
        Virtual = 1000,

        [System.Runtime.Serialization.EnumMember(Value = @"Unknown")]
        Unknown = 1001,
    }
}
