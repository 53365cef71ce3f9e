/*
 * Lists site employees in pages of 100, sorted by name, filters them by name text and opens the
 * position page for a chosen employee. The constructor starts the first load through the base
 * RefreshCommand, which calls GetItemsAsync for CurrentPageNumber. Searching calls
 * GetFilteredItems over the items already loaded.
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
    public class PositioningEmployeesViewModel : BasePagingListViewModel<GetSiteEmployeesResponseItem>
    {
        #region Properties
        public override int PageSize => 100;
        #endregion
        
        #region Constructor
        public PositioningEmployeesViewModel()
        {
            RefreshCommand.Execute(null);
        }
        #endregion

        #region Commands
        public ICommand FindEmployeePositionCommand => new Command<GetSiteEmployeesResponseItem>(async employeeEntry =>
        {
            if (IsBusy)
                return;

            // IsBusy stays true until the pushed page has been awaited, so repeated taps during
            // navigation are ignored.
            IsBusy = true;
            
            // IPS V2 - send userId
            var userItem = new EventUserDto()
            {
                UserId = employeeEntry.UserId,
                Name = employeeEntry.Name
            };
            await Navigation.PushAsync(new PositioningUserItemPage(userItem, false, TriggerComponent.employee));
            
            IsBusy = false;
        });
        #endregion
        
        #region Utility methods

        protected override GetSiteEmployeesResponseItem[] GetFilteredItems(string searchText)
        {
            // A case-insensitive substring match on Name, e.g. "ann" matches "Hanna".
            return UnfilteredItems.Where(d =>
                d.Name.Contains(searchText, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        protected override async Task<GetSiteEmployeesResponseItem[]> GetItemsAsync()
        {
           

            var items = new List<GetSiteEmployeesResponseItem>();

            using (var webClient = AppClient.GetWebClient())
            {
                var clientTypes = new List<ClientType> { ClientType.HealthCare };
                var siteEmployees = await webClient.AppUsersClient.GetSiteEmployeesAsync(string.Empty,CurrentPageNumber, PageSize,  clientTypes, CancellationToken.None);

                // Sorting applies within the fetched page only, not across pages.
                items.AddRange(siteEmployees.Items.OrderBy(d => d.Name));
            }
            

            return items.ToArray();
        }
        #endregion
    }
}
