/*
 * Builds the display state for one historic alarm event: local-time timestamps, a device or
 * controller name, visibility flags and a journal comment. The constructor calls
 * UpdateDetailsEvent, which fills the inherited display properties from the event's last entry. It
 * then starts a background task that fetches the event's journals from the web service and writes
 * a summary into Comment. ShowAddJournalCommand opens the journal page with the config that
 * JournalSiteConfig finds for this event's type.
 */
using Veltelio;
using Veltelio.UnityWebService.Client;
using MobileAlarmCentral.Resx;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class AlarmHistoryDetailsViewModel : BaseAlarmDetailsViewModel
    {
        /// <summary>
        /// Both timestamps are UTC values converted to device local time and then formatted with
        /// the shared format.
        /// </summary>
        public string Timestamp => HistoricEvent.CreatedTimeUtc.ToLocalTime().ToString(Utils.DateTimeFormat3);
        public string LatestChange => HistoricEvent.LastEntry.TimestampUtc.ToLocalTime().ToString(Utils.DateTimeFormat3);
        /// <summary>
        /// The device name is used first; the controller name is used only when the device info or
        /// its name is null.
        /// </summary>
        public string DeviceOrControllerName => (HistoricEvent.DeviceInfo?.Name ?? HistoricEvent.ControllerInfo?.Name);

        private string comment;
        public string Comment
        {
            get
            {
                return this.comment;
            }
            set
            {
                // The comparison is ordinal, so setting the same text again raises no
                // notifications.
                if (string.Equals(this.comment, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.comment = value;
                // IsCommentVisible is computed from Comment, so it is notified together with it;
                // without this a bound view would keep its old visibility.
                this.OnPropertyChanged(nameof(this.IsCommentVisible));
                this.OnPropertyChanged(nameof(this.Comment));
            }
        }
        public bool IsCommentVisible => !string.IsNullOrEmpty(Comment);

        public bool IsAcceptedByVisible => !string.IsNullOrEmpty(AcceptedBy);
        public bool IsDeviceOrControllerNameVisible => !string.IsNullOrEmpty(DeviceOrControllerName);
        public bool IsAddJournalVisible => JournalSiteConfig != null;
        public JournalSiteConfigEntry JournalSiteConfig
        {
            get
            {
                // Takes the first config whose event type equals this event's; the result is null
                // when App.JournalSiteConfig is null or nothing matches.
                var config = App.JournalSiteConfig?.FirstOrDefault(sc => sc.EventType == HistoricEvent.EventType);
                // A config is returned only if its journal option is not None and the event has
                // residents or users; otherwise null, which also makes IsAddJournalVisible false.
                if (config != null && config.JournalOption != JournalOption.None)
                {
                    if (HistoricEvent.IsHasResidents || HistoricEvent.IsHasUsers)
                    {
                        return config;
                    }
                }
                return null;
            }
        }

        public override string AcceptedBy => HistoricEvent.LastEntry.AcceptedByUser?.Name;

        public AlarmHistoryDetailsViewModel(HistoricEventItemDto historicEvent, AlarmViewType alarmViewType) : base(historicEvent, alarmViewType)
        {

            // Any exception from filling the details is caught, so construction still succeeds
            // with whatever was set before the failure.
            try
            {
                UpdateDetailsEvent(historicEvent);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Each read of this property creates a new Command.
        /// </summary>
        public ICommand ShowAddJournalCommand => new Command(async () =>
        {
            // Disallow multiple clicks.
            if (IsLoading) return;

            // IsLoading stays true until the push completes, so a second tap in the meantime
            // returns early.
            IsLoading = true;
            await Navigation.PushAsync(new AddJournalPage(HistoricEvent, JournalSiteConfig, AlarmViewType.JournalHistoryDetails));
            IsLoading = false;
        });

        public void UpdateDetailsEvent(HistoricEventItemDto historicEvent)
        {
            UpdateAlarm(historicEvent);

            var zones = AlarmDisplayUtils.GetZones(historicEvent.LastEntry.Zones);
            // The zones of the last entry are turned into the hierarchy text shown for the alarm.
            TimeChangedOrHierarchy = AlarmDisplayUtils.GetHierarchy(zones);
            SubZoneDenominationName = DeviceNameOrZoneTitle;
            // Appends the sub-zone name in parentheses to the Username that UpdateAlarm set, e.g.
            // "Anna" becomes "Anna (Room 4)".
            Username += (string.IsNullOrEmpty(SubZoneDenominationName) ? string.Empty : $" ({SubZoneDenominationName})");

            AlarmTitleText = historicEvent.LastEntry.DisplayInfo.Title;
            AssociatedUsername = historicEvent.LastEntry.DeviceAssociatedUsers?.FirstOrDefault()?.Name;

            // With no residence users ResidentName is null, while ImportantInformation below
            // becomes an empty string.
            ResidentName = (historicEvent.LastEntry.ResidenceUsers != null && historicEvent.LastEntry.ResidenceUsers.Any()) ? String.Join(", ", historicEvent.LastEntry.ResidenceUsers.Select(ri => ri.Name)) : null;

            // Two residents with information "A" and "B" give "A, B".
            ImportantInformation = string.Join(", ",  historicEvent.LastEntry.ResidenceUsers?.Select(ri => ri.ImportantInformation) ?? Enumerable.Empty<string>());
            ForwardedTo = (historicEvent.LastEntry.AssignedToUsers != null && historicEvent.LastEntry.AssignedToUsers.Any()) ? String.Join(", ", historicEvent.LastEntry.AssignedToUsers.Select(ri => ri.Name)) : null;
            ForwardedBy = historicEvent.LastEntry.AssignedByUser?.Name;

            // Process changed async.
            Task.Run(GetHistoryEventDetailsAndUpdateUI);
        }
        /// <summary>
        /// Runs through Task.Run, and ConfigureAwait(false) means Comment may be set from a
        /// background thread.
        /// </summary>
        private async Task GetHistoryEventDetailsAndUpdateUI()
        {
            // The web client is disposed when the request finishes or fails.
            using (var webClient = AppClient.GetWebClient())
            {

                try
                {
                    var key = HistoricEvent.EventId;

                    // Get event details via websevice
                    var eventDetails = await webClient.AppEventsClient.GetEventDetailsAsync(key, "journal", CancellationTokenSource.Token).ConfigureAwait(false);
                    // The localized "not recorded" text is kept when no journals come back.
                    string comment = AppResources.NotRecorded;
                    if (eventDetails.Journals?.Any() == true)
                    {
                        // Each journal becomes one line with its local creation time, the
                        // localized "by" and its creator's name.
                        comment = string.Join(Environment.NewLine, eventDetails.Journals.Select(j => $"{j.CreatedTimeUtcUtc.ToLocalTime().ToString(Utils.DateTimeFormat3)} {AppResources.by} {j.CreatedByUser.Name}"));
                    }
                    Comment = comment;
                }
                catch (Exception)
                {
                    // On any failure Comment keeps its previous value.
                    return;
                }
            }
        }
    }
}
