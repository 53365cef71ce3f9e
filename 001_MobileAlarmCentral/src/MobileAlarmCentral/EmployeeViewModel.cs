using System;
using System.Linq;
using Veltelio.UnityWebService.Client;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Modell som inneholder egenskaper og atferd for hver ansatt i listen over ansatte på autorisasjonssiden
    /// </summary>
    public class EmployeeViewModel : ObservableObject
    {
        /// <summary>
        /// Henter eller angir objektet som relateres til objektet <see cref="EmployeeViewModel"/>
        /// </summary>
        public GetSiteEmployeesResponseItem Model
        {
            get => _model;
            private set
            {
                if (Equals(_model, value))
                    return;
                _model = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Henter eller angir ansattes roller for gjeldende nettsted.
        /// </summary>
        public string Roles
        {
            get => _roles;
            private set
            {
                if (String.Equals(_roles, value))
                    return;
                _roles = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Oppretter en ny forekomst av klassen <see cref="EmployeeViewModel"/>
        /// </summary>
        /// <param name="employee">Ansattes detaljer i form av et objekt som blir retrunert av API-et</param>
        /// <param name="siteId">Id-nummeret som den ansatte hører til</param>
        public EmployeeViewModel(GetSiteEmployeesResponseItem employee, Guid siteId)
        {
            Model = employee;
            // Prefers the active user group of the session on this site and falls back to the
            // primary zone of the site access rights; if neither exists, Roles stays null.
            Roles = Model.ClientSessions?.FirstOrDefault(cs => cs.SiteId.Equals(siteId))?.ActiveUserGroup?.Name ?? Model.SiteAccessRights?.PrimaryZone?.Name;
        }

        private GetSiteEmployeesResponseItem _model;
        private string _roles;
    }
}
