/*
 * Lets the user pick a site, a role and a tracker device after login, opening a popup page
 * whenever there is more than one option. AssignRoleAndSite loads the user's details and settles
 * on a site code, either from the argument, from a single site, or from the server-sites popup. It
 * then builds the roles for that site, picks one or asks for one, sends the choice to the server
 * and stores the user and the equipped devices in App. AssignTrackerDevice loads tracker devices,
 * picks one or asks for one, and registers it with the user. Each popup is awaited through a
 * TaskCompletionSource field, which the select commands complete with the chosen item and the
 * Popped handler completes with an empty result when the popup closes any other way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Services;
using Veltelio.UnityWebService.Client;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MobileAlarmCentral
{
    public class BaseLoginViewModel : BaseViewModel
    {
        private System.Collections.ObjectModel.ObservableCollection<RoleViewModel> _roles;
        private System.Collections.ObjectModel.ObservableCollection<ServerSiteViewModel> _serverSites;
        private System.Collections.ObjectModel.ObservableCollection<TrackerDeviceViewModel> _trackerDevices;
        /// <summary>
        /// AssignRoleAndSite creates a new one before each roles popup and awaits it. It is
        /// completed by SelectRolePopupCommand with the chosen role, by ClosePopupCommand with
        /// null, or by Instance_Popped with a placeholder role.
        /// </summary>
        public TaskCompletionSource<RoleViewModel> RolesTcs;
        public TaskCompletionSource<ServerSiteViewModel> ServerSitesTcs;
        public TaskCompletionSource<TrackerDeviceViewModel> TrackerDevicesTcs;

        public System.Collections.ObjectModel.ObservableCollection<RoleViewModel> Roles
        {
            get => this._roles;
            set
            {
                if (object.Equals(this.Roles, value))
                    return;
                this._roles = value;
                this.OnPropertyChanged(nameof (Roles));
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ServerSiteViewModel> ServerSites
        {
            get => this._serverSites;
            set
            {
                if (object.Equals(this.ServerSites, value))
                    return;
                this._serverSites = value;
                this.OnPropertyChanged(nameof (ServerSites));
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<TrackerDeviceViewModel> TrackerDevices
        {
            get => this._trackerDevices;
            set
            {
                if (object.Equals(this.TrackerDevices, value))
                    return;
                this._trackerDevices = value;
                // The two visibility properties are computed from TrackerDevices, so bindings only
                // refresh them if they are raised here as well.
                this.OnPropertyChanged(nameof (IsVisibledeviceList));
                this.OnPropertyChanged(nameof (IsVisibledeviceMessage));
                this.OnPropertyChanged(nameof (TrackerDevices));
            }
        }

        public RoleViewModel Role;
        public TrackerDeviceViewModel TrackerDevice;
        private string _sitename;

        public string Sitename
        {
            get => this._sitename;
            set
            {
                if (string.Equals(this._sitename, value, StringComparison.Ordinal))
                    return;
                this._sitename = value;
                this.OnPropertyChanged(nameof (Sitename));
            }
        }

        /// <summary>
        /// A null Role makes both this and IsRoleEmpty false, because the null-propagated bool?
        /// only equals true when a role exists.
        /// </summary>
        public bool IsRoleNotEmpty => !Role?.SiteId.Equals(Guid.Empty) == true;

        /// <summary>
        /// True only for a role whose SiteId is Guid.Empty, such as the placeholder built in
        /// Instance_Popped when the roles popup is dismissed.
        /// </summary>
        public bool IsRoleEmpty => Role?.SiteId.Equals(Guid.Empty) == true;

        public bool IsVisibledeviceList => TrackerDevices?.Count > 0;

        public bool IsVisibledeviceMessage => !IsVisibledeviceList;

        /// <summary>
        /// The handler is attached to the global popup service, so it runs for every popup popped
        /// anywhere; that is why Instance_Popped checks the page type.
        /// </summary>
        public BaseLoginViewModel() =>
            PopupNavigation.Instance.Popped += Instance_Popped;

        /// <summary>
        /// Popped also fires after a select command pops its page, but by then the task is already
        /// completed, so the IsCompleted check keeps the chosen item. A dismissed roles popup
        /// yields a RoleViewModel built with Guid.Empty instead of null, while the other two popups
        /// yield null.
        /// </summary>
        private void Instance_Popped(object sender, PopupNavigationEventArgs e)
        {
            if (e.Page is RolesPopupPage)
            {
                var rolesTcs = this.RolesTcs;
                if (rolesTcs != null && !rolesTcs.Task.IsCompleted)
                {
                    this.RolesTcs.TrySetResult(new RoleViewModel(new UserSiteGroupOption(), Guid.Empty));
                }
            }
            else if (e.Page is ServerSitesPopupPage)
            {
                var serverSitesTcs = this.ServerSitesTcs;
                if (serverSitesTcs != null && !serverSitesTcs.Task.IsCompleted)
                    this.ServerSitesTcs.TrySetResult(null);
            }
            else if (e.Page is TrackerDevicesPopupPage)
            {
                var trackerDevicesTcs = this.TrackerDevicesTcs;
                if (trackerDevicesTcs != null && !trackerDevicesTcs.Task.IsCompleted)
                    this.TrackerDevicesTcs.TrySetResult(null);
            }
        }

        /// <summary>
        /// Each read of a command property builds a new Command. If no role has IsSelected set,
        /// nothing happens and the popup stays open. The result is set before PopAsync so that the
        /// Popped handler finds the task already completed.
        /// </summary>
        [Obsolete]
        public ICommand SelectRolePopupCommand =>
            new Command(async () =>
            {
                if (this.IsBusy)
                    return;
                this.IsBusy = true;
                RoleViewModel role = 
                    this.Roles.FirstOrDefault<RoleViewModel>(r => r.IsSelected);
                if (role != null)
                {
                    try
                    {
                        this.RolesTcs?.TrySetResult(role);
                        await PopupNavigation.Instance.PopAsync();
                    }
                    catch (Exception ex)
                    {
                        BackLog.AddBackLogDebug(ex.ToString());
                    }
                }
                this.IsBusy = false;
            });

        /// <summary>
        /// Works like the role command: the first selected site completes ServerSitesTcs, and only
        /// then is the popup popped.
        /// </summary>
        public ICommand SelectServerSitePopupCommand =>
            new Command(async () =>
            {
                if (this.IsBusy)
                    return;
                this.IsBusy = true;
                ServerSiteViewModel serverSite = 
                    this.ServerSites.FirstOrDefault<ServerSiteViewModel>(r => r.IsSelected);
                if (serverSite != null)
                {
                    try
                    {
                        this.ServerSitesTcs?.TrySetResult(serverSite);
                        await PopupNavigation.Instance.PopAsync();
                    }
                    catch (Exception ex)
                    {
                        BackLog.AddBackLogDebug(ex.ToString());
                    }
                }
                this.IsBusy = false;
            });

        /// <summary>
        /// Works like the role command, for TrackerDevicesTcs.
        /// </summary>
        public ICommand SelectTrackerDevicePopupCommand =>
            new Command(async () =>
            {
                if (this.IsBusy)
                    return;
                this.IsBusy = true;
                TrackerDeviceViewModel trackerDevice =
                    this.TrackerDevices.FirstOrDefault<TrackerDeviceViewModel>(r => r.IsSelected);
                if (trackerDevice != null)
                {
                    try
                    {
                        this.TrackerDevicesTcs?.TrySetResult(trackerDevice);
                        await PopupNavigation.Instance.PopAsync();
                    }
                    catch (Exception ex)
                    {
                        BackLog.AddBackLogDebug(ex.ToString());
                    }
                }
                this.IsBusy = false;
            });

        public ICommand ViewAllTrackerDevicesPopupCommand =>
            new Command(async () =>
            {
                if (this.IsBusy)
                    return;
                this.IsBusy = true;
                // The flag is static, so it outlives this view model; all open popups are then
                // closed, not only the top one.
                MenuViewModel.IsNavigateToDevicesPage = true;
                await PopupNavigation.Instance.PopAllAsync();
                this.IsBusy = false;
            });

        public ICommand ClosePopupCommand =>
            new Command(async () =>
            {
                if (this.IsBusy)
                    return;
                this.IsBusy = true;
                try
                {
                    // Popping first lets Instance_Popped complete RolesTcs with its placeholder,
                    // so the TrySetResult(null) below has no effect on an already completed task.
                    // TrackerDevicesTcs is not set here and is left to the Popped handler.
                    await PopupNavigation.Instance.PopAsync();
                    RolesTcs?.TrySetResult(null);
                    ServerSitesTcs?.TrySetResult(null);
                }
                catch (Exception ex)
                {
                    BackLog.AddBackLogDebug(ex.ToString());
                }
                this.IsBusy = false;
            });

        public async Task AssignRoleAndSite(
          HealthcareClient client,
          CancellationToken cancellationToken,
          bool isForcedPopup,
          Veltelio.WebClient webClient = null,
          string siteCode = null)
        {
            GetUserDetailsResponse user = null;
            // A non-empty siteCode skips the automatic site choice below; an empty one lets the
            // user's site list decide, unless the client receives alarms from multiple locations.
            this.Sitename = siteCode;
            try
            {
                user = await client.GetUserDetailsAsync("sites,equippeddevices",
                  webClient, cancellationToken);
                if (string.IsNullOrEmpty(this.Sitename) &&
                  !client.ReceiveAlarmsFromMultipleLocations)
                {
                    // One site is taken silently. Several sites open the popup, sorted by name.
                    // With zero sites Sitename stays empty and no role can match.
                    if (user.Sites.Count == 1)
                    {
                        this.Sitename = user.Sites.FirstOrDefault<UserSite>()?.Code;
                    }
                    else if (user.Sites.Count > 1)
                    {
                        this.ServerSites = new System.Collections.ObjectModel.
                          ObservableCollection<ServerSiteViewModel>();
                        user.Sites.OrderBy<UserSite, string>(s => s.Name)
                          .ForEach<UserSite>(s => this.ServerSites.Add(new ServerSiteViewModel(s)));
                        ServerSitesPopupPage serverSitesPopupPage = new ServerSitesPopupPage();
                        serverSitesPopupPage.BindingContext = this;
                        this.ServerSitesTcs =
                          new TaskCompletionSource<ServerSiteViewModel>();
                        await PopupNavigation.Instance.PushAsync(serverSitesPopupPage);
                        ServerSiteViewModel serverSiteViewModel = await this.ServerSitesTcs.Task;
                        // Null means the popup was closed without a choice: the method then
                        // returns without updating the server selection or App.User.
                        if (serverSiteViewModel == null)
                            return;
                        this.Sitename = serverSiteViewModel.Model.Code;
                    }
                }
                // Roles come only from sites with group login whose code matches the trimmed
                // Sitename, ignoring case; for example " abc " matches code "ABC". Each group is
                // paired with its site's id.
                IEnumerable<(Guid SiteId, UserSiteGroupOption role)> items = user.Sites.Where<UserSite>(s => s.UseGroupLogin &&
                  s.Groups != null && string.Equals(s.Code, this.Sitename?.Trim(),
                  StringComparison.OrdinalIgnoreCase))?.SelectMany(us => us.Groups?.
                  Select(role => (us.SiteId, role)));
                this.Roles = new System.Collections.ObjectModel.ObservableCollection<
                  RoleViewModel>();
                // Ordering by the IsExpired bool puts roles that are not expired (false) before
                // expired ones, and each group is then sorted by name.
                items.OrderBy<(Guid SiteId, UserSiteGroupOption role), bool>(r => r.role.IsExpired)
                  .ThenBy<(Guid SiteId, UserSiteGroupOption role), string>(r => r.role.Name).ForEach(r => this.Roles.Add(new RoleViewModel(r.role, r.SiteId)));
            }
            catch (Exception ex)
            {
                // Errors are only logged and the flow goes on; user may then be null and Roles may
                // still hold null or the list from an earlier call.
                BackLog.AddBackLogDebug(ex.ToString());
            }
            // No roles clears Role. Exactly one role without isForcedPopup is taken directly.
            // Anything else, including a single role with isForcedPopup, opens the roles popup.
            if (this.Roles == null || !this.Roles.Any<RoleViewModel>())
            {
                this.Role = null;
            }
            else if (this.Roles.Count == 1 && !isForcedPopup)
            {
                this.Role = System.Linq.Enumerable.First<RoleViewModel>(this.Roles);
            }
            else
            {
                RolesPopupPage rolesPopupPage = new RolesPopupPage();
                rolesPopupPage.BindingContext = this;
                this.RolesTcs = new TaskCompletionSource<RoleViewModel>();
                await PopupNavigation.Instance.PushAsync(rolesPopupPage);
                // This can be the chosen role, null from ClosePopupCommand, or the Guid.Empty
                // placeholder from a dismissed popup.
                this.Role = await this.RolesTcs.Task;
            }
            // The site lookup here compares codes exactly, unlike the case-insensitive role
            // filter; if no code matches, or no user was loaded, a null site id is sent.
            await client.UpdateSiteSelectionAsync(webClient, user?.Sites
                .FirstOrDefault<UserSite>(s => s.Code == this.Sitename)?.SiteId,
                this.Role?.RoleId ?? Guid.Empty, cancellationToken);
            // PrimaryZone is cleared even when the user details failed to load.
            App.PrimaryZone = null;
            if (user == null)
                return;
            // App.User is replaced only after a successful load. AssignedDevices is rebuilt as a
            // new list only when EquippedDevices is non-null; otherwise the previous list stays.
            App.User = user;
            if (App.User.EquippedDevices == null)
                return;
            App.AssignedDevices =
              new System.Collections.Generic.List<UserSiteDeviceItem>(App.User.EquippedDevices);
        }

        public async Task AssignTrackerDevice(
          HealthcareClient client,
          CancellationToken cancellationToken,
          bool isForcedPopup,
          Veltelio.WebClient webClient = null)
        {
            try
            {
                // Devices of type "EmployeeTrackers" are fetched in a single request, and no
                // further pages are requested. Any failure is swallowed, and TrackerDevices keeps
                // its earlier value.
                GetDevicesResponse devices = await webClient.AppSitesClient.GetDevicesAsync("EmployeeTrackers", new bool?(false),
                    string.Empty, new int?(1), new int?(100), cancellationToken);
                this.TrackerDevices = new System.Collections.ObjectModel.ObservableCollection<TrackerDeviceViewModel>();
                devices.Devices.ForEach(d => this.TrackerDevices.Add(new TrackerDeviceViewModel(d)));
            }
            catch (Exception ex)
            {
            }
            // The popup is shown even with no devices, where IsVisibledeviceMessage lets the page
            // show its message instead of a list.
            if (this.TrackerDevices == null || !this.TrackerDevices.Any<TrackerDeviceViewModel>())
            {
                TrackerDevicesPopupPage trackerDevicesPopupPage = new TrackerDevicesPopupPage();
                trackerDevicesPopupPage.BindingContext = this;
                this.TrackerDevicesTcs = new TaskCompletionSource<TrackerDeviceViewModel>();
                await PopupNavigation.Instance.PushAsync(trackerDevicesPopupPage);
                this.TrackerDevice = await this.TrackerDevicesTcs.Task;
            }
            else if (this.TrackerDevices.Count == 1 && !isForcedPopup)
            {
                this.TrackerDevice = this.TrackerDevices.First<TrackerDeviceViewModel>();
            }
            else
            {
                TrackerDevicesPopupPage trackerDevicesPopupPage = new TrackerDevicesPopupPage();
                trackerDevicesPopupPage.BindingContext = this;
                this.TrackerDevicesTcs = new TaskCompletionSource<TrackerDeviceViewModel>();
                await PopupNavigation.Instance.PushAsync(trackerDevicesPopupPage);
                this.TrackerDevice = await this.TrackerDevicesTcs.Task;
            }
            // Null means no device was chosen, so nothing is registered.
            if (this.TrackerDevice == null)
                return;
            try
            {
                // ConfigureAwait(false) lets the rest run off the UI thread, and nothing follows;
                // failures are swallowed.
                await client.AddDeviceToUserAsync(webClient, this.TrackerDevice.Model,
                  cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
            }
        }
    }
}
