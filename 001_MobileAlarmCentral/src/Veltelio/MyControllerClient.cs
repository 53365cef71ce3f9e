using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using static Veltelio.ControllerClient;

namespace Veltelio
{
    public interface IConnectionStateDelegate
    {
        void OnClientStateChanged();

        void OnInvalidToken();

        void OnConnected();

        void OnAppCommands(AppCommandsEventArgs e);
    }

    public interface IConnectionStateRepository
    {
        bool IsLogAllowed();
        void ClearRepo();
        void AddMessage(string message, DebugOptions bitKind);
        void UploadMessages();
    }

#if HOME_AUTOMATION // names home-automation types, which stay out of the build
    public interface IObjects
    {
        Task InvokeAsync(ControllerAction function, params object[] arguments);
        Task InvokeStateAsync(ControllerAction function, int state);
        /// <summary>
        /// timeAfterMidnight is an offset from midnight; for example, 06:30 is new TimeSpan(6, 30,
        /// 0).
        /// </summary>
        Task SetThermostatSchedulerSlotAsync(ThermostatSchedulerSlot slot, ThermostatModusType type, WeekDays weekDays, TimeSpan timeAfterMidnight, bool isOccupied);
        Task SetEnableAsync(ControllerObject obj, bool value);
        Task SetLightSchedulerSlotAsync(LightSchedulerSlot slot, RoomLightModusType type, WeekDays weekDays, TimeSpan timeAfterMidnight, bool isOccupied);
        Task SetUniversalSchedulerSlotAsync(UniversalSchedulerSlot slot, IModusType type, WeekDays weekDays, TimeSpan timeAfterMidnight, bool isOccupied);

        event AlarmEventHandler AlarmTriggered;
        event AlarmEventHandler AlarmCancelled;
        event AlarmEventHandler AlarmCountdownAborted;
        event AlarmEventHandler AlarmCountdown;
    }
#endif

    internal interface IConnectionStateMonitor
    {
        void Unsubscribe();

        void SubscribeToDebugMessages();
        void UnsubscribeFromDebugMessages();

        void UploadDebugMessages();
    }

    public interface ISonosDelegate
    {
        void DevicesFound();
        void DevicesNotFound();
        void NoAccessError();
        void OtherError(Exception e);
        void MediaSavedToServer();
    }

#if HOME_AUTOMATION // names home-automation types, which stay out of the build
    public delegate void UpdateEventHandler(object sender, UpdateEventArgs e);
#endif

    //////////////////////////////////////////////////////////////////////
    //                  E N U M E R A T I O N S
    //////////////////////////////////////////////////////////////////////

    public enum ModusSettingType
    {
        Home = 0,
        Night = 1,
        Away = 2,
        Vacation = 3
    }

    public enum MultiplexingClientConnectionState { None, NotConnected, Connecting, ConnectedLocal, ConnectedRemote, ConnectedRemoteNoAhc }

    /// <summary>
    /// The stages are numbered in the order an update passes through them. Each failure state comes
    /// straight after the step that produced it.
    /// </summary>
    public enum UpdateStatus
    {
        NotStarted = 0,
        UpdatingFirmware = 1,
        UpdatingFirmwareFailure = 2,
        UpdatingFirmwareSuccess = 3,
        FirmwareGracePeriodElapsed = 4,
        ControllerOnline = 5,
        RebuildingProject = 6,
        RebuildingProjectFailure = 7,
        Updated = 8,
        Error = 9
    }

    public enum ControllerObjectType
    {
        Text = 1,
        Switch = 2,
        Picture = 3,
        Timer = 4,
        Remote = 5,
        PushSwitch = 6,
        Thermostat = 7,
        Relay = 8,
        Display = 9,
        TemperatureSensor = 10,
        Input = 11,
        Email = 12,
        Delay = 13,
        InfraredOutput = 14,
        PageLink = 15,
        RS232Output = 16,
        HttpPost = 17,
        MessageInput = 18,
        IPPhone = 19,
        RS232Input = 20,
        Dimmer = 21,
        Sound = 22,
        Memory = 23,
        Socket = 24,
        Macro = 25,
        Match = 26,
        PinCode = 27,
        IO = 28,
        Buffer = 29,
        Db = 30,
        MemoryString = 31,
        SmsOutput = 32,
        Alarm = 33,
        ExternalThermostat = 34,
        SystemEvent = 35,
        AnalogRelay = 36,
    }

