using Newtonsoft.Json;

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum ClientType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Unknown")]
        Unknown = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete1")]
        Obsolete1 = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"HealthCare")]
        HealthCare = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"SmartlyPanel")]
        SmartlyPanel = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"AlarmBoard")]
        AlarmBoard = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"Sau")]
        Sau = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete6")]
        Obsolete6 = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"Veltelio")]
        Veltelio = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete8")]
        Obsolete8 = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"IpsGateway")]
        IpsGateway = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"VideoSupervision")]
        VideoSupervision = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"XSetup")]
        XSetup = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete12")]
        Obsolete12 = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete13")]
        Obsolete13 = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"AdminPortal")]
        AdminPortal = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete15")]
        Obsolete15 = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"WelfarePortal")]
        WelfarePortal = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete17")]
        Obsolete17 = 17,

        [System.Runtime.Serialization.EnumMember(Value = @"Spux")]
        Spux = 18,

        [System.Runtime.Serialization.EnumMember(Value = @"RuleEngine")]
        RuleEngine = 19,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete20")]
        Obsolete20 = 20,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete21")]
        Obsolete21 = 21,

        [System.Runtime.Serialization.EnumMember(Value = @"Obsolete22")]
        Obsolete22 = 22,

        [System.Runtime.Serialization.EnumMember(Value = @"Family")]
        Family = 23,

        [System.Runtime.Serialization.EnumMember(Value = @"WallPanelG2")]
        WallPanelG2 = 24,

        [System.Runtime.Serialization.EnumMember(Value = @"HealthFacilityServer")]
        HealthFacilityServer = 25,

        [System.Runtime.Serialization.EnumMember(Value = @"AlarmBoardG2")]
        AlarmBoardG2 = 26,

        [System.Runtime.Serialization.EnumMember(Value = @"ResidencePlusApp")]
        ResidencePlusApp = 27,

        [System.Runtime.Serialization.EnumMember(Value = @"SmartlyHaApp")]
        SmartlyHaApp = 28,

        [System.Runtime.Serialization.EnumMember(Value = @"VeltelioHaPanelApp")]
        VeltelioHaPanelApp = 29,

        [System.Runtime.Serialization.EnumMember(Value = @"SmartlyHaPanelApp")]
        SmartlyHaPanelApp = 30,

        [System.Runtime.Serialization.EnumMember(Value = @"ActiveApp")]
        ActiveApp = 31,
    }
}
