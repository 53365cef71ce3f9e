namespace MobileAlarmCentral
{
    /// <summary>
    /// How a result is scored; the names are compared with the score type text the care system
    /// sends.
    /// </summary>
    public enum ScoreType
    {
        Scale,
        Text,
        MultipleSelection,
        Time
    }
}
