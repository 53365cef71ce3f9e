namespace MobileAlarmCentral
{
    /// <summary>
    /// What a wrong-position report is about. The names are lower case because they are sent as
    /// text.
    /// </summary>
    public enum TriggerComponent
    {
        alarm,
        resident,
        employee,
        device
    }
}
