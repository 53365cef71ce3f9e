/*
 * Lists trackable devices in pages of 100, sorted by name within each page, filters them by name
 * and opens the position page for a chosen device. The constructor starts the first load through
 * the base RefreshCommand, which uses GetItemsAsync. Search uses GetFilteredItems over the loaded
 * items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Veltelio;
using Veltelio.UnityWebService.Client;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class PositioningEquipmentViewModel : BasePagingListViewModel<DeviceEntry>
    {
        #region Properties
        public override int PageSize => 100;
        #endregion
        
        #region Constructor
        public PositioningEquipmentViewModel()
        {
            RefreshCommand.Execute(null);
        }
        #endregion

        #region Commands
        public ICommand FindDevicePositionCommand => new Command<DeviceEntry>(async deviceEntry =>
        {
            if (IsBusy)
                return;

            // IsBusy blocks repeated taps until the navigation push completes.
            IsBusy = true;
            
            await Navigation.PushAsync(new PositioningEquipmentItemPage(deviceEntry));
            
            IsBusy = false;
        });
        #endregion
        
        #region Utility methods

        protected override DeviceEntry[] GetFilteredItems(string searchText)
        {
            return UnfilteredItems.Where(d =>
                d.Name.Contains(searchText, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        protected override async Task<DeviceEntry[]> GetItemsAsync()
        {
           

            var items = new List<DeviceEntry>();
            using (var webClient = AppClient.GetWebClient())
            {
                // The call goes through AppClient with the created web client passed in; that
                // client is disposed once the page has been read.
                var devices = await AppClient.GetTrackableDevicesAsync(webClient, CurrentPageNumber, PageSize, CancellationToken.None);
                items.AddRange(devices.Devices.OrderBy(d => d.Name));
            }

            return items.ToArray();
        }
        #endregion
    }
}
