namespace MobileAlarmCentral
{
    /// <summary>
    /// The alarm history list as the history page shows it; Refresh loads it again, from the first
    /// page when asked, so a journal entry just written shows in it.
    /// </summary>
    public class AlarmsHistoryViewModel : AlarmsHistoryPagingViewModel
    {
        public void Refresh(bool isFromFirstPage)
        {
            // The paging base skips a page it has just loaded, so the last loaded page is forgotten
            // before page 1 is asked for again.
            if (isFromFirstPage)
                PreviousPageNumber = 0;
            RefreshCommand.Execute(isFromFirstPage ? 1 : (int?)null);
        }
    }
}
