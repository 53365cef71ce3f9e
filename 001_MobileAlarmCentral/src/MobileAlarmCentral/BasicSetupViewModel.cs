/*
 * Backs the basic setup screen. The constructor loads the newest stored BasicSetup row in the
 * background and fills the bindable fields. SaveCommand then validates them through
 * IsNotReadyForLogin, which raises the error flags the view binds to. If they pass, it stores or
 * clears the server path in KeyStore, writes a new BasicSetup record, marks setup as saved and
 * switches to the login page. LoginWithDorvovo is mirrored into KeyStore.DorvovoLoginActive, and
 * the Serverpath getter can flip it when no path has been typed.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class BasicSetupViewModel : BaseViewModel
    {
        private string hostname;
        private string telephone;
        private string deviceName;
        private bool receiveAlarmsFromMultipleLocations;
        private bool isHostnameError;
        private bool isTelephoneError;
        private bool isDeviceNameError;
        private bool isDorvovoHostnameError;
        private bool loginWithDorvovo;
        private string serverPath;

        public string Hostname
        {
            get => hostname;
            set
            {
                // Ordinal comparison skips the notification when the text is unchanged, and two
                // nulls count as equal; the other string properties follow the same pattern.
                if (string.Equals(hostname, value, StringComparison.Ordinal))
                    return;
                hostname = value;
                OnPropertyChanged();
            }
        }

        public string Telephone
        {
            get => telephone;
            set
            {
                if (string.Equals(telephone, value, StringComparison.Ordinal))
                    return;
                telephone = value;
                OnPropertyChanged();
            }
        }

        public string DeviceName
        {
            get => deviceName;
            set
            {
                if (string.Equals(deviceName, value, StringComparison.Ordinal))
                    return;
                deviceName = value;
                OnPropertyChanged();
            }
        }

        public bool ReceiveAlarmsFromMultipleLocations
        {
            get => receiveAlarmsFromMultipleLocations;
            set
            {
                if (receiveAlarmsFromMultipleLocations == value)
                    return;
                receiveAlarmsFromMultipleLocations = value;
                OnPropertyChanged();
            }
        }

        public bool IsHostnameError
        {
            get => isHostnameError;
            // Only IsNotReadyForLogin sets the error flags, so they reflect the last save attempt,
            // not the current text.
            private set
            {
                if (isHostnameError == value)
                    return;
                isHostnameError = value;
                OnPropertyChanged();
            }
        }

        public bool IsTelephoneError
        {
            get => isTelephoneError;
            private set
            {
                if (isTelephoneError == value)
                    return;
                isTelephoneError = value;
                OnPropertyChanged();
            }
        }

        public bool IsDeviceNameError
        {
            get => isDeviceNameError;
            private set
            {
                if (isDeviceNameError == value)
                    return;
                isDeviceNameError = value;
                OnPropertyChanged();
            }
        }

        public bool IsDORVOVOHostnameError
        {
            get => isDorvovoHostnameError;
            private set
            {
                if (isDorvovoHostnameError == value)
                    return;
                isDorvovoHostnameError = value;
                OnPropertyChanged();
            }
        }

        public bool LoginWithDorvovo
        {
            get => loginWithDorvovo;
            set
            {
                if (loginWithDorvovo == value)
                    return;
                loginWithDorvovo = value;
                OnPropertyChanged();
                // The KeyStore is written only when the value actually changes. It is written
                // after the notification, so the stored flag follows every change, including those
                // made by the Serverpath getter and IsNotReadyForLogin.
                KeyStore.DorvovoLoginActive = loginWithDorvovo;

            }
        }





        public string Serverpath
        {
            get
            {
                // Until the field holds a typed value, each read falls back to KeyStore.ServerPath
                // and sets LoginWithDorvovo from it: true when a path is stored, otherwise false.
                if (!string.IsNullOrEmpty(serverPath))
                {
                    return serverPath;
                }

                // If the param is empty, we're turning off login with DORVOVO
                if (string.IsNullOrEmpty(KeyStore.ServerPath))
                {
                    LoginWithDorvovo = false;
                }
                else
                {
                    LoginWithDorvovo = true;
                }

                return KeyStore.ServerPath;
            }


            set
            {
                if (string.Equals(serverPath, value, StringComparison.Ordinal))
                    return;
                // Only the field is updated here; KeyStore.ServerPath is not written until
                // SaveServerPathToKeyStore runs during save.
                serverPath = value;
                OnPropertyChanged();
            }
        }

        public BasicSetupViewModel()
        {
            // Runs off the calling thread, so the properties are set later from a background task.
            // When the table is empty nothing is set and every field keeps its default.
            Task.Run(async () =>
            {
                var basicSetup = await DbHelper.Connection.Table<BasicSetup>()
                    .OrderByDescending(bs => bs.TimeStampUtc)
                    .FirstOrDefaultAsync()
                    .ConfigureAwait(false);
                if (basicSetup != null)
                {
                    Hostname = basicSetup.Hostname;
                    ReceiveAlarmsFromMultipleLocations = basicSetup.ReceiveAlarmsFromMultipleLocations;

                    // A null phone number becomes an empty string. Hostname and DeviceName are
                    // copied as stored and may be null.
                    Telephone = basicSetup.PhoneNumber ?? string.Empty;
                    DeviceName = basicSetup.DeviceName;
                }
            });
        }

        /// <summary>
        /// A new Command is built on each read. The IsLoading check stops a second tap from
        /// starting another save while one is running, and validation runs before anything is
        /// written.
        /// </summary>
        public ICommand SaveCommand => new Command(async () =>
        {
            if (IsLoading || IsNotReadyForLogin())
                return;

            IsLoading = true;
            try
            {
                // The steps run in order: path, database row, saved flag, navigation. An exception
                // at any step skips the steps after it, and IsLoading is still reset below.
                SaveServerPathToKeyStore(Serverpath);
                await DbHelper.InsertOrUpdateBasicSetup(new BasicSetup(Hostname, ReceiveAlarmsFromMultipleLocations,
                    Telephone, DeviceName));
                SecureStorageHelper.IsBasicSetupSaved = true;
                App.SetLoginMainPage();
            }
            catch (Exception)
            {
            }

            IsLoading = false;
        });

        /// <summary>
        /// When LoginWithDorvovo is off, the stored path is cleared to null. On a later read with
        /// no typed value, the Serverpath getter then turns LoginWithDorvovo off.
        /// </summary>
        private void SaveServerPathToKeyStore(string serverPath)
        {
            if (LoginWithDorvovo)
            {
                KeyStore.ServerPath = serverPath;
            }
            else
            {
                KeyStore.ServerPath = null;
            }
        }


        /// <summary>
        /// The return key moves on to the view passed as the parameter.
        /// </summary>
        public ICommand EntryReturnCommand => new Command<View>((view) =>
        {
            view.Focus();
        });

        public ICommand InfoIconTap => new Command(() => DisplayMessage(Resx.AppResources.ResponseCenter,Resx.AppResources.ResponseCenterInfo, null));

        /// <summary>
        /// Returns true when any field fails. Hostname is required. Telephone may be blank, but if
        /// it is not, it must pass StringUtils.IsValidPhoneNumber; the untrimmed text is checked.
        /// DeviceName may be blank, but trimmed it needs at least 4 characters: "abc" fails and "
        /// abcd " passes.
        /// </summary>
        private bool IsNotReadyForLogin()
        {
            IsHostnameError = string.IsNullOrWhiteSpace(Hostname);
            IsTelephoneError = !string.IsNullOrEmpty(Telephone?.Trim()) && !StringUtils.IsValidPhoneNumber(Telephone);
            var trimmedDeviceName = DeviceName?.Trim();
            IsDeviceNameError = !string.IsNullOrWhiteSpace(trimmedDeviceName) && trimmedDeviceName.Length < 4;

            if (LoginWithDorvovo)
            {
                // Reading Serverpath here can itself change LoginWithDorvovo when no path has been
                // typed.
                IsDORVOVOHostnameError = string.IsNullOrWhiteSpace(Serverpath);
            }
            else
            {
                IsDORVOVOHostnameError = false;
            }

            // If the DORVOVO serverpath is empty, error out and dont continue
            if (IsDORVOVOHostnameError)
            {
                // The Serverpath read above may have turned LoginWithDorvovo off when KeyStore
                // held no path. This turns it back on, so the option stays selected while its
                // error is shown.
                LoginWithDorvovo = true;
            }


            return IsHostnameError || IsTelephoneError || IsDeviceNameError || IsDORVOVOHostnameError;
        }
    }
}
