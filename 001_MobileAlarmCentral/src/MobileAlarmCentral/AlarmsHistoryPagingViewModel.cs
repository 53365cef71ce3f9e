/*
 * Loads site historic events one page at a time for a paging list and wraps each as an
 * AlarmViewModel in history view mode. The self and zone identifier given at construction are sent
 * with every request, together with the base class's current page number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MobileAlarmCentral
{
    public class AlarmsHistoryPagingViewModel : BasePagingListViewModel<AlarmViewModel>
    {
        private string _self;
        private string _zoneIdentifier;

        /// <summary>
        /// Both filters default to empty strings.
        /// </summary>
        public AlarmsHistoryPagingViewModel(string self = "", string zoneIdentifier = "")
        {
            this._self = self;
            this._zoneIdentifier = zoneIdentifier;
        }

        protected override async Task<AlarmViewModel[]> GetItemsAsync()
        {
            var items = new List<AlarmViewModel>();
            var result = await AppClient.GetSiteHistoricEventsAsync(this._self, this._zoneIdentifier, this.CurrentPageNumber, CancellationTokenSource.Token).ConfigureAwait(false);
            // The wrapped items keep the order the service returned.
            result.Items.ForEach((he) => { items.Add(new AlarmViewModel(he, AlarmViewType.History)); });

            return items.ToArray();
        }
    }
}
