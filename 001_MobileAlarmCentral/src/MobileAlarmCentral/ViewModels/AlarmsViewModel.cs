/*
 * Holds the state shown on the alarms screen: the user's unavailability, the lost-connection and
 * low-volume indicators, and the empty-list text and image. OnStart reads the connection state and
 * media volume, subscribes to sound-level changes from AppClient and, when IsSetUnavailableExists,
 * fetches availability in the background; OnStop removes that subscription. Indicator images
 * switch between a red icon and the transparent _imageDummy, which stands for "nothing to report".
 * Every property setter raises PropertyChanged only when the value actually differs.
 */
using System;
using System.Windows.Input;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Veltelio;
using Veltelio.UnityWebService.Client;
using L = MobileAlarmCentral.Resx.AppResources;

namespace MobileAlarmCentral.ViewModels
{
    public class AlarmsViewModel : DiscreetModeViewModel
    {
        /// <summary>
        /// Count 1, max 1: overlapping UpdateDetailsAsync runs are serialised rather than writing
        /// IsCurrentlyUnavailable and UnavailableUpTo at the same time.
        /// </summary>
        private readonly SemaphoreSlim _semaphoreSlim;

        #region Properties

        private bool _isCurrentlyUnavailable;
        public bool IsCurrentlyUnavailable
        {
            get => _isCurrentlyUnavailable;
            set
            {
                if (_isCurrentlyUnavailable == value)
                    return;

                _isCurrentlyUnavailable = value;
                OnPropertyChanged(nameof(IsCurrentlyUnavailable));
            }
        }

        private bool _isNoTcpConnection;
        public bool IsNoTcpConnection
        {
            get => _isNoTcpConnection;
            set
            {
                if (_isNoTcpConnection == value)
                    return;

                _isNoTcpConnection = value;
                OnPropertyChanged(nameof(IsNoTcpConnection));
            }
        }

        private bool _isNoAlarms;
        public bool IsNoAlarms
        {
            get => _isNoAlarms;

            set
            {
                if (_isNoAlarms == value)
                    return;
                _isNoAlarms = value;

                OnPropertyChanged(nameof(IsNoAlarms));
            }
        }

        private string _noActiveAlarmsLabelText;
        public string NoActiveAlarmsLabelText
        {
            get => _noActiveAlarmsLabelText;
            set
            {
                if (string.Equals(_noActiveAlarmsLabelText, value, StringComparison.Ordinal))
                    return;

                _noActiveAlarmsLabelText = value;
                OnPropertyChanged(nameof(NoActiveAlarmsLabelText));
            }
        }

        private string _unavailableUpTo;
        /// <summary>
        /// Local-time text for when the unavailability ends, formatted with Utils.TimeFormat; null
        /// when the server gives no end time.
        /// </summary>
        public string UnavailableUpTo
        {
            get => _unavailableUpTo;

            private set
            {
                if (string.Equals(_unavailableUpTo, value, StringComparison.Ordinal))
                    return;
                _unavailableUpTo = value;

                OnPropertyChanged(nameof(UnavailableUpTo));
            }
        }

        private ImageSource _emptyStateImage;
        public ImageSource EmptyStateImage
        {
            get => _emptyStateImage;
            private set
            {
                if (Equals(_emptyStateImage, value))
                    return;

                _emptyStateImage = value;
                OnPropertyChanged(nameof(EmptyStateImage));
            }
        }

        private FontImageSource _soundImage;
        public FontImageSource SoundImage
        {
            get => _soundImage;
            set
            {
                if (Equals(_soundImage, value))
                    return;

                _soundImage = value;
                OnPropertyChanged(nameof(SoundImage));
            }
        }

        private FontImageSource _networkIssueImage;
        public FontImageSource NetworkIssueImage
        {
            get => _networkIssueImage;
            set
            {
                if (Equals(_networkIssueImage, value))
                    return;

                _networkIssueImage = value;
                OnPropertyChanged(nameof(NetworkIssueImage));
            }
        }

        #endregion

        private ImageSource _loadingEmptyStateImage;
        private ImageSource _noActiveAlarmsEmptyStateImage;
        private FontImageSource _imageSourceVolumeLow;
        private FontImageSource _imageSourceInfo;
        /// <summary>
        /// Transparent icon meaning "no warning"; ShowLowSoundLevelMessageCommand compares
        /// SoundImage against this exact instance.
        /// </summary>
        private FontImageSource _imageDummy;

        public AlarmsViewModel()
        {
            _semaphoreSlim = new SemaphoreSlim(1, 1);

            _loadingEmptyStateImage = ImageSource.FromFile("loading.png");
            _noActiveAlarmsEmptyStateImage = ImageSource.FromFile("empty_state_illustration.png");

            _imageSourceVolumeLow = UIUtils.GetFontImageSource(Icons.FAVolumeSlash, UIUtils.FontAwesomeLight, UIUtils.RedColor, 22);
            _imageSourceInfo = UIUtils.GetFontImageSource(Icons.FOLostConnection, UIUtils.AlertsAlarmsFontString, UIUtils.RedColor, 22);
            _imageDummy = UIUtils.GetFontImageSource(Icons.FOLostConnection, UIUtils.AlertsAlarmsFontString, Color.Transparent, 20);
        }

