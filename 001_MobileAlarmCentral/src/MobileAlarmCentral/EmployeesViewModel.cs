using System.Windows.Input;
using System.Linq;
using System.Collections.Generic;
using Veltelio.UnityWebService.Client;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Modell som inneholder egenskaper og atferd for de ansatte på autorisasjonssiden
    /// </summary>
    public class EmployeesViewModel : BasePagingListViewModel<EmployeeViewModel>
    {
        #region Konstruktør
        public EmployeesViewModel()
        {
            // Loading starts as soon as the view model is built, before any page is bound to it.
            RefreshCommand.Execute(null);
        }
        #endregion

        #region Kommandoer
        public ICommand ShowEmployeeDetailsCommand => new Command<EmployeeViewModel>(async (employeeViewModel) =>
        {
            // Stops a double tap from pushing two detail pages while the first push is still
            // running.
            if (IsLoading)
                return;
            IsLoading = true;
            await Navigation.PushAsync(new EmployeeDetailsPage(new EmployeeDetailsViewModel(employeeViewModel)));
            IsLoading = false;
        });
        #endregion

        #region Forretningslogikk

        /// <summary>
        /// Returnerer element filtrert av søketeksten som brukes
        /// </summary>
        protected override EmployeeViewModel[] GetFilteredItems(string searchText)
        {
            // The match is a case-insensitive substring of the name only, so "ann" matches
            // "Johanne"; a null Name would throw here.
            return UnfilteredItems.Where(i => i.Model.Name.Contains(searchText, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        /// <summary>
        /// Henter elementene som skal vises i
        /// grensesnittet
        /// </summary>
        protected override async Task<EmployeeViewModel[]> GetItemsAsync()
        {
            var items = new List<EmployeeViewModel>();
            // Fetches one page of site employees; CurrentPageNumber and PageSize come from the
            // paging base class.
            var employeesResponse = await AppClient.GetSiteEmployeesAsync(CurrentPageNumber, PageSize, CancellationTokenSource.Token).ConfigureAwait(false);
            employeesResponse.Items.ForEach(se => {
            });

            // Get all employees that has a client session on this site
            employeesResponse.Items.Where(i => i.ClientSessions.Any(cs => cs.SiteId.Equals(SiteId))).ForEach(se => items.Add(new EmployeeViewModel(se, SiteId)));
            
            return items.ToArray();
        }
        #endregion
    }
}