    [Flags]
    public enum LightMemStatus
    {
        /// <summary>
        /// Unknown is -1, which has every bit set, so HasFlag(On) is true for Unknown as well.
        /// Compare these values with == rather than bit tests.
        /// </summary>
        Unknown = -1,
        On = 1,
        Off = 0,
    }

    [Flags]
    public enum HouseModusType
    {
        /// <summary>
        /// Unknown is 0 here too, so HasFlag(Unknown) is always true.
        /// </summary>
        Unknown = 0,
        In = 1 << 0,
        Night = 1 << 1,
        Out = 1 << 2,
        Away = 1 << 3,
        Vacation = 1 << 4,
    }

    [Flags]
    public enum HouseThermostatModusType
    {
        Unknown = 0x00,
        Comfort = 0x01,
        Saving = 0x02,
        FrostProtection = 0x04,
        /// <summary>
        /// Dummy (0x05) equals Comfort | FrostProtection, so a bit test on Dummy also matches both
        /// of those members, and the reverse.
        /// </summary>
        Dummy = 0x05,
    }
    
    public enum GuiType
    {
        GenericHomeAutomation = 0,
        SmartlyHomeAutomation = 1,
        WelfareCalendar = 2,
        WelfareInfoPanel = 3,
        WelfareRoomPanel = 4,
        WelfareHcWcPanel = 5,
        WelfareSingleRoomCamera = 6,
        WelfareMultiRoomCamera = 7,
        Obsolete1 = 8,
        Obsolete2 = 9,
        /// <summary>
        /// Custom is kept far above the built-in values so that new built-in types can be added
        /// without meeting it.
        /// </summary>
        Custom = 10000,
    }

    public enum TemperatureSensorType
    {
        Unknown = 0,
        Inside = 1,
        Outside = 2
    }

    [Flags]
    public enum ThermostatModusType
    {
        Unknown = 0x00,
        Comfort = 0x01,
        Saving = 0x02,
        FrostProtection = 0x04,
    }

    /// <summary>
    /// These values run in sequence rather than as bits, so Dimmed (3) equals AllOn | Normal.
    /// Compare them as whole values, never with bit operations.
    /// </summary>
    [Flags]
    public enum RoomLightModusType
    {
        /// <summary>
        /// -1 has all bits set, so any HasFlag test on Unknown returns true.
        /// </summary>
        Unknown = -1,
        AllOff = 0,
        AllOn = 1,
        Normal = 2,
        Dimmed = 3,
        Night = 4,
        Away = 5,
        CustomScene = 6
    }

    [Flags]
    public enum DebugOptions
    {
        Unknown = 0x00,
        /// <summary>
        /// Each member takes its own bit, so options combine with |. A new option needs the next
        /// free bit, here 0x800.
        /// </summary>
        Active = 0x01,
        Cmd = 0x02,
        Api = 0x04,
        Sip = 0x08,
        Socket = 0x10,
        App = 0x20,
        Live = 0x40,
        Logo = 0x80,
        AutomationActivity = 0x100,
        Audio = 0x200,
        Main = 0x400
    }

    [Flags]
    public enum OnOffSwitchStatus
    {
        /// <summary>
        /// Unknown is 0, and HasFlag(0) is true for every value, so Unknown can only be detected
        /// with ==.
        /// </summary>
        Unknown = 0,
        On = 1,
        Off = 2
    }

    public enum OnOffSwitchType
    {
        LightBulb = 0,
        HouseLighting = 1
    }

    public enum LightSensorState
    {
        Unknown = -1,
        Off = 0,
        On = 1
    }
    
    public enum ZoneWarningType
    {
        Unknown = -1,
        Ok = 0,
        Saftymode = 1,
        MinLitimitation = 2,
        MaxLitimitation = 3,
        WindowDoorOpen = 4,
        Preheating = 5
    }

    /// <summary>
    /// Values 0 to 5 line up with RoomLightModusType AllOff to Away, but 6 is Scheduler here and
    /// CustomScene there. A cast is only correct below 6.
    /// </summary>
    public enum LightModusSettingStatus
    {
        Off = 0,
        On = 1,
        Normal = 2,
        Dimmed = 3,
        Night = 4,
        Away = 5,
        Scheduler = 6,
        NoChange = 7,
        Unknown = 8
    }


    public enum ControllerType
    {
        X1 = 0,

        RPI = 1,

