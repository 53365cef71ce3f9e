/*
 * Shows the indoor position of one tracked device and keeps it current. The base class loop calls
 * UpdateIndoorPositionAsync, which fetches the device's position and copies it into the location,
 * breadcrumb and elapsed-time properties. It then returns the server's delay until a new position
 * is available, and a null delay ends the polling. When the stored permission allows it, the user
 * can also report a wrong position for the current zone.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Veltelio.UnityWebService.Client;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class PositioningEquipmentItemViewModel : BasePositioningItemViewModel
    {
        #region Fields
        private DeviceEntry ipsDevice;
        private ZoneInfoDto location;
        private string hierarchyBreadcrumbs;
        private string locationZoneTypeName;
        private string lastUpdatedFromNow;
        #endregion

        #region Properties
        public DeviceEntry IpsDevice
        {
            get => ipsDevice;
            private set
            {
                if (Equals(ipsDevice, value))
                    return;

                ipsDevice = value;

                OnPropertyChanged();
            }
        }

        public ZoneInfoDto Location
        {
            get => location;
            private set
            {
                if (Equals(location, value))
                    return;

                location = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Hierarchy breadcrumbs of the location, excluding building and storey.
        /// eg. Observation section 1 > Room 108.2
        /// </summary>
        public string HierarchyBreadcrumbs
        {
            get => hierarchyBreadcrumbs;
            private set
            {
                if (string.Equals(hierarchyBreadcrumbs, value, StringComparison.Ordinal))
                    return;

                hierarchyBreadcrumbs = value;

                OnPropertyChanged();
            }
        }

        public string LocationZoneTypeName
        {
            get => locationZoneTypeName;
            private set
            {
                if (string.Equals(locationZoneTypeName, value, StringComparison.Ordinal))
                    return;

                locationZoneTypeName = value;

                OnPropertyChanged();
            }
        }

        
        public string LastUpdatedFromNow
        {
            get => lastUpdatedFromNow;
            private set
            {
                if (string.Equals(lastUpdatedFromNow, value, StringComparison.Ordinal))
                    return;

                lastUpdatedFromNow = value;

                OnPropertyChanged();
            }
        }
        #endregion

        #region Constructor
        public PositioningEquipmentItemViewModel(DeviceEntry device)
        {
            // The device must be set before Start, since the polling reads IpsDevice.DeviceId.
            IpsDevice = device;
        }

        private void UpdateIndoorPosition(IndoorPosition indoorPosition)
        {
            Location = indoorPosition?.ZoneInfo?.FirstOrDefault();
            LocationZoneTypeName = Location?.Title;

            // Names are reversed and the first two (building and storey) skipped.
            var hierarchyBreadcrumbsList = indoorPosition?.ZoneInfo?.Select(zi => zi?.Name)?.Reverse()?.Skip(2);
            if (hierarchyBreadcrumbsList != null && hierarchyBreadcrumbsList.Any())
                HierarchyBreadcrumbs = string.Join("> ", hierarchyBreadcrumbsList);

            // A missing position is shown as an error with empty elapsed text, while Location and
            // its title become null.
            IsError = indoorPosition == null;

            LastUpdatedFromNow = IsError ? string.Empty : DateTime.UtcNow.Subtract(indoorPosition.TimestampUtc).ToNorwegianElapsed();

            // This runs on a background thread from the polling task, so the toast is posted to
            // the main thread. It is shown after every fetch, including one that returned no
            // position.
            Device.BeginInvokeOnMainThread(() => Dialogs.Toast(Resx.AppResources.PositionUpdated));
            
        }
        #endregion

        /// <summary>
        /// Periodically updates IndoorPosition.
        /// </summary>
        /// <returns></returns>
        protected override async Task<TimeSpan?> UpdateIndoorPositionAsync()
        {
            
            // Passes the same token the base loop waits on, so cancelling it reaches the fetch as
            // well as the delay.
            var postExtResponse =  await AppClient.GetDeviceIndoorPositionAsync(IpsDevice.DeviceId.ToString(), CancellationTokenSource.Token).ConfigureAwait(false);
            UpdateIndoorPosition(postExtResponse.DeviceIndoorPosition);

            // This value drives the base loop: for example, 30 seconds means the next fetch
            // follows a 30-second wait, and null means no further fetch.
            return postExtResponse.NewTrackingPositionAvailableIn;
            
        }
        #region Lifecycle methods

        public override void Start()
        {
            base.Start();
        }

        public override void Stop()
        {
            base.Stop();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Reads the stored permission each time the binding reads this property.
        /// </summary>
        public bool ShowReportWrongPositionButton =>
            SecureStorageHelper.IsReportWrongPositionPermissionGranted;

        public ICommand ReportWrongPositionCommand => new Command(async () =>
        {
            if (IsLoading)
                return;

            // Both ids are read with null checks, so a missing location or device passes null into
            // the report object.
            var locationId = Location?.ZoneId;
            var locationName = Location?.Name;
            var reportWrongPositionObject = new ReportWrongPositionObject(IpsDevice?.DeviceId.ToString(), locationId?.ToString(), locationName, TriggerComponent.device);
            await Navigation.PushAsync(new ReportWrongPosition(reportWrongPositionObject));
        });

        #endregion
    }
}
