/*
 * The constructor starts reading the server's availability without waiting, and the results arrive
 * later through property change notifications. Both commands go through SetAvailabilityAsync,
 * which lets only one request run at a time. They change the local state only after the server has
 * accepted the change. The chosen picker index sets the away end time, which is sent in UTC and
 * shown in local time.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MobileAlarmCentral.Resx;
using Veltelio.UnityWebService.Client;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// The user's own unavailability: set for a chosen number of minutes or cancelled, kept by the
    /// server (users/self/availability).
    /// </summary>
    public class UnavailableModeViewModel : BaseViewModel
    {
        private bool _isCurrentlyUnavailable;
        public bool IsCurrentlyUnavailable
        {
            get => _isCurrentlyUnavailable;
            set
            {
                // SheduleButtonName is computed from this flag, so it is announced only when the
                // flag actually changes.
                if (ChangeAndNotify(ref _isCurrentlyUnavailable, value, nameof(IsCurrentlyUnavailable)))
                    OnPropertyChanged(nameof(SheduleButtonName));
            }
        }

        private string _unavailableUpTo;
        public string UnavailableUpTo
        {
            get => _unavailableUpTo;
            set => ChangeAndNotify(ref _unavailableUpTo, value, nameof(UnavailableUpTo));
        }

        private int _discreetValueMinutesSelectedIndex;
        /// <summary>
        /// Index i of the page's picker stands for (i + 1) * 10 minutes.
        /// </summary>
        public int DiscreetValueMinutesSelectedIndex
        {
            get => _discreetValueMinutesSelectedIndex;
            set => ChangeAndNotify(ref _discreetValueMinutesSelectedIndex, value, nameof(DiscreetValueMinutesSelectedIndex));
        }

        public string SheduleButtonName => IsCurrentlyUnavailable ? AppResources.Save : AppResources.SetUnavailability;

        public UnavailableModeViewModel()
        {
            // The task is discarded, and UpdateDetailsAsync catches its own errors, so none of
            // them escape the constructor.
            _ = UpdateDetailsAsync();
        }

        /// <summary>
        /// A new command object is built on each read of the property.
        /// </summary>
        public ICommand SelectTypeCommand => new Command<Picker>(picker => picker?.Focus());

        public ICommand SheduleCommand => new Command(async () =>
        {
            // Example: index 2 gives (2 + 1) * 10 = 30 minutes after the current UTC time.
            var awayUntilUtc = DateTime.UtcNow.AddMinutes((DiscreetValueMinutesSelectedIndex + 1) * 10);
            if (!await SetAvailabilityAsync(Availability.Unavailable, awayUntilUtc))
                return;

            UnavailableUpTo = awayUntilUtc.ToLocalTime().ToString(Utils.TimeFormat);
            IsCurrentlyUnavailable = true;
        });

        public ICommand CancelCommand => new Command(async () =>
        {
            if (!await SetAvailabilityAsync(Availability.Available, null))
                return;

            IsCurrentlyUnavailable = false;
            UIUtils.GetLongToast(AppResources.UnavailabilityCanceled);
        });

        /// <summary>
        /// Sends the availability to the server; false when a request already runs or this one
        /// failed, which the user is told.
        /// </summary>
        private async Task<bool> SetAvailabilityAsync(Availability availability, DateTime? awayUntilUtc)
        {
            // A tap while a request is running is ignored and reports false, so the calling
            // command leaves its state as it was.
            if (IsLoading)
                return false;

            IsLoading = true;
            try
            {
                using (var webClient = AppClient.GetWebClient())
                {
                    await webClient.AppUsersClient.SetUserAvailabilityAsync(availability, awayUntilUtc, CancellationTokenSource.Token);
                }
                return true;
            }
            catch (Exception ex)
            {
                BackLog.AddBackLogDebug(ex.ToString());
                DisplayMessage(AppResources.Fail);
                return false;
            }
            finally
            {
                // Reset in finally so that a failed request does not block later ones.
                IsLoading = false;
            }
        }

        /// <summary>
        /// Shows the unavailability the server holds, with its end time when it has one.
        /// </summary>
        private async Task UpdateDetailsAsync()
        {
            // With no client nothing is fetched, and the defaults stay: available, with no end
            // time.
            if (AppClient == null)
                return;

            try
            {
                using (var webClient = AppClient.GetWebClient())
                {
                    var response = await webClient.AppUsersClient.GetUserAvailabilityAsync(CancellationTokenSource.Token);
                    if (response != null)
                    {
                        // A missing end time, or missing settings, leaves UnavailableUpTo null.
                        UnavailableUpTo = response.AvailabilitySettings?.ToUtc?.ToLocalTime().ToString(Utils.TimeFormat);
                        IsCurrentlyUnavailable = !response.IsCurrentlyAvailable;
                    }
                }
            }
            catch (Exception ex)
            {
                BackLog.AddBackLogDebug(ex.ToString());
            }
        }
    }
}
