/*
 * Builds and maintains the app's side menu and header. Init fills MenuItems from feature flags and
 * settings and marks the item for the page being shown. The header properties read the current
 * user, login and assigned devices from App. ChooseRoleCommand reassigns role and site, saves the
 * new role name to the stored Login row and refreshes the header through FullUsernameChanged.
 * LogOffCommand sends logoff telemetry and goes to the login page. Both commands share IsLoading
 * to reject a second tap while one is running.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using MobileAlarmCentral.Resx;
using Newtonsoft.Json;
using Veltelio;
using Veltelio.UnityWebService.Client;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Acr.UserDialogs;
using Microsoft.AppCenter;

namespace MobileAlarmCentral
{
    public class MenuViewModel : BaseLoginViewModel
    {
        #region Fields
        
        private ObservableCollection<MasterPageItem> menuItems;
        /// <summary>
        /// A one-shot request read by the next constructed MenuViewModel to open the devices page
        /// instead of the alarms page; the constructor resets it to false.
        /// </summary>
        public static bool IsNavigateToDevicesPage;

        

        #endregion

        #region Properties
        
        public ObservableCollection<MasterPageItem> MenuItems
        {
            get => menuItems;
            set
            {
                if (Equals(menuItems, value))
                    return;

                menuItems = value;

                OnPropertyChanged();
            }
        }

        public string FullUserName => App.User?.Name;


        public string RoleName => App.Login?.RoleName;


        public string EquippedDeviceName
        {
            get
            {
                // When trackers cannot be equipped the name is empty, which also makes
                // IsEquippedDeviceNameVisible false.
                if (!IsCanEquipTrackerInApi)
                    return string.Empty;

                var name = AppResources.NoEmployeeButtonRegistered;
                // Ordering by IsAssignedFromApp descending puts devices assigned from the app
                // first (true sorts above false), so one of those is named when present.
                var equippedDevice = App.AssignedDevices.OrderByDescending(ad => ad.IsAssignedFromApp).FirstOrDefault();
                if (equippedDevice != null)
                {
                    var nbrOfConnectionAssignedDevice = App.AssignedDevices.Count();
                    // The suffix counts the other devices: with three assigned devices the text is
                    // "Name +2", and with one it is just the name.
                    name = equippedDevice.Name + (nbrOfConnectionAssignedDevice > 1 ? string.Format(" +{0}", (nbrOfConnectionAssignedDevice - 1)) : string.Empty);
                }

                return name;
            }
        }

        #endregion

        #region Computed properties
        public string Initials => StringUtils.ExtractInitialsFromName(FullUserName);

        public bool IsRoleNameVisible => !string.IsNullOrEmpty(RoleName);

        public bool IsEquippedDeviceNameVisible => !string.IsNullOrEmpty(EquippedDeviceName);
        #endregion

        public MenuViewModel()
        {
            Init(IsNavigateToDevicesPage ? typeof(DevicesTabbedPage) : typeof(AlarmsPage));
            IsNavigateToDevicesPage = false;
        }

        #region Commands

        /// <summary>
        /// Each read of this property creates a new Command, so the IsLoading check, not the
        /// command instance, is what stops overlapping runs.
        /// </summary>
        public ICommand ChooseRoleCommand => new Command(async () =>
        {
            if (IsLoading)
                return;

            IsLoading = true;

            try
            {
                using (var webClient = AppClient.GetWebClient())
                {
                    // Passes the site of the current token; the resulting role is read afterwards
                    // through IsRoleNotEmpty and Role.
                    await AssignRoleAndSite(AppClient, CancellationToken.None, true, webClient, App.Token.Site);
                }

                if (IsRoleNotEmpty)
                {
                    // Only the first stored Login row is updated. If none exists, the new role is
                    // not saved and the header is not refreshed.
                    var login = await DbHelper.Connection.Table<Login>().FirstOrDefaultAsync();
                    if (login != null)
                    {
                        login.RoleName = Role.Name;
                        await DbHelper.Connection.UpdateAsync(login);
                        App.Login = login;
                        FullUsernameChanged();
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including one from the database update, is shown as a message with
                // an empty title; the finally block always clears IsLoading.
                DisplayMessage(string.Empty, e.Message);
            }
            finally
            {
                IsLoading = false;
            }
        });

        public ICommand LogOffCommand => new Command(async () =>
        {
            if (IsLoading)
                return;

            // A null or empty server path turns the flag off. Init reads the same flag to choose
            // between the service recipients and residents menu entries.
            if (string.IsNullOrEmpty(KeyStore.ServerPath))
                KeyStore.DorvovoLoginActive = false;
            else
                KeyStore.DorvovoLoginActive = true;

            try
            {
                // IsLoading is set inside the try, so the finally clears it even if navigation
                // throws.
                IsLoading = true;

                // Telemetry is awaited before navigation; a failure there is only logged, so the
                // navigation to login still happens.
                try
                {
                    await Task.Run(async () => await App.Client.CreatePageViewTelemetryAsync(GetType().ToString(), App.TelemetryUri, "User has clicked Logoff", TraceSeverity.Info));
                }
                catch (Exception e)
                {
                    BackLog.AddBackLogDebug(GetType().ToString() + ": " + e.Message);
                }
                BackLog.AddBackLogDebug(GetType().ToString() + ": [" + App.TelemetryUri + "] User has clicked Logoff");

                App.NavigateToLogin(false);
            }
            finally
            {
                IsLoading = false;
            }
        });

        #endregion
        
        #region Methods

        /// <summary>
        /// Rebuilds the menu from scratch on each call, so items whose flags have turned off
        /// disappear. Alarm overview, settings and help are always present; the others depend on
        /// feature flags, KeyStore.DorvovoLoginActive and the discreet-mode preference.
        /// </summary>
        public void Init(Type targetType, bool isForced = false)
        {
            MenuItems = new ObservableCollection<MasterPageItem>();

            MenuItems.Add(new MasterPageItem
            {
                Title = AppResources.AlarmOverview, IconSource = Icons.FABell, TargetType = typeof(AlarmsPage),
                IsSeparatorVisible = true
            });
            if (IsHistoryExists)
            {
                MenuItems.Add(new MasterPageItem
                {
                    Title = AppResources.AlarmHistory, IconSource = Icons.FAClock,
                    TargetType = typeof(AlarmsHistoryPage)
                });
            }
            
            if (KeyStore.DorvovoLoginActive)
            {
                MenuItems.Add(new MasterPageItem
                {
                    Title = AppResources.ServiceRecipients, IconSource = Icons.FAUser, TargetType = typeof(ServiceRecipientPage)
                });
            }
            else
            {
                MenuItems.Add(new MasterPageItem
                {
                    Title = AppResources.Residents, IconSource = Icons.FAUser, TargetType = typeof(ResidentsPage)
                });
            }

            if (IsPositioningExists)
            {
                MenuItems.Add(new MasterPageItem
                {
                    Title = AppResources.FindPosition, IconSource = Icons.FAMapMarkerAlt, TargetType = typeof(PositioningTabbedPage)
                });
            }

            if (IsEmployeesListingExists)
            {
                MenuItems.Add(new MasterPageItem
                {
                    Title = AppResources.Employees, IconSource = Icons.FAHospitalUser, TargetType = typeof(EmployeesPage)
                });
            }

            if (IsCanEquipTrackerInApi)
            {
                MenuItems.Add(new MasterPageItem
                {
                    Title = AppResources.Device, IconSource = Icons.FAWatchCalculator, TargetType = typeof(DevicesTabbedPage)
                });
            }

            // Separator rule: among discreet mode, set unavailability and settings, only the first
            // one shown carries IsSeparatorVisible. For example, with discreet mode off and
            // unavailability on, it is the unavailability item.
            var isDiscreetMode = Preferences.Get(Utils.SharedPrefsSettingsDiscreet, false);
            if (isDiscreetMode)
            {
                MenuItems.Add(new MasterPageItem
                {
                    Title = AppResources.DiscreetMode, IconSource = Icons.FAVolumeMute, TargetType = typeof(DiscreetModePage), IsSeparatorVisible = true
                });
            }

            if (IsSetUnavailableExists)
            {
                MenuItems.Add(new MasterPageItem
                {
                    Title = AppResources.SetUnavailability, IconSource = Icons.FABan, TargetType = typeof(UnavailableModePage), IsSeparatorVisible = !isDiscreetMode
                });
            }

            MenuItems.Add(new MasterPageItem
            {
                Title = AppResources.Settings, IconSource = Icons.FACog, TargetType = typeof(SettingsPage),
                IsSeparatorVisible = !IsSetUnavailableExists && !isDiscreetMode
            });

            MenuItems.Add(new MasterPageItem
                { Title = AppResources.Help, IconSource = Icons.FAQuestionCircle, TargetType = typeof(HelpPage) });
            

            // Selects the first item whose page type matches. If none matches, e.g.
            // DevicesTabbedPage while trackers cannot be equipped, no item is marked selected.
            var menuSelected = MenuItems.Where(mi => mi.TargetType.Equals(targetType)).FirstOrDefault();
            if (menuSelected != null)
            {
                menuSelected.IsSelected = true;
                menuSelected.IsForced = isForced;
            }

            // Raised again because the setter notified while the new collection was still empty.
            OnPropertyChanged(nameof(MenuItems));
        }

        /// <summary>
        /// Call after App.User, App.Login or the assigned devices change so the bound header text
        /// refreshes.
        /// </summary>
        public void FullUsernameChanged()
        {
            OnPropertyChanged(nameof(FullUserName));
            OnPropertyChanged(nameof(Initials));
            OnPropertyChanged(nameof(RoleName));
            OnPropertyChanged(nameof(EquippedDeviceName));
        }

        #endregion
    }
}
