using System;
using System.Linq;
using System.Windows.Input;
using Veltelio;
using Veltelio.UnityWebService.Client;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// One alarm, alert or past event as AlarmView shows it: icon, title, place, the person it
    /// concerns and the time. It is built from a live alarm or from a historic event; the other
    /// source stays empty. The detail, journal and deactivation view models extend it.
    /// </summary>
    public class AlarmViewModel : BaseViewModel
    {
        private AlarmZones _zones;
        private string _username;
        private string _timeChangedOrHierarchy;
        private string _timeElapsed;

        #region Source

        /// <summary>
        /// The live alarm or alert; its AlarmOrAlert is null for a historic event.
        /// </summary>
        public HealthcareAlarmOrAlert AlarmOrAlert { get; private set; }

        /// <summary>
        /// The past event; null for a live alarm.
        /// </summary>
        public HistoricEventItemDto HistoricEvent { get; private set; }

        public AlarmViewType AlarmViewType { get; }

        private bool IsHistoric => AlarmOrAlert.AlarmOrAlert == null;

        #endregion

        #region Texts

        public string Title { get; private set; }

        /// <summary>
        /// The residence or zone the alarm came from.
        /// </summary>
        public string Zone => _zones.Zone?.Name;

        /// <summary>
        /// The zone that holds Zone, for example a floor.
        /// </summary>
        public string ParentZone => _zones.ParentZone?.Name;

        /// <summary>
        /// For an alert the device that raised it; for an alarm from a room of a residence that
        /// room's title; otherwise empty.
        /// </summary>
        public string DeviceNameOrZoneTitle { get; private set; }

        /// <summary>
        /// The person the alarm concerns. It is set when the view model is made; the detail view
        /// models add the room to it.
        /// </summary>
        public string Username
        {
            get => _username;
            set
            {
                if (string.Equals(_username, value, StringComparison.Ordinal))
                    return;

                _username = value;
                OnPropertyChanged(nameof(Username));
            }
        }

        /// <summary>
        /// A past event's last change time in the history list; otherwise the zone hierarchy.
        /// </summary>
        public string TimeChangedOrHierarchy
        {
            get => _timeChangedOrHierarchy;
            set
            {
                if (string.Equals(_timeChangedOrHierarchy, value, StringComparison.Ordinal))
                    return;

                _timeChangedOrHierarchy = value;
                OnPropertyChanged(nameof(TimeChangedOrHierarchy));
            }
        }

        /// <summary>
        /// How long a live alarm has been on, for example "5 min"; for a past event its day and
        /// time. UpdateTimeElapsed refreshes it.
        /// </summary>
        public string TimeElapsed
        {
            get => _timeElapsed;
            private set
            {
                if (string.Equals(_timeElapsed, value, StringComparison.Ordinal))
                    return;

                _timeElapsed = value;
                OnPropertyChanged(nameof(TimeElapsed));
            }
        }

        #endregion

        #region Look

        public string Icon { get; private set; }

        public string StateIcon { get; private set; }

        /// <summary>
        /// An alarm that has been forwarded to others carries the escalation mark.
        /// </summary>
        public bool IsEscalationVisible => !IsHistoric && AlarmOrAlert.AlarmOrAlert.Assignments != null;

        /// <summary>
        /// An alarm this user has deactivated is greyed out until the server removes it.
        /// </summary>
        public bool IsDisablingViewVisible => !IsHistoric && AppClient?.IsAlarmUserDeactivatedByUser(AlarmOrAlert.AlarmOrAlert) == true;

        /// <summary>
        /// Red for a live alarm nobody has accepted, blue once accepted, grey for alerts and past
        /// events.
        /// </summary>
        public Color IconBackgroundColor
        {
            get
            {
                if (IsHistoric)
                    return UIUtils.GrayDarkColor2;
                if (AlarmOrAlert.IsAlert)
                    return UIUtils.GraySemiDarkColor;
                return AlarmOrAlert.AlarmOrAlert.AcceptedTimeUtc.HasValue ? UIUtils.MainDarkLightBlueColor : UIUtils.RedColor;
            }
        }

        public Color IconTextColor => Color.White;

        public Color BackgroundColor => Color.White;

        private bool IsDetailsView => AlarmViewType != AlarmViewType.Default && AlarmViewType != AlarmViewType.History;

        /// <summary>
        /// The detail pages show the alarm as a taller header.
        /// </summary>
        public double Height => IsDetailsView ? 90 : 80;

        public double CoulmnSpacing => 0;

        public GridLength IconColumnWidth => new GridLength(70);

        public GridLength StateColumnWidth => new GridLength(70);

        public double IconWidth => 46;

        public GridLength ContentLength => GridLength.Auto;

        public GridLength MiddleContentLength => GridLength.Auto;

        public double Property1FontSize => IsDetailsView ? 20 : 17;

        public Style PropertyStyle1 => UIUtils.RobotoMediumBlackDark;

        public Style PropertyStyle2 => UIUtils.RobotoGrayDark;

        public Style PropertyStyle3 => UIUtils.RobotoGraySemiDark;

        public double StateIconSize => 22;

        public double StateFontSize => 13;

        /// <summary>
        /// An unaccepted live alarm shows its time in red.
        /// </summary>
        public Style StateStyle => !IsHistoric && !AlarmOrAlert.IsAlert && !AlarmOrAlert.AlarmOrAlert.AcceptedTimeUtc.HasValue
            ? UIUtils.RobotoMediumBlackDark
            : UIUtils.RobotoGray;

        #endregion

        public AlarmViewModel(HealthcareAlarmOrAlert alarmOrAlert, AlarmViewType alarmViewType)
        {
            AlarmViewType = alarmViewType;
            UpdateAlarm(alarmOrAlert);

            // DefaultUserName reads the zone's information text last, so it needs a zone.
            Username = _zones.Zone != null
                ? alarmOrAlert.DefaultUserName(_zones)
                : alarmOrAlert.AlarmOrAlert.Users?.FirstOrDefault()?.Name ?? alarmOrAlert.ResidentsInfoNames;
        }

        public AlarmViewModel(HistoricEventItemDto historicEvent, AlarmViewType alarmViewType)
        {
            AlarmViewType = alarmViewType;
            UpdateAlarm(historicEvent);

            var lastEntry = historicEvent.LastEntry;
            Username = lastEntry?.DeviceAssociatedUsers?.FirstOrDefault()?.Name
                ?? (lastEntry?.ResidenceUsers?.Any() == true ? string.Join(", ", lastEntry.ResidenceUsers.Select(ru => ru.Name)) : null)
                ?? _zones.Zone?.Information;
        }

        /// <summary>
        /// Takes the alarm's new state and refreshes everything shown except Username.
        /// </summary>
        public void UpdateAlarm(HealthcareAlarmOrAlert alarmOrAlert)
        {
            AlarmOrAlert = alarmOrAlert;
            var alarm = alarmOrAlert.AlarmOrAlert;

            _zones = AlarmDisplayUtils.GetZones(alarm);

            var icons = AlarmDisplayUtils.GetIcons(alarm);
            Icon = icons.Icon.ToString();
            StateIcon = icons.StateIcon.ToString();
            Title = !string.IsNullOrWhiteSpace(alarm.DisplayName) ? alarm.DisplayName : icons.OverrideTitle ?? AlarmDisplayUtils.GetTitle(alarm);

            DeviceNameOrZoneTitle = alarmOrAlert.IsAlert
                ? alarmOrAlert.DeviceOrControllerName
                : _zones.SubZone?.Title ?? string.Empty;

            TimeChangedOrHierarchy = AlarmDisplayUtils.GetHierarchy(_zones);
            UpdateTimeElapsed();

            // An empty name makes bindings read every property again.
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Takes the event's new state and refreshes everything shown except Username.
        /// </summary>
        public void UpdateAlarm(HistoricEventItemDto historicEvent)
        {
            HistoricEvent = historicEvent;
            var lastEntry = historicEvent.LastEntry;

            _zones = AlarmDisplayUtils.GetZones(lastEntry?.Zones);

            var icons = AlarmDisplayUtils.GetHistoricIcons(historicEvent);
            Icon = icons.Icon.ToString();
            StateIcon = icons.StateIcon.ToString();
            Title = lastEntry?.DisplayInfo?.Title ?? icons.OverrideTitle ?? AlarmDisplayUtils.GetTitle(null, historicEvent.EventType, null);

            DeviceNameOrZoneTitle = _zones.SubZone?.Title ?? historicEvent.DeviceInfo?.Name ?? string.Empty;

            TimeChangedOrHierarchy = AlarmViewType == AlarmViewType.History && lastEntry != null
                ? lastEntry.TimestampUtc.ToLocalTime().ToString(Utils.DateTimeFormat3)
                : AlarmDisplayUtils.GetHierarchy(_zones);
            UpdateTimeElapsed();

            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Called again while the alarm is shown, so the elapsed time keeps counting.
        /// </summary>
        public void UpdateTimeElapsed()
        {
            TimeElapsed = IsHistoric
                ? HistoricEvent.CreatedTimeUtc.ToLocalTime().ToNorwegianShort()
                : (DateTime.UtcNow - AlarmOrAlert.AlarmOrAlert.CreatedTimeUtc).ToNorwegianElapsedShort();
        }

        /// <summary>
        /// Opens the details of a live alarm, or of a past event from a history row, on the
        /// navigation passed as the parameter. A past event's own details page opens nothing.
        /// </summary>
        public ICommand ShowAlarmDetailsCommand => new Command<INavigation>(async (navigation) =>
        {
            if (IsLoading || navigation == null || (IsHistoric && AlarmViewType != AlarmViewType.History))
                return;

            IsLoading = true;
            try
            {
                await navigation.PushAsync(IsHistoric
                    ? (Page)new AlarmHistoryDetailsPage(HistoricEvent)
                    : new AlarmDetailsPage(AlarmOrAlert, AlarmViewType.Details));
            }
            finally
            {
                IsLoading = false;
            }
        });
    }
}