        /// <summary>
        /// Old name for x1
        /// </summary>
        SC1 = 2,

        OTHER = 3
    }

    /// <summary>
    /// This numbering differs from ThermostatModusType (Comfort 0 here, 0x01 there). A direct cast
    /// between the two gives the wrong mode, so they must be mapped by name.
    /// </summary>
    public enum HeatModusSettingStatus
    {
        Comfort = 0,
        Saving = 1,
        FrostProtection = 2,
        NoChange = 3,
        Unknown = 4
    }

    public enum ZoneSubType
    {
        // Sub zones
        Undefined = 0x0000,
        Kitchen = 0x0001,
        Bathroom = 0x0002,
        Livingroom = 0x0003,
        Bedroom = 0x0004,
        Hall = 0x0005,
        Basement = 0x0006,
        Corridor = 0x0007,
        Office = 0x0008,
        Attic = 0x0009,
        Storage = 0x000A,
        Bedpost = 0x000B,


        // Zones
        House = 1001,
        Apartment = 1002,
        /// <summary>
        /// Room is also a subzone
        /// </summary>
        Room = 1003,


        // Areas
        GeographicArea = 2001,
        BuildingArea = 2002,
        Building = 2003,
        BuildingZone = 2004,
    }

    public enum ZoneType
    {
        SubZone = 0,
        Residence = 1,
        Area = 2,
    }

    public enum HeatingPumpSceneType
    {
        Unknown = 0,
        Comfort = 1,
        Saving = 2,
        SaveSetting = 3,
        Off = 4,
    }

    public enum HeatingPumpSettingsSceneType
    {
        Comfort = 0,
        Saving = 1,
    }

    public enum HeatingPumpCoolHeatType
    {
        Unknown = 0,
        Cool = 1,
        Heat = 2,
    }

    public enum HeatingPumpFanType
    {
        Unknown = 0,
        Auto = 1,
        Low = 2,
        High = 3,
    }

    /// <summary>
    /// https://api.met.no/weatherapi/weathericon/2.0/documentation
    /// </summary>
    public enum WeatherForecastSymbol
    {
        Sun = 1,
        LightCloud = 2,
        PartlyCloud = 3,
        Cloud = 4,
        LightRainSun = 5,
        LightRainThunderSun = 6,
        SleetSun = 7,
        SnowSun = 8,
        LightRain = 9,
        Rain = 10,
        RainThunder = 11,
        Sleet = 12,
        Snow = 13,
        SnowThunder = 14,
        Fog = 15,
        SleetSunThunder = 20,
        SnowSunThunder = 21,
        LightRainThunder = 22,
        SleetThunder = 23,
        DrizzleThunderSun = 24,
        RainThunderSun = 25,
        LightSleetThunderSun = 26,
        HeavySleetThunderSun = 27,
        LightSnowThunderSun = 28,
        HeavySnowThunderSun = 29,
        DrizzleThunder = 30,
        LightSleetThunder = 31,
        HeavySleetThunder = 32,
        LightSnowThunder = 33,
        HeavySnowThunder = 34,
        DrizzleSun = 40,
        RainSun = 41,
        LightSleetSun = 42,
        HeavySleetSun = 43,
        LightSnowSun = 44,
        HeavysnowSun = 45,
        Drizzle = 46,
        LightSleet = 47,
        HeavySleet = 48,
        LightSnow = 49,
        HeavySnow = 50
    }

    public enum HueParseResult
    {
        PressLinkButton,
        SuccessUserId,
        SomethingWrong,
        SuccessScenes,
        SuccessGroups
    }


    public interface IModusType
    {
        /// <summary>
        /// This returns the number stored for a mode. It lets SetUniversalSchedulerSlotAsync take
        /// thermostat and light modes through one parameter.
        /// </summary>
        int GetRawValue();
    }

#if HOME_AUTOMATION // names home-automation types, which stay out of the build
    public interface IPollCompleted
    {
        void PollCompleted();

        void AllControllersUpdated();
        void UpdateFailed(ControllerFirmware controllerFirmware);
    }

    public interface IUniversalRuleListener
    {
        void AddSlot(UniversalRule addRule);
        void ChangeSlot(UniversalRule changeRule);
        void DeleteSlot(UniversalRule deleteRule);
    }

    public interface IUniversalRuleView
    {
        void OpenRuleForEdit(UniversalRule rule);
    }
#endif
}
