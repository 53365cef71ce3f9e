using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Veltelio.UnityWebService.Client;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Base of the screen view models: busy flags, navigation and messages on the current page, the
    /// signed-in user's rights, help articles and the call options of the shown person or place.
    /// </summary>
    public class BaseViewModel : ObservableObject
    {
        #region Busy state

        private bool _isLoading;

        /// <summary>
        /// Set while a command or load runs; commands return at once while it is set.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading == value)
                    return;

                _isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }

        private bool _isBusy;

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (_isBusy == value)
                    return;

                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        private bool _isError;

        public bool IsError
        {
            get => _isError;
            set
            {
                if (_isError == value)
                    return;

                _isError = value;
                OnPropertyChanged(nameof(IsError));
            }
        }

        /// <summary>
        /// Sets the field and raises the change only when the value differs. Returns whether it
        /// changed.
        /// </summary>
        protected bool ChangeAndNotify<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        #endregion

        #region Lifecycle

        /// <summary>
        /// Cancelled by Stop, so waits and loads started for the shown page end when it goes away;
        /// Start gives a fresh one when the page comes back.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource { get; private set; } = new CancellationTokenSource();

        /// <summary>
        /// Called by the page when it appears.
        /// </summary>
        public virtual void Start()
        {
            if (CancellationTokenSource.IsCancelled())
                CancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Called by the page when it disappears.
        /// </summary>
        public virtual void Stop()
        {
            CancellationTokenSource?.Cancel();
        }

        #endregion

        #region App services

        /// <summary>
        /// The signed-in alarm client; null before sign-in.
        /// </summary>
        public HealthcareClient AppClient => App.Client;

        public IUserDialogs Dialogs => UserDialogs.Instance;

        /// <summary>
        /// Navigation of the page on top: the newest modal page when one is shown, otherwise the
        /// flyout's detail page, otherwise the main page.
        /// </summary>
        public INavigation Navigation
        {
            get
            {
                var mainPage = Application.Current?.MainPage;
                if (mainPage == null)
                    return null;

                var modalPage = mainPage.Navigation.ModalStack.LastOrDefault();
                if (modalPage != null)
                    return modalPage.Navigation;

                if (mainPage is FlyoutPage flyoutPage)
                    return flyoutPage.Detail.Navigation;

                return mainPage.Navigation;
            }
        }

        /// <summary>
        /// Shows a message with an OK button and returns before it is dismissed; callable from any
        /// thread.
        /// </summary>
        public void DisplayMessage(string message)
        {
            DisplayMessage(null, message);
        }

        /// <summary>
        /// A null okButton shows the localized OK text.
        /// </summary>
        public void DisplayMessage(string title, string message, string okButton = null)
        {
            Application.Current.MainPage.DisplayMessage(title, message, okButton);
        }

        /// <summary>
        /// True when the user taps the affirmation button. Runs on the main thread.
        /// </summary>
        public Task<bool> DisplayYesNoMessageAsync(string title, string message, string affirmationText, string negationText)
        {
            return Device.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayYesNoMessageAsync(title, message, affirmationText, negationText));
        }

        #endregion

        #region Rights of the signed-in user

        /// <summary>
        /// The rights are the ones stored with the login at sign-in; they are all false before it.
        /// </summary>
        public bool IsResidentsPositioningExists => App.Login?.CanLocalize ?? false;

        public bool IsEmployeesPositioningExists => App.Login?.ReadResident ?? false;

        /// <summary>
        /// Devices can be found when the site had trackable devices at sign-in.
        /// </summary>
        public bool IsDevicePositioningExists => App.Login?.AssignedDevicesAvailable ?? false;

        public bool IsPositioningExists => IsResidentsPositioningExists || IsEmployeesPositioningExists || IsDevicePositioningExists;

        public bool IsEmployeesListingExists => App.Login?.CanList ?? false;

        public bool IsCanEquipTrackerInApi => App.Login?.EquipTrackers ?? false;

        public bool IsReportGeoPosition => App.Login?.ReportGeoPosition ?? false;

        /// <summary>
        /// Alarm history and unavailability need a server newer than the Development level.
        /// </summary>
        public bool IsHistoryExists => App.Login?.ServerIsUp ?? false;

        public bool IsSetUnavailableExists => App.Login?.ServerIsUp ?? false;

        public Guid SiteId => App.Login?.SiteId ?? Guid.Empty;

        public Guid UserId => App.User?.UserId ?? Guid.Empty;

        #endregion

        #region Help

        /// <summary>
        /// Font size of the small info icons next to settings.
        /// </summary>
        public double InfoIconFontSize => Device.GetNamedSize(NamedSize.Large, typeof(Label));

        /// <summary>
        /// Opens a help article from the help index.
        /// </summary>
        public ICommand ShowHelpArticleCommand => new Command<HelpArticle>(async (helpArticle) =>
        {
            if (helpArticle == null || IsLoading)
                return;

            IsLoading = true;
            await Navigation.PushAsync(new HelpWebViewPage(new BaseWebViewViewModel(helpArticle.HtmlPage)) { Title = helpArticle.Title });
            IsLoading = false;
        });

        /// <summary>
        /// Opens the first help article whose metadata holds the tag, for example "login"; case is
        /// ignored. Nothing happens when no article has it.
        /// </summary>
        public ICommand ShowHelpArticleByTagCommand => new Command<string>((tag) =>
        {
            var helpArticle = Utils.HelpArticles?.FirstOrDefault(ha => ha.Metadata?.Any(m => string.Equals(m, tag, StringComparison.OrdinalIgnoreCase)) == true);
            ShowHelpArticleCommand.Execute(helpArticle);
        });

        #endregion

        #region Calls

        private ICollection<CallOption> _callOptions;

        /// <summary>
        /// How the shown alarm, person or place can be called. RefreshCallsUI updates the buttons
        /// after a change.
        /// </summary>
        public ICollection<CallOption> CallOptions
        {
            get => _callOptions;
            set
            {
                if (Equals(_callOptions, value))
                    return;

                _callOptions = value;
                OnPropertyChanged(nameof(CallOptions));
            }
        }

        public bool IsCallVisible => CallOptions?.Any(co => co.Categories?.Contains(CallCategory.TwoWaySpeech) == true) == true;

        /// <summary>
        /// Supervision needs an option whose target can send video.
        /// </summary>
        public bool IsSupervisionVisible => CallOptions?.Any(co => co.TargetCanSendVideo == true) == true;

        public void RefreshCallsUI()
        {
            OnPropertyChanged(nameof(IsCallVisible));
            OnPropertyChanged(nameof(IsSupervisionVisible));
        }

        public string CallText => Resx.AppResources.Call;

        /// <summary>
        /// Opens the live video of the first option whose target can send video. A view model
        /// that must know of it overrides this and calls the base command.
        /// </summary>
        public virtual ICommand SupervisionCommand => new Command(async () =>
        {
            var callOption = CallOptions?.FirstOrDefault(co => co.TargetCanSendVideo);
            if (callOption == null || IsLoading)
                return;

            IsLoading = true;
            await Navigation.PushAsync(new DigitalSupervisionPage(this, callOption));
            IsLoading = false;
        });

        /// <summary>
        /// Loads the call options of a zone. Errors reach the caller.
        /// </summary>
        public async Task GetCallOptionsAsync(Veltelio.WebClient webClient, Guid zoneId)
        {
            CallOptions = await webClient.AppZonesClient.GetCallOptionsAsync(zoneId, CancellationTokenSource.Token).ConfigureAwait(false);
            RefreshCallsUI();
        }

        /// <summary>
        /// Calls with an option of the category; with more than one the user picks it from a list.
        /// A direct option dials its number from this phone. Any other goes through the app over
        /// SIP when this phone is registered on the SIP server, and the call page opens; otherwise
        /// the server sets it up and rings this phone's number from the basic setup. eventId ties
        /// the call to an alarm; Guid.Empty means none.
        /// </summary>
        public async Task ShowCallOptions(CallCategory callCategory, Guid eventId = default)
        {
            var callOptions = CallOptions?.Where(co => co.Categories?.Contains(callCategory) == true).ToList();
            if (callOptions == null || callOptions.Count == 0 || IsLoading)
                return;

            var callOption = callOptions[0];
            if (callOptions.Count > 1)
            {
                var names = callOptions.Select(co => co.Type == CallConnectType.Direct ? co.Number : Resx.AppResources.AppCall).ToArray();
                var choice = await Device.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayActionSheet(Resx.AppResources.Call, Resx.AppResources.Cancel, null, names));
                var index = Array.IndexOf(names, choice);
                if (index < 0)
                    return;
                callOption = callOptions[index];
            }

            if (callOption.Type == CallConnectType.Direct)
            {
                Utils.NativeService.CallNumber(callOption.Number, string.Empty);
                return;
            }

            IsLoading = true;
            try
            {
                var sipDevice = Utils.SipService?.RegistrationState() == SipRegistrationState.Connected ? await SecureStorageHelper.GetSipDeviceAsync().ConfigureAwait(false) : null;
                using (var webClient = AppClient.GetWebClient())
                {
                    if (sipDevice != null)
                    {
                        var sipSession = await webClient.AppSipCallsClient.CreateSipSessionAsync(callOption, callCategory, sipDevice.DeviceName, callOption.TargetId?.ToString(),
                            CancellationTokenSource.Token, null, eventId == Guid.Empty ? (Guid?)null : eventId).ConfigureAwait(false);
                        var sessionId = Utils.SipService.CallSip(sipSession.ToSipDeviceIdentifier, false);
                        if (sessionId > 0)
                            await Device.InvokeOnMainThreadAsync(() => Application.Current.MainPage.Navigation.PushModalAsync(new CallPage(callOption.Number, sessionId, false)));
                        else
                            DisplayMessage(Resx.AppResources.Fail, Resx.AppResources.CallFailed);
                    }
                    else
                    {
                        await webClient.AppCallsClient.CreatePhoneCallAsync(callOption, App.Login?.Telephone, CancellationTokenSource.Token,
                            eventId == Guid.Empty ? (Guid?)null : eventId);
                    }
                }
            }
            catch (Exception ex)
            {
                DisplayMessage(Resx.AppResources.Fail, ex.Message);
            }
            IsLoading = false;
        }

        #endregion
    }
}
