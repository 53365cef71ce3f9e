namespace MobileAlarmCentral
{
    /// <summary>
    /// A bed's status as the care system sends it in RoomAndBed.status. Nothing in the app reads
    /// it, so no named values are declared; the number is kept as sent.
    /// </summary>
    public enum DepartmentBedStatus
    {
    }
}
