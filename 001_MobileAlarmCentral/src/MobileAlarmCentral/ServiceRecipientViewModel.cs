/*
 * Builds the resident list shown on the page by merging two sources: recipients from the DORVOVO
 * server for KeyStore.DepartmentId, and zones from AppClient. GetItemsAsync fetches both and
 * stores each on App. It returns first the DORVOVO recipients whose EpjId matches a zone, with
 * zone names written onto them. After those come the zones that match no DORVOVO recipient,
 * wrapped as rows with IsFromUnity set. SortList re-orders the loaded list by the choice from an
 * action sheet. GetFilteredItems searches by name, and Selected opens a detail page chosen by the
 * row's origin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MobileAlarmCentral.Resx;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;


namespace MobileAlarmCentral
{
    public class ServiceRecipientViewModel : BasePagingListViewModel<ServiceRecipientZoneViewModel>
    {
        /// <summary>
        /// Bound to a row tap; it runs Selected.
        /// </summary>
        public AsyncCommand<ServiceRecipientZoneViewModel> SelectServiceRecipient { get; }

        public AsyncCommand SortRecipientsListCommand { get; }

        private ServiceRecipientZoneViewModel previouslySelectedServiceRecipient;

        private ServiceRecipientZoneViewModel selectedServiceRecipient;

        /// <summary>
        /// The setter records the tapped item in previouslySelectedServiceRecipient but leaves the
        /// property null, so the bound view reads back no selection. Because the field stays null,
        /// setting null again returns early without a notification.
        /// </summary>
        public ServiceRecipientZoneViewModel SelectedServiceRecipient
        {
            get => this.selectedServiceRecipient;
            set
            {
                if (Equals(selectedServiceRecipient, value))
                {
                    return;
                }

                previouslySelectedServiceRecipient = value;
                // Reset the property value
                selectedServiceRecipient = null;
                OnPropertyChanged();
            }
        }

        public ServiceRecipientViewModel()
        {
            SortRecipientsListCommand = new AsyncCommand(SortRecipientsList);

            SelectServiceRecipient = new AsyncCommand<ServiceRecipientZoneViewModel>(Selected);
            // Loading starts from the constructor through the base class's RefreshCommand.
            RefreshCommand.Execute(null);
        }

        public override int PageSize => 0;

        protected override async Task<ServiceRecipientZoneViewModel[]> GetItemsAsync()
        {
            var returItems = new List<ServiceRecipientZoneViewModel>();

            // From DORVOVO server
            var residentsFromDorvovo = await FetchDorvovoRecipients();
            // Both fetched lists are kept on App.
            App.ServiceRecipientZoneViewModels = residentsFromDorvovo;

            // From EPJ server    
            var residentsFromPocket = await FetchPocketRecipients();
            App.ResidentsZoneViewModels = residentsFromPocket;

            // Join items that exist in both lists 
            returItems.AddRange(ReturnCommonResidents(residentsFromDorvovo, residentsFromPocket));
            //Filter items that exist in EPJ but not in DORVOVO 
            returItems.AddRange(ReturnUniqueItemsInPocket(residentsFromDorvovo, residentsFromPocket));

            return returItems.ToArray();
        }

        /// <summary>
        /// A zone is kept when its EpjId equals no DORVOVO EpjId. For example, with DORVOVO ids "A"
        /// and "B" and zone ids "B" and "C", only "C" is kept. The name shown is Residents unless
        /// that is exactly "", in which case the zone's Name is used. The row wraps a
        /// ServiceRecipient built by copy with mostly empty arguments, IsFromUnity true and the
        /// zone attached, so Selected opens the zone page for it.
        /// </summary>
        private List<ServiceRecipientZoneViewModel> ReturnUniqueItemsInPocket(List<ServiceRecipientZoneViewModel> residentsFromDorvovo, List<ResidentsZoneViewModel> residentsFromPocket)
        {
            var Recipients = new List<ServiceRecipientZoneViewModel>();
            foreach (var resident in residentsFromPocket.Where(p => residentsFromDorvovo.All(p2 => !(p2.EpjId ?? "").Equals(p.EpjId))))
            {
                string names;
                if(resident.Residents == "")
                {
                    names = resident.Model.Name ?? "";
                }
                else
                {
                    names = resident.Residents ?? "";
                   
                }
                
                var item = new ServiceRecipient().copy(0, null, null, null, null, null, new DateTime(), null, null,resident.Model.Name, names, null, new Guid());
                    var serviceRecipientZoneViewModel = new ServiceRecipientZoneViewModel(item, true, resident.Model);
                    Recipients.Add(serviceRecipientZoneViewModel);

            }

            return Recipients;

        }

        private List<ServiceRecipientZoneViewModel> ReturnCommonResidents(List<ServiceRecipientZoneViewModel> residentsFromDorvovo, List<ResidentsZoneViewModel> residentsFromPocket)
        {
            var results = new List<ServiceRecipientZoneViewModel>();
            foreach(var serviceRecipientZoneViewModel in residentsFromDorvovo)
            {
                // The first zone with an equal EpjId wins. A zone with a null EpjId never matches,
                // because the null-conditional call yields null and falls back to false.
                var item = residentsFromPocket
                   .FirstOrDefault(Residents => Residents.EpjId?.Equals(serviceRecipientZoneViewModel.EpjId ?? "") ?? false);
                
                if (item != null)
                {
                    // The zone's names and id are written onto the DORVOVO model itself before it
                    // is wrapped again with IsFromUnity false and the zone attached.
                    var serviceRecipient = serviceRecipientZoneViewModel.Model;
                    serviceRecipient.FullName = item.Residents ?? "";
                    serviceRecipient.RoomName = item.Model.Name;
                    serviceRecipient.ZoneName = item.Model.Name ?? "";
                    serviceRecipient.zoneid = item.Model.ZoneId;

                    var recipientViewModel = new ServiceRecipientZoneViewModel(serviceRecipient, false, item.Model);
                    results.Add(recipientViewModel);
                }
            }
            return results;
        }



        private async Task<List<ServiceRecipientZoneViewModel>> FetchDorvovoRecipients()
        {
            var residentsFromDorvovo = new List<ServiceRecipientZoneViewModel>();
            var residents = new ServiceRecipient();
            var result = await residents.GetServiceRecipient(KeyStore.DepartmentId).ConfigureAwait(false);
            // A null result from the server gives an empty list rather than an error.
            if (result != null)
            {

                var sortedResult = SortByHealthAndLifeSituation(result);
                foreach (var resident in sortedResult)
                {
                    residentsFromDorvovo.Add(new ServiceRecipientZoneViewModel(resident, false));
                }
            }
            return residentsFromDorvovo;
        }

        private async Task<List<ResidentsZoneViewModel>> FetchPocketRecipients()
        {
            var residentsFromPocket = new List<ResidentsZoneViewModel>();
            // Uses the base class's CancellationTokenSource token. A response with null Zones
            // gives an empty list, and zones are added in name order.
            var allZones = await AppClient.GetZonesAsync(CancellationTokenSource.Token).ConfigureAwait(false);
            if (allZones.Zones == null)
            {
                return residentsFromPocket;
            }
            foreach (var zone in allZones.Zones.OrderBy(z => z.Name))
            {
                residentsFromPocket.Add(new ResidentsZoneViewModel(zone));
            }
            return residentsFromPocket;
        }


        protected override async Task<ServiceRecipientZoneViewModel[]> SortList()
        {
            var healthAndLifeSituation = AppResources.HealthAndLifeSituation;
            var name = AppResources.Name;
            var room = AppResources.Room;
            // The returned string is compared with the same resource strings passed as buttons to
            // choose the sort. The sheet is shown even when there are no items, and in that case
            // an empty array is returned afterwards.
            var answer = await Application.Current.MainPage.DisplayActionSheet(AppResources.ChooseSorting,
                AppResources.Back, null, healthAndLifeSituation, name, room);
            var returItems = new List<ServiceRecipientZoneViewModel>();
            // Sorts the merged list that the page shows; each item keeps its zone.
            if (UnfilteredItems?.Any() == true)
            {

                if (healthAndLifeSituation.Equals(answer))
                {
                    // Items are sorted by their models and then mapped back to their rows through
                    // reference equality on Model. Except then appends every row not yet placed,
                    // in the current order.
                    var initialRecipientArray = UnfilteredItems.Where(m => m.Model.lifeSituation != null).Select(m => m.Model).ToList();
                    // Rows built from a zone alone have no life situation; they follow in their own order.
                    SortByHealthAndLifeSituation(initialRecipientArray).ForEach(i => returItems.Add(UnfilteredItems.First(m => m.Model == i)));
                    returItems.AddRange(UnfilteredItems.Except(returItems));
                }
                else if (name.Equals(answer))
                {
                    var initialRecipientArray = UnfilteredItems.ToList();
                    
                    // OrderBy is stable, so equal names keep their current order; null names come
                    // first under the default comparer. SortByRoom behaves the same way.
                    SortByName(initialRecipientArray).ForEach(i => returItems.Add(i));
                }
                else if (room.Equals(answer))
                {
                    var initialRecipientArray = UnfilteredItems.ToList();
                    SortByRoom(initialRecipientArray).ForEach(i => returItems.Add(i));
                }
                else
                {
                    // Back or dismissing the sheet returns the shown list in the order it was loaded.
                    return UnfilteredItems.ToArray();
                }

                return returItems.ToArray();
            }

            return returItems.ToArray();

               
            


        }



        protected override ServiceRecipientZoneViewModel[] GetFilteredItems(string searchText)
        {
            // Matching is a case-insensitive substring test on Name, done by lowering both sides.
            // Name never returns null because ServiceRecipientZoneViewModel maps a null FullName
            // to "".
            return UnfilteredItems.Where(i => i.Name.ToLower().Contains(searchText.ToLower())).ToArray();
        }

        private async Task SortRecipientsList()
        {
            // Only triggers the base class's SortCommand.
            SortCommand.Execute(null);
        }

        /// <summary>
        /// Groups by exact lifeSituation value and concatenates the groups in this order:
        /// Funksjonsfall, LivetsSisteDager, NyTjenestemottaker, NyKjentFraPause, KompleksAlvorlig,
        /// Kompleks, Stabil, NotApplicable. Order within each group is kept. A value outside these
        /// eight is dropped from the result. The parameter is reassigned to a new list, so the
        /// caller's list is not changed.
        /// </summary>
        private List<ServiceRecipient> SortByHealthAndLifeSituation(List<ServiceRecipient> initialRecipientArray)
        {
            var sick = initialRecipientArray.Where(w => w.lifeSituation.Equals("NyTjenestemottaker")).ToList();
            var condition = initialRecipientArray.Where(w => w.lifeSituation.Equals("Funksjonsfall")).ToList();
            var stabil = initialRecipientArray.Where(w => w.lifeSituation.Equals("Stabil")).ToList();
            var healthCase = initialRecipientArray.Where(w => w.lifeSituation.Equals("Kompleks")).ToList();
            var severlyHealthCase = initialRecipientArray.Where(w => w.lifeSituation.Equals("KompleksAlvorlig")).ToList();
            var newKnownFromPause = initialRecipientArray.Where(w => w.lifeSituation.Equals("NyKjentFraPause")).ToList();
            var terminalCase = initialRecipientArray.Where(w => w.lifeSituation.Equals("LivetsSisteDager")).ToList();
            var notScored = initialRecipientArray.Where(w => w.lifeSituation.Equals("NotApplicable")).ToList();

            initialRecipientArray
                = new List<ServiceRecipient>();

            condition.ForEach(x => initialRecipientArray.Add(x));
            terminalCase.ForEach(x => initialRecipientArray.Add(x));
            sick.ForEach(x => initialRecipientArray.Add(x));
            newKnownFromPause.ForEach(x => initialRecipientArray.Add(x));
            severlyHealthCase.ForEach(x => initialRecipientArray.Add(x));
            healthCase.ForEach(x => initialRecipientArray.Add(x));
            stabil.ForEach(x => initialRecipientArray.Add(x));
            notScored.ForEach(x => initialRecipientArray.Add(x));
            return initialRecipientArray;
        }
        private List<ServiceRecipientZoneViewModel> SortByName(List<ServiceRecipientZoneViewModel> initialRecipientArray)
        {
            initialRecipientArray = new List<ServiceRecipientZoneViewModel>(initialRecipientArray.
                OrderBy(p => p.Model.FullName));

            return initialRecipientArray;
        }
        private List<ServiceRecipientZoneViewModel> SortByRoom(List<ServiceRecipientZoneViewModel> initialRecipientArray)
        {
            initialRecipientArray = new List<ServiceRecipientZoneViewModel>(initialRecipientArray.OrderBy(p => p.Model.RoomName));
            return initialRecipientArray;
        }

        private async Task Selected(ServiceRecipientZoneViewModel serviceRecipientZoneViewModel)
        {
            if (serviceRecipientZoneViewModel == null)
                return;
            // Rows built from a zone alone open the zone details page; the other rows open the
            // recipient detail page with their model.
            if (serviceRecipientZoneViewModel.IsFromUnity)
            {
                await Navigation.PushAsync(new ResidentsZoneDetailsPage(serviceRecipientZoneViewModel.Zone));
            }
            else
            {
                await Navigation.PushAsync(new ServiceRecipientDetailPage(serviceRecipientZoneViewModel.Model));
            }
            
           

        }
    }
}
