/*
 * Shows one resident's details. The constructor stores the given DTO and starts a background fetch
 * for phone number, EPJ ids and residences. Each setter also raises changes for the IsXVisible
 * flag computed from it, so the view hides empty fields. A failed fetch is swallowed and leaves
 * those fields null, which keeps them hidden.
 */
using Veltelio.UnityWebService.Client;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class ResidentDetailsViewModel : BaseViewModel
    {
        private AlarmEntryUserDto mResident;
        private string mEpjId;
        private string mPhoneNumber;
        private string mResidence;

        /// <summary>
        /// Gets or sets the Resident.
        /// </summary>
        public AlarmEntryUserDto Resident
        {
            get => mResident;
            private set
            {
                if (Equals(mResident, value))
                    return;
                mResident = value;
                // Name and CallPhoneCommand both read Resident, so they are notified with it.
                OnPropertyChanged(nameof(Name)); 
                OnPropertyChanged(nameof(CallPhoneCommand));
                OnPropertyChanged(nameof(Resident));
            }
        }

        /// <summary>
        /// Gets the Name.
        /// </summary>
        public string Name => Resident.Name;

        /// <summary>
        /// Gets or sets the EpjId.
        /// </summary>
        public string EpjId
        {
            get => mEpjId;
            private set
            {
                if (string.Equals(mEpjId, value, StringComparison.Ordinal))
                    return;
                mEpjId = value;
                OnPropertyChanged(nameof(IsEpjIdVisible));
                OnPropertyChanged(nameof(EpjId));
            }
        }

        /// <summary>
        /// Gets or sets the PhoneNumber.
        /// </summary>
        public string PhoneNumber
        {
            get => mPhoneNumber;
            private set
            {
                if (string.Equals(mPhoneNumber, value, StringComparison.Ordinal))
                    return;
                mPhoneNumber = value;
                OnPropertyChanged(nameof(IsPhoneNumberVisible));
                // Each read of CallPhoneCommand builds a new Command. Notifying here makes
                // bindings fetch a fresh one after the number changes.
                OnPropertyChanged(nameof(CallPhoneCommand));
                OnPropertyChanged(nameof(PhoneNumber));
            }
        }

        /// <summary>
        /// Gets or sets the Residence.
        /// </summary>
        public string Residence
        {
            get => mResidence;
            private set
            {
                if (string.Equals(mResidence, value, StringComparison.Ordinal))
                    return;
                mResidence = value;
                OnPropertyChanged(nameof(IsResidenceVisible));
                OnPropertyChanged(nameof(Residence));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="EpjId"/> is provided.
        /// </summary>
        public bool IsEpjIdVisible => !string.IsNullOrEmpty(EpjId);

        /// <summary>
        /// Gets a value indicating whether the phone number is available.
        /// </summary>
        public bool IsPhoneNumberVisible => !string.IsNullOrEmpty(PhoneNumber);

        /// <summary>
        /// Gets a value indicating whether the residence is availble.
        /// </summary>
        public bool IsResidenceVisible => !string.IsNullOrEmpty(Residence);

        public ResidentDetailsViewModel(AlarmEntryUserDto resident) : base()
        {
            Resident = resident;
            // The task is not awaited, so the constructor returns before any details arrive. After
            // the ConfigureAwait(false) call, the setters and their change events may run off the
            // UI thread.
            Task.Run(() => GetDetailsAsync());
        }

        /// <summary>
        /// Gets the <see cref="Command"/> to call to phone number.
        /// </summary>
        public Command CallPhoneCommand => new Command(() =>
        {
            // Uses PhoneNumber as it is when the command runs. It is null if the fetch has not
            // finished or has failed.
            Utils.NativeService.CallNumber(PhoneNumber, Name);
        });

        private async Task GetDetailsAsync()
        {
            // Stops a second fetch while one is running. The constructor is the only caller shown.
            if (IsLoading)
                return;

            IsLoading = true;
            // The client is disposed when the method ends, after the awaited call completes.
            using var webClient = AppClient.GetWebClient();
            try
            {
                // The include string asks for the epj and residences sections. The user id is sent
                // as a string and cancelled through the base token.
                GetUserDetailsResponse response = await webClient.AppUsersClient
                    .GetUserDetailsAsync("epj,residences", CancellationTokenSource.Token, Resident.UserId.ToString())
                    .ConfigureAwait(false);

                PhoneNumber = response.PhoneNumber;
                // Several ids are joined with newlines, so A and B become two lines. A null list
                // becomes an empty string, which sets IsEpjIdVisible to false.
                EpjId = string.Join(Environment.NewLine, response.Epjs?.Select(g => g.EpjId) ?? Enumerable.Empty<string>());
                Residence = string.Join(Environment.NewLine, response.Residences?.Select(g => g.Name) ?? Enumerable.Empty<string>());
            }
            catch (Exception)
            {

            }

            // Reached both after success and after an exception thrown inside the try, so loading
            // is cleared either way.
            IsLoading = false;
        }
    }
}
