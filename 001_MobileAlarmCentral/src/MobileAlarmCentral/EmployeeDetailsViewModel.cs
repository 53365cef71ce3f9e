/*
 * Loads and shows the contact details of one employee. The constructor keeps the given employee as
 * Model and starts GetDetailsAsync in the background, so PhoneNumber, Email, GroupsList and the
 * call options arrive later through property change notifications. Each setter also announces the
 * visibility flag that depends on it, so a field stays hidden until a non-empty value is set.
 */
using Veltelio.UnityWebService.Client;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Contains attributes and behaviour for the employee details screen that is shown when a security employee is selected in the security employees screen
    /// </summary>
    public class EmployeeDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Model must be set before the task starts, since GetDetailsAsync reads
        /// Model.Model.UserId; the task is not awaited, so the constructor returns before any data
        /// is loaded.
        /// </summary>
        public EmployeeDetailsViewModel(EmployeeViewModel employee)
        {
            Model = employee;
            // Hent detaljer
            Task.Run(() => GetDetailsAsync());
        }

        public Command CallCommand => new Command(async () => 
        {
            await ShowCallOptions(CallCategory.TwoWaySpeech);
        });

        public EmployeeViewModel Model
        {
            get => _model;
            private set
            {
                if (Equals(_model, value))
                    return;
                _model = value;
                // CallPhoneCommand reads both Model and PhoneNumber and is rebuilt on every get,
                // so announcing it makes bindings fetch a command that uses the new values.
                OnPropertyChanged(nameof(CallPhoneCommand));
                OnPropertyChanged();
            }
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            private set
            {
                if (string.Equals(_phoneNumber, value))
                    return;
                _phoneNumber = value;
                OnPropertyChanged(nameof(IsPhoneNumberVisible));
                OnPropertyChanged(nameof(CallPhoneCommand));
                OnPropertyChanged();
            }
        }

        public string Email
        {
            get => _emailAddress;
            private set
            {
                if (string.Equals(_emailAddress, value))
                    return;
                _emailAddress = value;
                OnPropertyChanged(nameof(IsEmailVisible));
                OnPropertyChanged();
            }
        }

        public string GroupsList
        {
            get => _groupsList;
            private set
            {
                if (string.Equals(_groupsList, value))
                    return;
                _groupsList = value;
                OnPropertyChanged(nameof(IsGroupsListVisible));
                OnPropertyChanged();
            }
        }

        public bool IsPhoneNumberVisible => !string.IsNullOrEmpty(PhoneNumber);
        public bool IsEmailVisible => !string.IsNullOrEmpty(Email);
        public bool IsGroupsListVisible => !string.IsNullOrEmpty(GroupsList);

        public Command CallPhoneCommand => new Command(() => Utils.NativeService.CallNumber(PhoneNumber, Model.Model.Name));

        async Task GetDetailsAsync()
        {
            // Guards against a second concurrent load; a call made while loading returns at once
            // and loads nothing.
            if (IsLoading)
                return;
            IsLoading = true;
            using (var webClient = AppClient.GetWebClient())
            {
                try
                {
                    var resp = await webClient.AppUsersClient.GetUserDetailsAsync("groupmemberships,accessrights,clientsessions", CancellationTokenSource.Token, Model.Model.UserId.ToString()).ConfigureAwait(false);
                    PhoneNumber = resp.PhoneNumber;
                    Email = resp.EmailAddress;
                    var newLine = Environment.NewLine;

                    // Only groups whose SiteRole is Employee are listed, one per line; groups A
                    // (Employee), B (other) and C (Employee) give "A" and "C" on two lines.
                    GroupsList = string.Join(newLine, resp.Groups?.Where(g => g.SiteRole == SiteRole.Employee).Select(g => g.Name));
                }
                catch (Exception)
                {
                }
                // Runs in its own try so call options are still fetched when the details request
                // fails; a failure in either step is dropped silently.
                try
                {
                    var optionsResp = await webClient.AppUsersClient.GetUserSiteActionsAsync(Model.Model.UserId.ToString(), "call", CancellationTokenSource.Token).ConfigureAwait(false);
                    CallOptions = optionsResp.CallOptions;
                    RefreshCallsUI();
                }
                catch (Exception)
                {
                }
            }
            // Cleared after both requests, so a later call can load again.
            IsLoading = false;
        }

        EmployeeViewModel _model;
        string _phoneNumber;
        string _emailAddress;
        string _groupsList;
    }

}
