namespace MobileAlarmCentral
{
    /// <summary>
    /// LessThan613 marks servers older than 6.13, which need compatible handling.
    /// </summary>
    public enum ServerVersionCompat
    {
        LessThan613,
        Current,
        Development
    }
}
