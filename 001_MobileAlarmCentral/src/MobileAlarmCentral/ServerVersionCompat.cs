namespace MobileAlarmCentral
{
    /// <summary>
    /// LessThan613 marks servers older than 6.13, which need compatible handling. The values run
    /// from the lowest, Development, upward, because the login page compares them with &lt; and &gt;.
    /// </summary>
    public enum ServerVersionCompat
    {
        Development,
        LessThan613,
        Current
    }
}
