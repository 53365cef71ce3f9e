/*
 * Loads site residents from the web service one page at a time and lets the user search them and
 * open a positioning page for one of them. The constructor runs the inherited refresh command, so
 * loading starts as soon as the view model exists. Each page is requested with CurrentPageNumber
 * and PageSize and sorted by name. Search only matches against items that are already loaded.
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
    public class PositioningResidentsViewModel : BasePagingListViewModel<GetSiteResidentsResponseItem>
    {
        /// <summary>
        /// Sent to the server as the page size, so each request asks for at most 100 residents.
        /// </summary>
        public override int PageSize { get => 100; }

        public PositioningResidentsViewModel()
        {
            RefreshCommand.Execute(null);
        }

        public ICommand FindResidentPositionCommand => new Command<GetSiteResidentsResponseItem>(async residentEntry =>
       {
           // The IsBusy guard drops taps that arrive while a page push is still running, so a
           // quick double tap does not push two positioning pages.
           if (IsBusy)
               return;

           IsBusy = true;
           await Navigation.PushAsync(new PositioningUserItemPage(
               user: new EventUserDto() { UserId = residentEntry.UserId, Name = residentEntry.Name },
               isResident: true,
               TriggerComponent.resident
               ), true
           );
           IsBusy = false;
       });

        protected override GetSiteResidentsResponseItem[] GetFilteredItems(string searchText)
        {
            return UnfilteredItems.Where(d => d.Name.Contains(searchText, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        protected override async Task<GetSiteResidentsResponseItem[]> GetItemsAsync()
        {
            var items = new List<GetSiteResidentsResponseItem>();

            using (var webClient = AppClient.GetWebClient())
            {
                var response = await webClient.AppUsersClient.GetSiteResidentsAsync(string.Empty, CurrentPageNumber, PageSize, string.Empty, CancellationToken.None);
                // Sorting is done per page, so names are ordered within each page of 100 but not
                // across pages.
                items.AddRange(response.Items.OrderBy(r => r.Name));
            }

            return items.ToArray();
        }       
    }
}
