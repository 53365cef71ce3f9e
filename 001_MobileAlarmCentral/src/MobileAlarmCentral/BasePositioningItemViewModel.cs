/*
 * Runs a background polling loop for position view models. Start launches a task that calls
 * UpdateIndoorPositionAsync, waits the delay it returns and repeats until it returns null.
 * IsLoading, IsError and ErrorMessage report the loop's state to the view. Subclasses supply the
 * fetch by overriding UpdateIndoorPositionAsync. IsResident picks the localized label in ItemType,
 * which also feeds the 401 error text.
 */
using System;
using System.Threading.Tasks;
using MobileAlarmCentral.Resx;
using Veltelio.UnityWebService.Client;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Base viewModel to help viewmodels responsibles for showing indoor position
    /// </summary>
    public class BasePositioningItemViewModel : BaseViewModel
    {
        #region Fields
        private string errorMessage;
        private bool isResident;
        #endregion

        #region Properties
        public string ErrorMessage
        {
            get => errorMessage;
            set
            {
                if (string.Equals(errorMessage, value, StringComparison.Ordinal))
                    return;

                errorMessage = value;
                OnPropertyChanged();
            }
        }

        public bool IsResident
        {
            get => isResident;
            set
            {
                if (isResident == value)
                    return;

                isResident = value;
                // ItemType is derived from IsResident, so its change is raised here too; without
                // it a bound label would keep the old resident or employee text.
                OnPropertyChanged(nameof(ItemType));
                OnPropertyChanged();
            }
        }

        public string ItemType => IsResident ? AppResources.Resident : AppResources.Employee;
        #endregion

        #region Constructor

        public BasePositioningItemViewModel()
        {

        }
        #endregion

        #region Lifecycle methods

        /// <summary>
        /// Periodically updates IndoorPosition.
        /// </summary>
        /// <returns></returns>
        protected virtual Task<TimeSpan?> UpdateIndoorPositionAsync()
        {
            // Returning null means no follow-up, so with this default the base loop makes exactly
            // one call and ends.
            return Task.FromResult<TimeSpan?>(null);
        }

        public override void Start()
        {
            base.Start();

            // The work runs on a thread pool task, so the property changes below are raised off
            // the main thread.
            Task.Run(async () =>
            {
                // Guards against starting a second loop when Start is called again while one is
                // still running.
                if (IsLoading)
                    return;

                IsLoading = true;
                IsError = false;

                try
                {
                    var updateIn = await UpdateIndoorPositionAsync().ConfigureAwait(false);
                    while (updateIn.HasValue)
                    {

                        // A follow-up fetch is made after each returned delay; stopping
                        // cancels the wait through the token.
                        await Task.Delay(updateIn.Value, CancellationTokenSource.Token).ConfigureAwait(false);
                        updateIn = await UpdateIndoorPositionAsync().ConfigureAwait(false);

                    }
                }
                catch (Exception e)
                {

                    IsError = true;
                    // A 401 from the API gives a message naming the item type in lower case, e.g.
                    // "employee"; every other exception gives the generic position-not-found text.
                    if (e is ApiException ae && ae.StatusCode == 401)
                        ErrorMessage = string.Format(AppResources.DeviceUnavailableMessage, ItemType.ToLowerInvariant());
                    else
                        ErrorMessage = AppResources.PositionNotFound;

                }

                IsLoading = false;

            });
        }

        public override void Stop()
        {
            base.Stop();
        }

        #endregion
    }
}
