namespace MobileAlarmCentral
{
    /// <summary>
    /// Numeric values are explicit and skip 2, so 3 and 4 are the next defined values.
    /// </summary>
    public enum AlarmViewType
    {
        Default = 0,
        History = 1,
        Details = 3,
        /// <summary>
        /// HistoryDetails sits between Details and JournalDetails; keep the gaps when adding views.
        /// </summary>
        HistoryDetails = 4, //A bit confusing but used to show Alarm History / Alarm History Details
        JournalDetails = 5,
        JournalHistoryDetails = 6
    }
}