        /// <summary>
        /// isOnHold picks the finished state (no-active-alarms text and illustration) or the
        /// loading state (retrieving text and loading image); isNoAlarms alone decides visibility.
        /// Example: (true, false) shows the loading image with the retrieving text.
        /// </summary>
        public void UpdateNoAlarmsTextAndImage(bool isNoAlarms, bool isOnHold)
        {
            NoActiveAlarmsLabelText = isOnHold ? L.NoActiveAlarms : L.RetrievingAlarms;
            EmptyStateImage = isOnHold ? _noActiveAlarmsEmptyStateImage : _loadingEmptyStateImage;
            IsNoAlarms = isNoAlarms;
        }

        #region Commands

        public ICommand CancelUnavailabilityCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // IsLoading guards against a second tap while the request runs; it is cleared
                    // after the try whether the call succeeded or threw.
                    if (IsLoading)
                        return;

                    IsLoading = true;

                    try
                    {
                        using (var webClient = AppClient.GetWebClient())
                        {
                            await webClient.AppUsersClient.SetUserAvailabilityAsync(Availability.Available, null, CancellationTokenSource.Token);
                            // Set only after the server call returns, so a failed request leaves
                            // the flag unchanged and shows no toast.
                            IsCurrentlyUnavailable = false;
                        }

                        UIUtils.GetLongToast(L.UnavailabilityCanceled);
                    }
                    catch (Exception) { }

                    IsLoading = false;
                });
            }
        }

        public ICommand ShowLowSoundLevelMessageCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Tapping the placeholder does nothing, since that reference means the volume
                    // is not low.
                    if (SoundImage == _imageDummy)
                        return;

                    // With no pending native jobs the low media level message is shown; otherwise
                    // the user is asked about discreet mode, and confirming executes CancelCommand
                    // with true.
                    if (Utils.NativeService.PendingJobsCount() == 0)
                        DisplayMessage(L.MediaLevelIsLow, L.MediaLevelIsLowText);
                    else
                    {
                        var isSetDiscreetMode = await DisplayYesNoMessageAsync(L.DiscreetModeIsActive, L.DiscreetModeIsActiveText, L.DiscreetModeDeactivate, L.OK);
                        if (isSetDiscreetMode)
                            CancelCommand.Execute(true);
                    }
                });
            }
        }

        #endregion

        private async Task UpdateDetailsAsync(CancellationToken cancellationToken)
        {
            var isSemaphoreAcquired = false;
            try
            {
                using (var wcAppUsers = AppClient.GetWebClient())
                {
                    // The client is created before waiting, and the wait happens inside the using
                    // block; if WaitAsync is cancelled or throws, isSemaphoreAcquired stays false
                    // and finally does not release a slot it never took.
                    await _semaphoreSlim.WaitAsync(cancellationToken).ConfigureAwait(false);
                    isSemaphoreAcquired = true;

                    var getResponse = await wcAppUsers.AppUsersClient.GetUserAvailabilityAsync(cancellationToken).ConfigureAwait(false);
                    if (getResponse != null)
                    {
                        IsCurrentlyUnavailable = !getResponse.IsCurrentlyAvailable;
                        // Example: with ToUtc present it is converted to device-local time and
                        // formatted; with AvailabilitySettings or ToUtc null the chain yields null
                        // and UnavailableUpTo becomes null.
                        UnavailableUpTo = getResponse.AvailabilitySettings?.ToUtc?.ToLocalTime().ToString(Utils.TimeFormat);
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                if (isSemaphoreAcquired)
                    _semaphoreSlim?.Release();
            }
        }

        #region Listeners

        /// <summary>
        /// Raised by AppClient after OnStart subscribes; e.IsLow true shows the red low-volume
        /// icon, false swaps in the placeholder.
        /// </summary>
        private void OnSoundLevelChangedHandler(object sender, SoundLevelChangedEventArgs e)
        {
            SoundImage = e.IsLow
                ? _imageSourceVolumeLow
                : _imageDummy;
        }

        /// <summary>
        /// IsNoTcpConnection and NetworkIssueImage always change together here.
        /// </summary>
        public void OnTcpConnected(bool isConnected)
        {
            IsNoTcpConnection = !isConnected;
            NetworkIssueImage = isConnected
                ? _imageDummy
                : _imageSourceInfo;
        }

        #endregion

        public void OnStart(CancellationToken cancellationToken)
        {
            var isConnected = HealthcareClient.IsConnected;
            if (!isConnected)
            {
                // While disconnected, the indicators change only once TcpFailCounter reaches 3;
                // with fewer failures they keep their previous values.
                if (HealthcareClient.TcpFailCounter >= 3)
                    OnTcpConnected(isConnected);
            }
            else
            {
                OnTcpConnected(isConnected);

                // The fetch runs on a thread-pool task and is not awaited, so OnStart returns
                // before the availability properties update.
                if (IsSetUnavailableExists)
                    Task.Run(() => UpdateDetailsAsync(cancellationToken));
            }

            // At or above 0.3 the icon is hidden; for example 0.25 shows the low-volume icon and
            // 0.3 does not.
            SoundImage = MediaUtils.GetMediaVolumePercentage() >= 0.3m
                ? _imageDummy
                : _imageSourceVolumeLow;

            // Each OnStart adds one subscription and each OnStop removes one, so the two calls are
            // meant to pair.
            if (AppClient != null)
                AppClient.SoundLevelChanged += OnSoundLevelChangedHandler;
        }

        public void OnStop()
        {
            if (AppClient != null)
                AppClient.SoundLevelChanged -= OnSoundLevelChangedHandler;
        }
    }
}
