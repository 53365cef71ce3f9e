/*
 * Turns one IndoorPosition reading into display-ready values: the first zone as Location with its
 * title, a breadcrumb path built from the remaining zone names, elapsed and absolute update times,
 * and the device name. All values are computed once in the constructor, and the setters are
 * private. The object is therefore a read-only snapshot that must be rebuilt to show a newer
 * position.
 */
using System.Linq;
using Veltelio.UnityWebService.Client;

namespace MobileAlarmCentral
{
    public class IndoorPositionViewModel : ObservableObject
    {

        #region Fields
        
        private ZoneInfoDto location;
        private string hierarchyBreadcrumbs;
        private string locationZoneTypeName;
        private string lastUpdatedFromNow;
        private string lastUpdatedUTC;
        private string deviceName;
        #endregion

        #region Properties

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
                if (string.Equals(hierarchyBreadcrumbs, value, System.StringComparison.Ordinal))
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
                if (string.Equals(locationZoneTypeName, value, System.StringComparison.Ordinal))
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
                if (string.Equals(lastUpdatedFromNow, value, System.StringComparison.Ordinal))
                    return;

                lastUpdatedFromNow = value;

                OnPropertyChanged();
            }
        }

        public string LastUpdatedUTC
        {
            get => lastUpdatedUTC;
            private set
            {
                if (string.Equals(lastUpdatedUTC, value, System.StringComparison.Ordinal))
                    return;

                lastUpdatedUTC = value;

                OnPropertyChanged();
            }
        }

        public string DeviceName
        {
            get => deviceName;
            private set
            {
                if (string.Equals(deviceName, value, System.StringComparison.Ordinal))
                    return;

                deviceName = value;

                OnPropertyChanged();
            }
        }

        #endregion

        /// <summary>
        /// indoorPosition itself is dereferenced without a null check. A null ZoneInfo just leaves
        /// Location, the zone title and the breadcrumbs null.
        /// </summary>
        public IndoorPositionViewModel(IndoorPosition indoorPosition)
        {
            Location = indoorPosition.ZoneInfo?.FirstOrDefault();
            LocationZoneTypeName = Location?.Title;

            // Names are reversed and the first two skipped, e.g. zones [Room, Section, Storey,
            // Building] give "Section> Room".
            var hierarchyBreadcrumbsList = indoorPosition.ZoneInfo?.Select(zi => zi?.Name)?.Reverse()?.Skip(2);
            // With three zones, e.g. [Room, Storey, Building], the result is just "Room". With two
            // or fewer nothing remains, Any() is false and HierarchyBreadcrumbs stays null. A null
            // zone name is joined as an empty segment.
            if (hierarchyBreadcrumbsList != null && hierarchyBreadcrumbsList.Any())
                HierarchyBreadcrumbs = string.Join("> ", hierarchyBreadcrumbsList);

            // The timestamp is subtracted from the current UTC time, so the text gives the age at
            // construction and does not advance afterwards.
            LastUpdatedFromNow = System.DateTime.UtcNow.Subtract(indoorPosition.TimestampUtc).ToNorwegianElapsed();
            // Uses the default DateTime ToString, so the format follows the current culture.
            LastUpdatedUTC = indoorPosition.TimestampUtc.ToString();
            DeviceName = indoorPosition.DeviceName;
        }


    }
}
