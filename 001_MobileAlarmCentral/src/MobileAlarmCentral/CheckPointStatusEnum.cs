namespace MobileAlarmCentral
{
    /// <summary>
    /// A checkpoint's status; the names are compared with the status text the care system sends.
    /// </summary>
    public enum CheckPointStatusEnum
    {
        Pending,
        Done,
        NotApplicable
    }
}
