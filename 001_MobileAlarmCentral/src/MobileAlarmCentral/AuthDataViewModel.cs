/*
 * Builds a fixed list of label and value pairs that shows the app's current authentication state:
 * the session token, the push token and two certificate entries. The values are read once from
 * static App state in the constructor and are not refreshed afterwards.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MobileAlarmCentral.Resx;
using System;
using Veltelio;

namespace MobileAlarmCentral
{
    public class AuthDataViewModel : BaseViewModel
    {
        private ObservableCollection<KeyValuePair<string, string>> _authDataItems;

        public ObservableCollection<KeyValuePair<string, string>> AuthDataItems
        {
            get => _authDataItems;
            set
            {
                // A value equal to the current collection is ignored, so no change notification is
                // raised for it.
                if (Equals(AuthDataItems, value))
                {
                    return;
                }

                _authDataItems = value;
                OnPropertyChanged();
            }
        }

        public AuthDataViewModel()
        {
            AuthDataItems = new ObservableCollection<KeyValuePair<string, string>>();

            // The value is null when App.Token is null. Labels are upper-cased with the invariant
            // culture so the casing does not depend on the device locale.
            AuthDataItems.Add(new KeyValuePair<string, string>(AppResources.Token.ToUpperInvariant(), App.Token?.Id.ToString()));

            // The push token is shown only after it has been sent. Until then the value is empty.
            AuthDataItems.Add(new KeyValuePair<string, string>(AppResources.PushToken.ToUpperInvariant(), App.IsPushTokenSent ? App.PushToken : string.Empty));

            // The value is the thumbprint, a blank line, then the localized expiry label and the
            // short date.
            AuthDataItems.Add(new KeyValuePair<string, string>(AppResources.RootCertificate.ToUpperInvariant(), $"{App.VeltelioCertificate?.Thumbprint}{Environment.NewLine}{Environment.NewLine}{AppResources.Expires} {App.VeltelioCertificateExpirationDate.ToShortDateString()}"));
            AuthDataItems.Add(new KeyValuePair<string, string>(AppResources.RootCertificate.ToUpperInvariant(), $"{App.OldVeltelioCertificate?.Thumbprint}{Environment.NewLine}{Environment.NewLine}{AppResources.Expires} {App.OldVeltelioCertificateExpirationDate.ToShortDateString()}"));

        }
    }
}
