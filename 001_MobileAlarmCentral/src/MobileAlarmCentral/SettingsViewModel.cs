using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Input;
using MobileAlarmCentral.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Settings screen: the app version, the report-wrong-position and discreet-mode switches (both
    /// kept in preferences), the stored login's details, and links to the diagnostics and the
    /// server's privacy statement.
    /// </summary>
    public class SettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// The server's documentation kind for the privacy statement.
        /// </summary>
        private const string PrivacyPolicyDocumentation = "MobileAppPrivacyAndDataStatement";

        public string AppVersion => Utils.AppVersion();

        /// <summary>
        /// Whether the report-wrong-position buttons are shown on the alarm and positioning pages.
        /// </summary>
        public bool ShowReportWrongPositonTrigger
        {
            get => SecureStorageHelper.IsReportWrongPositionPermissionGranted;
            set
            {
                SecureStorageHelper.IsReportWrongPositionPermissionGranted = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Shows or hides the discreet mode item of the side menu, which is rebuilt with Settings
        /// still selected.
        /// </summary>
        public bool IsDiscreetModeMenuVisible
        {
            get => Preferences.Get(Utils.SharedPrefsSettingsDiscreet, false);
            set
            {
                if (IsDiscreetModeMenuVisible == value)
                    return;

                Preferences.Set(Utils.SharedPrefsSettingsDiscreet, value);
                OnPropertyChanged();
                MenuPage.MenuViewModel?.Init(typeof(SettingsPage));
            }
        }

        public ObservableCollection<KeyValuePair<string, string>> SettingsItems { get; }

        public SettingsViewModel()
        {
            SettingsItems = new ObservableCollection<KeyValuePair<string, string>>();

            var login = App.Login;
            if (login == null)
                return;

            SettingsItems.Add(new KeyValuePair<string, string>(AppResources.Server.ToUpperInvariant(), login.Hostname));
            SettingsItems.Add(new KeyValuePair<string, string>(AppResources.UserName.ToUpperInvariant(), login.Username));
            // The location code is only given when signing in to a single location.
            if (!string.IsNullOrEmpty(login.Site))
                SettingsItems.Add(new KeyValuePair<string, string>(AppResources.LocationCode.ToUpperInvariant(), login.Site));
            SettingsItems.Add(new KeyValuePair<string, string>(AppResources.PhoneNumber.ToUpperInvariant(), login.Telephone));
            // The phone name's heading carries the phone number, as on the basic setup page.
            SettingsItems.Add(new KeyValuePair<string, string>(string.Format(AppResources.PhoneName, login.Telephone).ToUpperInvariant(), login.DeviceName));
        }

        public ICommand ShowDiagnosticCommand => new Command<INavigation>(async (navigation) =>
        {
            await navigation.PushAsync(new DiagnosticPage(App.Login?.Hostname));
        });

        /// <summary>
        /// The server gives the statement as a web address, which opens in a web page, or as text,
        /// which is shown in a message.
        /// </summary>
        public ICommand ShowPrivacyPolicyCommand => new Command<INavigation>(async (navigation) =>
        {
            if (IsLoading || AppClient == null)
                return;

            IsLoading = true;
            try
            {
                string document;
                using (var webClient = AppClient.GetWebClient())
                {
                    document = await webClient.DocumentationAsync(PrivacyPolicyDocumentation, AppResources.Culture?.TwoLetterISOLanguageName);
                }

                if (Uri.TryCreate(document, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    await navigation.PushAsync(new WebViewPage(new BaseWebViewViewModel(document)));
                else
                    DisplayMessage(AppResources.PrivacyPolicy, document);
            }
            catch (Exception e)
            {
                DisplayMessage(AppResources.Error, e.Message);
            }
            finally
            {
                IsLoading = false;
            }
        });

        /// <summary>
        /// Gives back the right to report wrong positions when the login page finds the preference
        /// unset, i.e. on the first login of an install, so the report buttons are shown from then
        /// on.
        /// </summary>
        public void ReturnAccesToReportWrongPosition(string hostname)
        {
            ShowReportWrongPositonTrigger = true;
            BackLog.AddBackLogDebug($"{nameof(SettingsViewModel)}: report wrong position granted on first login to {hostname}");
        }
    }
}
