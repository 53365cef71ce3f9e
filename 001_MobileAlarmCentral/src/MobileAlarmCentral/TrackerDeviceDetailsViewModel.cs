/*
 * Shows the details of one tracker device and lets the user assign it to themselves or detach it.
 * The constructor starts a background load of the server details. Both commands call the same
 * GetDetailsAsync afterwards, so the shown location, connected user and ownership flag reflect the
 * change. The commands share the inherited IsLoading flag to ignore taps while an operation is
 * running, and they pass the inherited cancellation token to every server call.
 */
using MobileAlarmCentral.Resx;
using Veltelio;
using Veltelio.UnityWebService.Client;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.InputKit.Shared.Configs;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class TrackerDeviceDetailsViewModel : BaseViewModel
    {
        private TrackerDeviceViewModel _model;
        public TrackerDeviceViewModel Model
        {
            get => _model;
            private set
            {
                // Each private setter raises PropertyChanged only when the value actually changes,
                // so bound views are not refreshed needlessly.
                if (Equals(_model, value))
                {
                    return;
                }

                _model = value;
                OnPropertyChanged();
            }
        }

        private GetDeviceDetailsResponse _deviceDetails;
        public GetDeviceDetailsResponse DeviceDetails
        {
            get => _deviceDetails;
            private set
            {
                if (Equals(_deviceDetails, value))
                {
                    return;
                }

                _deviceDetails = value;
                OnPropertyChanged();
            }
        }

        private string _location;
        public string Location
        {
            get => _location;
            private set
            {
                // Ordinal comparison means a change in letter case alone still counts as a change
                // and is shown.
                if (string.Equals(_location, value, StringComparison.Ordinal))
                {
                    return;
                }

                _location = value;
                OnPropertyChanged();
            }
        }

        private string _connectedUser;
        public string ConnectedUser
        {
            get => _connectedUser;
            private set
            {
                if (string.Equals(_connectedUser, value, StringComparison.Ordinal))
                {
                    return;
                }

                _connectedUser = value;
                OnPropertyChanged();
            }
        }

        private Guid _connectedUserId;
        public Guid ConnectedUserId
        {
            get => _connectedUserId;
            private set
            {
                if (_connectedUserId == value)
                {
                    return;
                }

                _connectedUserId = value;
                OnPropertyChanged();
            }
        }

        private bool _isAttachedToMe;
        public bool IsAttachedToMe
        {
            get => _isAttachedToMe;
            private set
            {
                if (_isAttachedToMe == value)
                {
                    return;
                }

                _isAttachedToMe = value;
                OnPropertyChanged();
            }
        }

        public TrackerDeviceDetailsViewModel(TrackerDeviceViewModel trackerDeviceViewModel)
        {
            Model = trackerDeviceViewModel;

            // The load runs on a thread-pool thread so the constructor returns at once. Any
            // failure is caught inside GetDetailsAsync.
            Task.Run(() => GetDetailsAsync(AppClient.GetWebClient()));
        }

        public Command AssignToUserCommand
        {
            get
            {
                // A new Command is created on each read of the property.
                return new Command(async () => 
                {
                    // If another operation is already running, the tap is ignored.
                    if(IsLoading)
                    {
                        return;
                    }

                    IsLoading = true;

                    // If the device is already equipped by users, the user must confirm
                    // re-registration first. Declining clears IsLoading and stops.
                    if (Model.IsEquippedByUsers)
                    {
                        var okRegister = await DisplayYesNoMessageAsync(AppResources.ConfirmReregistration, AppResources.ConfirmReregistrationMessage, AppResources.YesRegister, AppResources.NoCancel);
                        if (!okRegister)
                        {
                            IsLoading = false;
                            return;
                        }
                    }

                    // Only devices that were assigned from the app are collected. They are shown
                    // in the change prompt and are removed before the new assignment.
                    var assignedDevices = App.AssignedDevices.Where(ad => ad.IsAssignedFromApp).ToList();
                    if (assignedDevices.Any())
                    {
                        var okChange = await DisplayYesNoMessageAsync(AppResources.ConfirmChange, AppResources.ConfirmChangeMessage, AppResources.YesChange, AppResources.NoCancel);
                        if (!okChange)
                        {
                            IsLoading = false;
                            return;
                        }
                    }

                    // One web client is used for every call, including the final refresh. If any
                    // step throws, including a removal, the add or the refresh, only the failure
                    // toast is shown. Removals that finished before the failing step stay in
                    // effect.
                    try
                    {
                        using (var webClient = AppClient.GetWebClient())
                        {
                            foreach (var assignedDevice in assignedDevices)
                            {
                                await AppClient.RemoveDeviceFromUserAsync(webClient, assignedDevice.DeviceId, CancellationTokenSource.Token);
                            }

                            await AppClient.AddDeviceToUserAsync(webClient, Model.Model, CancellationTokenSource.Token);

                            MenuPage.MenuViewModel?.FullUsernameChanged();
                            // Tells the row model that its users changed, passing the current
                            // user's id, so the list entry updates without a reload.
                            Model.OnUsersChanged(UserId);
                            await GetDetailsAsync(webClient);
                            Dialogs.Toast(AppResources.DeviceReregistered);
                        }
                    }
                    catch (Exception)
                    {
                        Dialogs.Toast(AppResources.DeviceCantReregister);
                    }

                    // This runs on both success and failure, because the catch block does not
                    // rethrow.
                    IsLoading = false;
                });
            }
        }

        public Command DetachFromUserCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (IsLoading)
                    {
                        return;
                    }

                    // The confirmation is shown before IsLoading is set, so the busy state covers
                    // only the server calls.
                    var ok = await DisplayYesNoMessageAsync(AppResources.ConfirmDetaching, AppResources.ConfirmDetachingMessage, AppResources.OkRemove, AppResources.Cancel);

                    if (!ok)
                    {
                        return;
                    }

                    IsLoading = true;

                    try
                    {
                        using (var webClient = AppClient.GetWebClient())
                        {
                            // Only this device is removed from the user. Other assignments are
                            // left unchanged.
                            await AppClient.RemoveDeviceFromUserAsync(webClient, Model.Model.DeviceId, CancellationTokenSource.Token);
                            MenuPage.MenuViewModel?.FullUsernameChanged();

                            await GetDetailsAsync(webClient);
                            Dialogs.Toast(AppResources.DeviceReregistered);
                        }
                    }
                    catch (Exception)
                    {
                        Dialogs.Toast(AppResources.DeviceCantReregister);
                    }
                    
                    IsLoading = false;
                });
            }
        }

        /// <summary>
        /// Fetches the device with the "equippedbyuser" expansion and derives the displayed fields
        /// from the response. Any exception is swallowed, so the update stops at the failing step
        /// and nothing is reported to the user.
        /// </summary>
        private async Task GetDetailsAsync(WebClient webClient)
        {
            try
            {
                // ConfigureAwait(false) lets the rest of this method, including the property
                // setters that raise PropertyChanged, continue off the original context.
                DeviceDetails = await webClient.AppDevicesClient.GetDeviceDetailsAsync(Model.Model.DeviceId.ToString(), "equippedbyuser", CancellationTokenSource.Token).ConfigureAwait(false);
                Location = DeviceDetails.Zone?.Name;
                // When nobody equips the device, the localized text for "not registered" is shown
                // instead of a name.
                ConnectedUser = DeviceDetails.EquippedByUser?.Name ?? AppResources.NoRegistered;
                // The comparison yields a nullable bool. The "== true" turns the null case, where
                // no user equips the device, into false.
                IsAttachedToMe = DeviceDetails.EquippedByUser?.UserId.Equals(App.User?.UserId) == true;
            }
            catch (Exception)
            { }
        }
    }
}
