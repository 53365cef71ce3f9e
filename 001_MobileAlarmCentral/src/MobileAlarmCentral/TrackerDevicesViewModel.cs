/*
 * Loads tracker devices page by page from the server, shows them as a searchable list and opens a
 * details page for a tapped device. The constructor triggers the first load through the inherited
 * refresh command. When a device is detached, the matching row is updated through the handler that
 * is subscribed when a details page is pushed.
 */
using Veltelio;
using Veltelio.UnityWebService.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class TrackerDevicesViewModel : BasePagingListViewModel<TrackerDeviceViewModel>
    {
        /// <summary>
        /// Each server request asks for up to 100 devices.
        /// </summary>
        public override int PageSize => 100;

        public TrackerDevicesViewModel()
        {
            RefreshCommand.Execute(null);
        }

        /// <summary>
        /// Объекты на слежении
        /// </summary>
        public ICommand ShowTrackerDeviceCommand
        {
            get
            {
                // A tap is ignored while IsLoading is set. The detach handler is subscribed only
                // after the page push has been awaited, and only when AppClient exists.
                return new Command<TrackerDeviceViewModel>(async (trackerDeviceViewModel) =>
                   {
                       if(IsLoading)
                       {
                           return;
                       }

                       IsLoading = true;
                       await Navigation.PushAsync(new TrackerDeviceDetailsPage(trackerDeviceViewModel));

                       if (AppClient != null)
                       {
                           AppClient.DeviceDetached += AppClient_DeviceDetached;
                       }

                       IsLoading = false;
                   });
            }
        }

        protected override TrackerDeviceViewModel[] GetFilteredItems(string searchText)
        {
            // Matching is a case-insensitive substring test on the device name over the unfiltered
            // items. For example, "trk" matches "Truck TRK-1".
            return UnfilteredItems.Where(d => d.Model.Name.Contains(searchText, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        protected override async Task<TrackerDeviceViewModel[]> GetItemsAsync()
        {
            var items = new List<TrackerDeviceViewModel>();
            using (WebClient webClient = AppClient.GetWebClient())
            {
                // Requests the "EmployeeTrackers" device group with attached users expanded, for
                // the current page number and page size.
                var result = await webClient.AppSitesClient.GetDevicesAsync("EmployeeTrackers", null, "attachedusers", CurrentPageNumber, PageSize, CancellationTokenSource.Token).ConfigureAwait(false);
                // A null Devices list yields an empty array rather than an error.
                result.Devices?.ForEach(d => items.Add(new TrackerDeviceViewModel(d)));
            }

            return items.ToArray();
        }

        private void AppClient_DeviceDetached(object sender, Guid deviceId)
        {
            // Only the visible Items are searched. If no row has this device id, nothing happens.
            var item = Items?.FirstOrDefault(d => d.Model.DeviceId.Equals(deviceId));
            item?.OnUsersDeleted(UserId);
        }

        /// <summary>
        /// After the base start, the detach handler is removed if AppClient exists.
        /// </summary>
        public override void Start()
        {
            base.Start();
            if (AppClient != null)
            {
                AppClient.DeviceDetached -= AppClient_DeviceDetached;
            }
        }

        public override void Stop()
        { }
    }
}
