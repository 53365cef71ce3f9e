namespace MobileAlarmCentral
{
    /// <summary>
    /// How a checklist result property is scored; the names are compared with the score type text
    /// the care system sends.
    /// </summary>
    public enum ResultPropertyScoreType
    {
        Scale,
        Text,
        MultipleSelection,
        Time
    }
}
