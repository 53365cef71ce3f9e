#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum AlarmStateCodes
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Inactive")]
        Inactive = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"AlarmCall")]
        AlarmCall = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Present")]
        Present = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"Assistance")]
        Assistance = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"EmergencyCall")]
        EmergencyCall = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"Deactivated")]
        Deactivated = 5,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum AlarmSeverity
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum AudioVideoTransport
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Http")]
        Http = 0,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum Availability
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Available")]
        Available = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Unavailable")]
        Unavailable = 1,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum CallCategory
    {
        [System.Runtime.Serialization.EnumMember(Value = @"TwoWaySpeech")]
        TwoWaySpeech = 0,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum CallConnectType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"AppPhone")]
        AppPhone = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Direct")]
        Direct = 1,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum ConfigurationUpdateMode
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum DenyCallReason
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum EventCategory
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Alarm")]
        Alarm = 0,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum EventCloseSolution
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum EventNotificationChannel
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum EventOpenReason
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum ImageMode
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Clear")]
        Clear = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"ClearNight")]
        ClearNight = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Night")]
        Night = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"Anonymous")]
        Anonymous = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum JournalCategory
    {
        [System.Runtime.Serialization.EnumMember(Value = @"DigitalSupervision")]
        DigitalSupervision = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"SocialCareAlarm")]
        SocialCareAlarm = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Localization")]
        Localization = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"PatientSignal")]
        PatientSignal = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"Medication")]
        Medication = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum JournalOption
    {
        [System.Runtime.Serialization.EnumMember(Value = @"None")]
        None = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Optional")]
        Optional = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Never")]
        Never = 2,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum MessageType
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum ProjectMetricTimeResolution
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum PushChannelType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Normal")]
        Normal = 0,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum SipTransport
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Udp")]
        Udp = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Tcp")]
        Tcp = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Tls")]
        Tls = 2,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum SiteRole
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Employee")]
        Employee = 0,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum TraceSeverity
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Info")]
        Info = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Warning")]
        Warning = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"Error")]
        Error = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum UserResidenceRole
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Owner")]
        Owner = 0,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum WallPanelType
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum ZoneType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Residence")]
        Residence = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Building")]
        Building = 3,
    }

}

#pragma warning restore
