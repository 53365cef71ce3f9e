/*
 * Lists zones with their residents and opens a detail page for a chosen zone. GetItemsAsync
 * returns the app-wide App.ResidentsZoneViewModels list when it holds any zone. Otherwise it
 * fetches all zones, sorts them by name, wraps each in a ResidentsZoneViewModel and stores the
 * list in that cache. Search matches the zone name or any resident name.
 */
using Veltelio;
using Veltelio.UnityWebService.Client;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class ResidentsViewModel : BasePagingListViewModel<ResidentsZoneViewModel>
    {
        public override int PageSize { get => 0; }

        public ResidentsViewModel()
        {
            RefreshCommand.Execute(null);
        }

        public ICommand ShowResidentDetailsCommand => new Command<ResidentsZoneViewModel>(async residentsZone =>
       {
           // IsLoading blocks a second tap while the details page is being pushed.
           if (IsLoading == true)
               return;

           IsLoading = true;
           await Navigation.PushAsync(new ResidentsZoneDetailsPage(residentsZone.Model));
           IsLoading = false;

       });

        protected override ResidentsZoneViewModel[] GetFilteredItems(string searchText)
        {
            // A null Residents list or a null resident name counts as no match, through the "==
            // true" comparisons.
            return UnfilteredItems.Where(i =>
                i.Model.Name.Contains(searchText, System.StringComparison.OrdinalIgnoreCase) ||
                i.Model.Residents?.Any(r => r.Name?.Contains(searchText, System.StringComparison.OrdinalIgnoreCase) == true) == true
            ).ToArray();
        }

        protected override async Task<ResidentsZoneViewModel[]> GetItemsAsync()
        {
            var items = new List<ResidentsZoneViewModel>();

            // Once the cache holds a zone, refreshes return the cached list without calling the
            // server, so zone changes on the server are not picked up here.
            if (App.ResidentsZoneViewModels?.Any() == true)
                items = App.ResidentsZoneViewModels;
            else
            {
                var response = await AppClient.GetZonesAsync(CancellationTokenSource.Token).ConfigureAwait(continueOnCapturedContext: false);
                // A null Zones list gives an empty result. That empty list is cached too, so the
                // next refresh fetches again.
                foreach (var zone in response.Zones?.OrderBy(z => z.Name) ?? Enumerable.Empty<SiteZoneDto>())
                    items.Add(new ResidentsZoneViewModel(zone));

                App.ResidentsZoneViewModels = items;
            }
            return items.ToArray();
        }
    }
}
