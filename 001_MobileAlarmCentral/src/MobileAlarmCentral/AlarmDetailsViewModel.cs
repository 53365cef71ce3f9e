/*
 * Backs the alarm details screen. It turns a HealthcareAlarmOrAlert into bindable texts and
 * visibility flags, and offers commands that accept, reject, mark presence or deactivate the event
 * through AppClient. UpdateDetailsEvent fills what can be read straight from the alarm, then
 * starts GetAlarmDetailsAndUpdateUI in the background to fetch event details, the zone address and
 * presence state, which set further flags. Start subscribes to the client's AlarmOrAlertUpdated
 * and AlarmOrAlertRemoved events and starts a one-second ticker for elapsed times; Stop
 * unsubscribes. The commands share the IsLoading flag as a re-entry guard, and the state-changing
 * ones detach the client events while their call runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Veltelio;
using Newtonsoft.Json;
using Xamarin.Forms;
using MobileAlarmCentral.Resx;
using Veltelio.UnityWebService.Client;
using Xamarin.CommunityToolkit.Extensions;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Each settable property below raises PropertyChanged only when the value really changes, and
    /// setters whose value feeds a computed property also raise that property's name.
    /// </summary>
    public class AlarmDetailsViewModel : BaseAlarmDetailsViewModel
    {
        /// <summary>
        /// Set to true when a deactivation continues to the journal page instead of popping this
        /// page.
        /// </summary>
        public bool IsRemoved = false;
        private bool isDeactivateEnabled;
        /// <summary>
        /// Set in UpdateDetailsEvent to false when AppClient reports that the user has already
        /// deactivated this alarm.
        /// </summary>
        public bool IsDeactivateEnabled
        {
            get => isDeactivateEnabled;
            set
            {
                if (isDeactivateEnabled == value)
                    return;

                isDeactivateEnabled = value;
                OnPropertyChanged(nameof(IsDeactivateEnabled));
            }
        }
        private bool isDeactivateAsOut;
        /// <summary>
        /// True for special patient signal alarms; it switches the deactivation dialog's title,
        /// text and confirm button to the "Out" wording.
        /// </summary>
        public bool IsDeactivateAsOut
        {
            get => isDeactivateAsOut;
            set
            {
                if ( isDeactivateAsOut == value)
                    return;

                isDeactivateAsOut = value;
                OnPropertyChanged(nameof(IsDeactivateAsOut));
            }
        }

        private bool isPresentVisible;
        /// <summary>
        /// First computed from the event's ManageEventStatuses rights, then overwritten by
        /// SetPresenseButtonstate once the zone state arrives, so the zone state decides the final
        /// value.
        /// </summary>
        public bool IsPresentVisible
        {
            get => isPresentVisible;
            set
            {
                if (isPresentVisible == value)
                    return;

                isPresentVisible = value;
                OnPropertyChanged(nameof(IsPresentVisible));
            }
        }


        private bool isAssistanceVisible;
        /// <summary>
        /// Set only for patient signal alarms, and shown only while the alarm is in the Present
        /// state and the user holds the Assistance right.
        /// </summary>
        public bool IsAssistanceVisible
        {
            get => isAssistanceVisible;
            set
            {
                if (isAssistanceVisible == value)
                    return;

                isAssistanceVisible = value;
                OnPropertyChanged(nameof(IsAssistanceVisible));
            }
        }

        private bool isEmergencyCallVisible;
        /// <summary>
        /// Set only for patient signal alarms, when the user holds the EmergencyCall right and the
        /// alarm is Present or in Assistance.
        /// </summary>
        public bool IsEmergencyCallVisible {
            get => isEmergencyCallVisible;
            set
            {
                if (isEmergencyCallVisible == value)
                    return;

                isEmergencyCallVisible = value;
                OnPropertyChanged(nameof(IsEmergencyCallVisible));
            }
        }
        
        private bool isAcceptVisible;
        public bool IsAcceptVisible
        {
            get => isAcceptVisible;
            set
            {
                if (isAcceptVisible == value)
                    return;

                isAcceptVisible = value;
                // IsRejectWithoutAcceptVisible depends on this value, so its binding must be told
                // as well.
                OnPropertyChanged(nameof(IsRejectWithoutAcceptVisible));
                OnPropertyChanged(nameof(IsAcceptVisible));
            }
        }

        private bool isCanRejectWithoutAccept;
        /// <summary>
        /// Copied from the event details' Rights.CanRejectWithoutAccept; a missing rights object
        /// counts as false.
        /// </summary>
        public bool IsCanRejectWithoutAccept
        {
            get => isCanRejectWithoutAccept;
            set
            {
                if (isCanRejectWithoutAccept == value)
                    return;

                isCanRejectWithoutAccept = value;
                OnPropertyChanged(nameof(IsRejectWithoutAcceptVisible));
                OnPropertyChanged(nameof(IsCanRejectWithoutAccept));
            }
        }

        /// <summary>
        /// For example, accept visible and reject-without-accept allowed gives true; once the alarm
        /// is accepted, IsAcceptVisible turns false and this button hides too.
        /// </summary>
        public bool IsRejectWithoutAcceptVisible => IsAcceptVisible && IsCanRejectWithoutAccept;

        private bool isRejectVisible;
        /// <summary>
        /// Shown when the alarm already has an AcceptedBy value and the alarm allows accept or
        /// reject.
        /// </summary>
        public bool IsRejectVisible
        {
            get => isRejectVisible;
            set
            {
                if (isRejectVisible == value)
                    return;

                isRejectVisible = value;
                OnPropertyChanged(nameof(IsRejectVisible));
            }
        }

        private bool isAlarmRejected;
        /// <summary>
        /// True when the event's response status holds an entry for the signed-in user that has a
        /// RejectedTimeUtc.
        /// </summary>
        public bool IsAlarmRejected
        {
            get => isAlarmRejected;
            set
            {
                if (isAlarmRejected == value)
                    return;

                isAlarmRejected = value;
                OnPropertyChanged(nameof(IsAlarmRejected));
            }
        }

        private bool isDeactivateVisible;
        /// <summary>
        /// Follows the alarm's CanDeactivate; null counts as false.
        /// </summary>
        public bool IsDeactivateVisible
        {
            get => isDeactivateVisible;
            set
            {
                if (isDeactivateVisible == value)
                    return;

                isDeactivateVisible = value;
                OnPropertyChanged(nameof(IsDeactivateVisible));
            }
        }

        private bool isShowMapVisible;
        /// <summary>
        /// True when Locations holds at least one entry; the setter also refreshes
        /// IsAdditionalsVisible.
        /// </summary>
        public bool IsShowMapVisible
        {
            get => isShowMapVisible;
            set
            {
                if (isShowMapVisible == value)
                    return;

                isShowMapVisible = value;
                OnPropertyChanged(nameof(IsAdditionalsVisible));
                OnPropertyChanged(nameof(IsShowMapVisible));
            }
        }

        private bool isShowLocationVisible;
        /// <summary>
        /// True only after a zone address was fetched in GetAlarmDetailsAndUpdateUI;
        /// ShowLocationCommand needs that address.
        /// </summary>
        public bool IsShowLocationVisible
        {
            get => isShowLocationVisible;
            set
            {
                if (isShowLocationVisible == value)
                    return;

                isShowLocationVisible = value;
                OnPropertyChanged(nameof(IsAdditionalsVisible));
                OnPropertyChanged(nameof(IsShowLocationVisible));
            }
        }

        private bool isShowAttachmentsVisible;
        public bool IsShowAttachmentsVisible
        {
            get => isShowAttachmentsVisible;
            set
            {
                if (isShowAttachmentsVisible == value)
                    return;

                isShowAttachmentsVisible = value;
                OnPropertyChanged(nameof(IsAdditionalsVisible));
                OnPropertyChanged(nameof(IsShowAttachmentsVisible));
            }
        }

        private bool isDescriptionsVisible;
        public bool IsDescriptionsVisible
        {
            get => isDescriptionsVisible;
            set
            {
                if (isDescriptionsVisible == value)
                    return;

                isDescriptionsVisible = value;
                OnPropertyChanged(nameof(IsAdditionalsVisible));
                OnPropertyChanged(nameof(IsDescriptionsVisible));
            }
        }

        /// <summary>
        /// Hides the whole extras section when none of its entries has content; for example, no
        /// attachments, no locations, no descriptions and no zone address leave it false unless
        /// IsSupervisionVisible is set.
        /// </summary>
        public bool IsAdditionalsVisible => IsShowAttachmentsVisible || IsShowMapVisible || IsSupervisionVisible || IsShowLocationVisible || IsDescriptionsVisible;

        private Guid presentZoneId;
        /// <summary>
        /// Taken from the alarm's ZoneId; ChangeAlarmStatus sends it with UpdatePresentState when
        /// marking presence.
        /// </summary>
        public Guid PresentZoneId
        {
            get => presentZoneId;
            set
            {
                if (presentZoneId == value)
                    return;

                presentZoneId = value;
                OnPropertyChanged(nameof(PresentZoneId));
            }
        }


        private bool isReportWrongPositionButtonVisible;
        /// <summary>
        /// Copied from ShowReportWrongPositionButton for patient signal and wandering alarms only;
        /// every other alarm type sets it to false.
        /// </summary>
        public bool IsReportWrongPositionButtonVisible
        {
            get => isReportWrongPositionButtonVisible;
            set
            {
                if (isReportWrongPositionButtonVisible == value)
                    return;

                isReportWrongPositionButtonVisible = value;
                OnPropertyChanged(nameof(IsReportWrongPositionButtonVisible));
            }
        }



        /// <summary>
        /// Reads the permission from secure storage each time it is read, so it is not cached here.
        /// </summary>
        public bool ShowReportWrongPositionButton => SecureStorageHelper.IsReportWrongPositionPermissionGranted;


        private bool isAlarmTypeVisible;
        public bool IsAlarmTypeVisible
        {
            get => isAlarmTypeVisible;
            set
            {
                if (isAlarmTypeVisible == value)
                    return;

                isAlarmTypeVisible = value;
                OnPropertyChanged(nameof(IsAlarmTypeVisible));
            }
        }

        private string alarmTypeText;
        /// <summary>
        /// Filled with the nurse call label for patient signal alarms and left empty for every
        /// other type.
        /// </summary>
        public string AlarmTypeText
        {
            get => alarmTypeText;
            set
            {
                if (string.Equals(alarmTypeText, value, StringComparison.Ordinal))
                    return;

                alarmTypeText = value;
                OnPropertyChanged(nameof(AlarmTypeText));
            }
        }

        private string mainZoneTitle;
        public string MainZoneTitle
        {
            get => mainZoneTitle;
            set
            {
                if (string.Equals(mainZoneTitle, value, StringComparison.Ordinal))
                    return;

                mainZoneTitle = value;
                OnPropertyChanged(nameof(MainZoneTitle));
            }
        }

        private string deviceOrControllerName;
        /// <summary>
        /// Changing this also refreshes IsDeviceOrControllerNameVisible, which is true for any
        /// non-empty name.
        /// </summary>
        public string DeviceOrControllerName
        {
            get => deviceOrControllerName;
            set
            {
                if (string.Equals(deviceOrControllerName, value, StringComparison.Ordinal))
                    return;

                deviceOrControllerName = value;
                OnPropertyChanged(nameof(IsDeviceOrControllerNameVisible));
                OnPropertyChanged(nameof(DeviceOrControllerName));
            }
        }

        private string detailsUsername;
        public string DetailsUsername
        {
            get => detailsUsername;
            set
            {
                if (string.Equals(detailsUsername, value, StringComparison.Ordinal))
                    return;

                detailsUsername = value;
                OnPropertyChanged(nameof(IsDetailsUsernameVisible));
                OnPropertyChanged(nameof(DetailsUsername));
            }
        }

        public bool IsDetailsUsernameVisible => !string.IsNullOrEmpty(DetailsUsername);

        private string triggedOffby;
        /// <summary>
        /// Holds the first associated user's name when it differs from the resident name, and is
        /// empty otherwise.
        /// </summary>
        public string TriggedOffby
        {
            get => triggedOffby;
            set
            {
                if (string.Equals(triggedOffby, value, StringComparison.Ordinal))
                    return;

                triggedOffby = value;
                OnPropertyChanged(nameof(IsTriggedOffbyVisible));
                OnPropertyChanged(nameof(TriggedOffby));
            }
        }

        public bool IsTriggedOffbyVisible => !string.IsNullOrEmpty(TriggedOffby);
        public bool IsUsernameVisible => !string.IsNullOrEmpty(Username);
        public bool IsParentZoneVisible => !string.IsNullOrEmpty(ParentZone);
        public bool IsDeviceOrControllerNameVisible => !string.IsNullOrEmpty(DeviceOrControllerName);

        public string ResidentNameDetails => ResidentName;

        /// <summary>
        /// Returns the "not" text until the alarm has an accepted time; after that it joins the
        /// acceptor's name with the short elapsed time since acceptance. UpdateDetailsTimeElapsed
        /// raises it every second.
        /// </summary>
        public override string AcceptedBy
        {
            get { 
                if (!AlarmOrAlert.AlarmOrAlert.AcceptedTimeUtc.HasValue)
                    return AppResources.Not;

                return AlarmOrAlert.AlarmOrAlert.AcceptedBy + " " + (DateTime.UtcNow.Subtract(AlarmOrAlert.AlarmOrAlert.AcceptedTimeUtc.Value)).ToNorwegianElapsedShort();
            }
        }

        private ObservableCollection<AlarmLocationViewModel> locations;
        /// <summary>
        /// Replaced with a new collection on each UpdateDetailsEvent; each entry carries the
        /// command that ShowLocationPopupCommand runs when the entry is picked.
        /// </summary>
        public ObservableCollection<AlarmLocationViewModel> Locations 
        {
            get => locations;
            private set
            {
                if (locations == value)
                    return;

                locations = value;
                OnPropertyChanged(nameof(Locations));
            }
        }
        private ObservableCollection<AlarmEntryUserDto> residentsInfos;
        public ObservableCollection<AlarmEntryUserDto> ResidentsInfos
        {
            get => residentsInfos;
            private set
            {
                if (residentsInfos == value)
                    return;

                residentsInfos = value;
                OnPropertyChanged(nameof(ResidentsInfos));
            }
        }

        private List<string> descriptions;
        /// <summary>
        /// A plain List, so bindings only see a change when the whole list is replaced with the
        /// next event details response.
        /// </summary>
        public List<string> Descriptions
        {
            get => descriptions;
            private set
            {
                if (descriptions == value)
                    return;

                descriptions = value;
                OnPropertyChanged(nameof(Descriptions));
            }
        }

        /// <summary>
        /// Starts empty and is refilled from the site's alarm open reasons in
        /// ShowDeactivationDetailsCommand; DeactivateCommand reads it by the index picked on the
        /// details page.
        /// </summary>
        private ObservableCollection<EventOpenReasonItem> reasons = new ObservableCollection<EventOpenReasonItem>();
        
        public ObservableCollection<EventOpenReasonItem> Reasons
        {
            get => reasons;
            private set
            {
                if (reasons == value)
                    return;
                
                reasons = value;
                OnPropertyChanged(nameof(Reasons));
            }
        }
        
        /// <summary>
        /// Same life cycle as Reasons, filled from the site's alarm close solutions in display
        /// order.
        /// </summary>
        private ObservableCollection<EventCloseResolutionItem> resolutions = new ObservableCollection<EventCloseResolutionItem>();

        public ObservableCollection<EventCloseResolutionItem> Resolutions
        {
            get => resolutions;
            private set
            {
                if (resolutions == value)
                    return;

                resolutions = value;
                OnPropertyChanged(nameof(Resolutions));
            }
        }
        
        /// <summary>
        /// Reads and writes the static App.EventId, so every instance shares this value;
        /// GetAlarmDetailsAndUpdateUI sets it to this alarm's id when it finishes.
        /// </summary>
        public Guid? AlrmEventId
        {
            get { return App.EventId; }
            set
            {
                if (App.EventId == value)
                    return;
                App.EventId = value;
                OnPropertyChanged(nameof(AlrmEventId));
            }
        }

        /// <summary>
        /// A plain field without change notification; filled by the event details request and
        /// cleared before each reload caused by an update.
        /// </summary>
        public List<EventLogAttachmentItem> Attachments;

        /// <summary>
        /// If filling the details throws, the object is still built; the error message and the
        /// alarm as JSON are sent to the client's log on a background task.
        /// </summary>
        public AlarmDetailsViewModel(HealthcareAlarmOrAlert alarmOrAlert, AlarmViewType alarmViewType) : base(alarmOrAlert, alarmViewType)
        {
            try
            {
                UpdateDetailsEvent(alarmOrAlert);
            } catch (Exception latestException)
            {
                Task.Run(() => AppClient?.CreateLogEntryAsync("UpdateAlarmOrAlert Wrong Alarm " + latestException.Message, alarmOrAlert.AlarmOrAlert?.ToJson()));
            }
         }

        /// <summary>
        /// After the user confirms, the alarm is set to Present and the app's root page is replaced
        /// with a new MainPage.
        /// </summary>
        public ICommand PresentCommand => new Command(async () =>
        {
            if (await DisplayYesNoMessageAsync(string.Format(AppResources.PresentMarking, Zone), string.Format(AppResources.ConfirmPresentInTheRoom, Zone), AppResources.YesPresentMark, AppResources.NoCancel))
            {
                await ChangeAlarmStatus(AlarmStateCodes.Present);
                Application.Current.MainPage = new MainPage();
            }
        });

        /// <summary>
        /// Runs without a confirmation dialog.
        /// </summary>
        public ICommand AssistanceCommand => new Command(async () =>
        {
            await ChangeAlarmStatus(AlarmStateCodes.Assistance);
        });

        public ICommand EmergencyCallCommand => new Command(async () =>
        {
            await ChangeAlarmStatus(AlarmStateCodes.EmergencyCall);
        });
        
        /// <summary>
        /// Asks for confirmation, then decides how to deactivate. Alarms, as opposed to alerts,
        /// whose site config has both open reasons and close solutions get a modal page for
        /// choosing them. Every other case deactivates at once with no details.
        /// </summary>
        public ICommand ShowDeactivationDetailsCommand => new Command(async () =>
        {
            if (IsLoading)
                return;

            if (await DisplayYesNoMessageAsync(
                    IsDeactivateAsOut ? AppResources.Out.ToUpperInvariant() : AppResources.ConfirmDeactivate,
                    IsDeactivateAsOut ? 
                     string.Format(AppResources.WhenYouGoOutText, Zone ): AppResources.SureYouWantDeactivate,
                    IsDeactivateAsOut ? AppResources.Out.ToUpperInvariant() : AppResources.YesDeactivate,
                    AppResources.NoCancel
                ))
            {
                IsLoading = true;
                if (!AlarmOrAlert.IsAlert)
                {
                    // Sorted by DisplayOrder so the index chosen on the details page maps back to
                    // the same item in Reasons or Resolutions.
                    var reasons = App.SiteEventConfig?.AlarmOpenReasons?.OrderBy(r => r.DisplayOrder);
                    var resolutions = App.SiteEventConfig?.AlarmCloseSolutions?.OrderBy(r => r.DisplayOrder);

                    // A null list from the config leaves the earlier contents, initially empty, in
                    // place.
                    if (reasons != null)
                        Reasons =
                            new ObservableCollection<EventOpenReasonItem>(reasons);

                    if (resolutions != null)
                        Resolutions =
                            new ObservableCollection<EventCloseResolutionItem>(resolutions);

                    // For example, three reasons and no resolutions give a count of zero for
                    // Resolutions, so the details page is skipped.
                    if (Reasons.Count > 0 && Resolutions.Count > 0)
                    {
                        await Navigation.PushModalAsync(new NavigationPage(new AddDeactivationDetailsPage(this)));
                        IsLoading = false;
                    }
                    else
                    {
                        // IsLoading must be cleared first, because DeactivateCommand returns at
                        // once while it is set.
                        IsLoading = false;
                        DeactivateCommand.Execute(null);
                    }
                }
                else
                {
                    IsLoading = false;
                    DeactivateCommand.Execute(null);
                }
            }
        });

        /// <summary>
        /// The parameter is the details page's view model when called from that page and null when
        /// called directly; a non-null value means the modal details page is still open and is
        /// popped first.
        /// </summary>
        public ICommand DeactivateCommand => new Command<AddDeactivationDetailsViewModel>(async (addDeactivationDetailsViewModel) =>
        {
            if (AppClient == null || IsLoading)
                return;

            IsLoading = true;

            bool result = false;

            if (addDeactivationDetailsViewModel != null)
                await Navigation.PopModalAsync();

            // Detached so this alarm's own update or removal, caused by the deactivation, does not
            // refresh or pop this page while the command is navigating.
            AppClient.AlarmOrAlertUpdated -= OnAlarmOrAlertUpdated;
            AppClient.AlarmOrAlertRemoved -= OnAlarmOrAlertRemoved;

            // Cleared because ChangeAlarmStatus returns false without calling the server while
            // IsLoading is set.
            IsLoading = false;

            // The selected indices pick the reason and the solution out of the lists built in
            // ShowDeactivationDetailsCommand.
            if (addDeactivationDetailsViewModel != null)
                result = await ChangeAlarmStatus(AlarmStateCodes.Inactive, string.Empty, Reasons[addDeactivationDetailsViewModel.ReasonSelectedIndex]?.Reason, Resolutions[addDeactivationDetailsViewModel.ResolutionSelectedIndex]?.Solution);
            else
                result = await ChangeAlarmStatus(AlarmStateCodes.Inactive, string.Empty);

            if (result)
            {
                // A journal page follows only when a journal config exists for this event type,
                // its option is not Never, and the alarm has residents or users; otherwise the
                // details page is popped.
                var journalConfig = App.JournalSiteConfig?.FirstOrDefault(sc => sc.EventType == AlarmOrAlert.AlarmOrAlert.TypeCode);

                if (journalConfig != null && journalConfig.JournalOption != JournalOption.Never && (AlarmOrAlert.IsHasResidents || AlarmOrAlert.IsHasUsers))
                {
                    IsRemoved = true;
                    await Navigation.PushModalAsync(new NavigationPage(new AddJournalPage(AlarmOrAlert, journalConfig, AlarmViewType.JournalDetails)));
                }
                else
                    await Navigation.PopAsync();
            }
            else
            {
                // On failure the event handlers are attached again so the page keeps following the
                // alarm.
                if (AppClient != null)
                {
                    AppClient.AlarmOrAlertUpdated += OnAlarmOrAlertUpdated;
                    AppClient.AlarmOrAlertRemoved += OnAlarmOrAlertRemoved;
                }
            }
        });

        /// <summary>
        /// Rejects by calling AcceptAlarmAsync with false, then resynchronizes the client's alarm
        /// list; on success it opens the rejected page.
        /// </summary>
        public ICommand RejectCommand => new Command(async () =>
        {
            if (AppClient == null || IsLoading)
                return;

            IsLoading = true;
            AppClient.AlarmOrAlertUpdated -= OnAlarmOrAlertUpdated;
            AppClient.AlarmOrAlertRemoved -= OnAlarmOrAlertRemoved;

            var waitDialog = UIUtils.GetDialog(AppResources.WaitMessage);

            try
            {
                await AppClient.AcceptAlarmAsync(AlarmOrAlert.AlarmOrAlert, false);
                await AppClient.SynchronizeExistingAlarmsAndAlertsAsync();
            } catch(Exception latestException)
            {
                if (AppClient != null)
                {
                    AppClient.AlarmOrAlertUpdated += OnAlarmOrAlertUpdated;
                    AppClient.AlarmOrAlertRemoved += OnAlarmOrAlertRemoved;
                }
                DisplayMessage(AppResources.Fail, latestException.Message);
                IsLoading = false;
                return;
            }
            finally
            {
                waitDialog?.Dispose();
            }

            await Navigation.PushModalAsync(new AlarmRejectedPage());
        });

        /// <summary>
        /// Only the removal handler is detached here, so updates to the accepted alarm still reach
        /// OnAlarmOrAlertUpdated and refresh the buttons.
        /// </summary>
        public ICommand AcceptCommand => new Command(async () =>
        {
            if (AppClient == null || IsLoading)
                return;

            IsLoading = true;
            AppClient.AlarmOrAlertRemoved -= OnAlarmOrAlertRemoved;

            var waitDialog = UIUtils.GetDialog(AppResources.WaitMessage);
            try
            {
                await AppClient.AcceptAlarmAsync(AlarmOrAlert.AlarmOrAlert, true);
                await AppClient.SynchronizeExistingAlarmsAndAlertsAsync();
            } catch(Exception latestException)
            {
                DisplayMessage(AppResources.Fail, latestException.Message);
            }
            finally
            {
                IsLoading = false;
                if (AppClient != null)
                {
                    AppClient.AlarmOrAlertRemoved += OnAlarmOrAlertRemoved;
                }
                waitDialog?.Dispose();
            }
        });

        /// <summary>
        /// Each navigation command below checks and sets IsLoading, so a double tap cannot push the
        /// same page twice.
        /// </summary>
        public ICommand ShowAttachementsCommand => new Command(async () => {

            if (IsLoading)
                return;

            IsLoading = true;
            await Navigation.PushAsync(new AttachmentsPage(this), true);
            IsLoading = false;
        });

        public Command ShowMapCommand => new Command(async () => {

            if (IsLoading) return;

            IsLoading = true;
            // _devicePosition is the first entry of the position history from the event details,
            // or null when there is none.
            await Navigation.PushAsync(new MapPage(AlarmOrAlert, _devicePosition), true);
            IsLoading = false;
        });

        /// <summary>
        /// Does nothing until GetAlarmDetailsAndUpdateUI has stored a zone address. The address is
        /// mapped onto a Placemark, with the postal code placed in AdminArea and both address lines
        /// joined into Thoroughfare.
        /// </summary>
        public Command ShowLocationCommand => new Command(async () => {
            if (IsLoading || _zoneAddress == null)
                return;

            IsLoading = true;
            var placemark = new Xamarin.Essentials.Placemark() { 
                CountryName = _zoneAddress.Country,
                AdminArea =  _zoneAddress.PostalCode,
                Thoroughfare = _zoneAddress.AddressLine1 + " " + _zoneAddress.AddressLine2,
                Locality = _zoneAddress.PostalArea,
            };
            var options = new Xamarin.Essentials.MapLaunchOptions
            {
                Name = this.Zone
            };

            try
            {
                // Errors from the external map launch are swallowed, so the command always
                // finishes by clearing IsLoading.
                await Xamarin.Essentials.Map.OpenAsync(placemark, options);
            }
            catch (Exception) { }
            IsLoading = false;
        });

        public Command ShowLocationPopupCommand => new Command(async () => {

            if (IsLoading) return;

            IsLoading = true;
            AlarmLocationViewModel location = null;
            // With more than one location the user picks from a popup, which returns the chosen
            // item or null; with one it is used directly, and with none nothing happens.
            if (Locations.Count > 1)
            {
                var popup = new AlarmLocationsPopup() { BindingContext = this };
                object val = await Navigation.ShowPopupAsync(popup);
                if (val != null)
                    location = (AlarmLocationViewModel)val;
            }
            else
            {
                location = Locations.FirstOrDefault();
            }
            // Cleared before running the location's command, because the commands it holds check
            // IsLoading and would return at once.
            IsLoading = false;

            if (location != null)
                location.Command.Execute(location.CommandParameter);
        });

        /// <summary>
        /// Opens the positioning page for a resident, copying only the id and name into an
        /// EventUserDto.
        /// </summary>
        public Command FindResidentPositionCommand => new Command<AlarmEntryUserDto>(async (residentEntry) => {

            if (IsLoading) return;

            IsLoading = true;
            await Navigation.PushAsync(new PositioningUserItemPage(new EventUserDto
            {
                UserId = residentEntry.UserId,
                Name = residentEntry.Name,
            }, isResident: true, component: TriggerComponent.resident), true);
            IsLoading = false;
        });

        public Command ShowDescriptionsCommand => new Command(async () => {

            if (IsLoading) return;

            IsLoading = true;
            var popup = new AlarmDescriptionsPopup() { BindingContext = this };
            await Navigation.ShowPopupAsync(popup);
            IsLoading = false;
        });

        public Command ShowResidentDetailsCommand => new Command<AlarmEntryUserDto>(async (alarmEntryUserDto) =>
        {

            if (IsLoading) return;

            IsLoading = true;
            await Navigation.PushAsync(new ResidentDetailsPage(alarmEntryUserDto));
            IsLoading = false;
        });

        /// <summary>
        /// Shows the server's rules summary, or the "not available" text when the response or its
        /// summary is null; any error shows the "cannot get ruleset" text instead.
        /// </summary>
        public Command ShowRulesCommand => new Command(async () =>
        {
            if (IsLoading) return;

            IsLoading = true;
            try
            {
                var response = await AppClient.GetEventRulesDescriptionAsync(AlarmOrAlert.AlarmOrAlert.Id, CancellationTokenSource.Token);
                DisplayMessage(AppResources.RuleSets, response?.Summary ?? AppResources.NotAvailable );
            }
            catch (Exception)
            {
                DisplayMessage(AppResources.RuleSets, AppResources.CanNotGetRuleset);
            }
            IsLoading = false;
        });

        public Command CallCommand => new Command(async () => {
            await ShowCallOptions(CallCategory.TwoWaySpeech, AlarmOrAlert.AlarmOrAlert.Id);
        });


        /// <summary>
        /// Returns true only when the server update finishes without an exception. It returns false
        /// at once while IsLoading is set, so callers that set that flag themselves must clear it
        /// before calling. A Present change first marks presence in PresentZoneId, then updates the
        /// event. A failed deactivation shows a message naming the alarm and zone; other failures
        /// show the exception text.
        /// </summary>
        private async Task<bool> ChangeAlarmStatus(AlarmStateCodes alarmStateCodes, string comment = null, 
            EventOpenReason? eventOpenReason = null, EventCloseSolution? eventCloseSolution = null)
        {
            if (AppClient == null || IsLoading)
                return false;

            IsLoading = true;

            var waitDialog = UIUtils.GetDialog(AppResources.WaitMessage);
            var result = false;
            try
            {
                if(alarmStateCodes == AlarmStateCodes.Present)
                {
                    await AppClient.UpdatePresentState(PresentZoneId, true);
                }
                await AppClient.UpdateEventAsync(AlarmOrAlert.AlarmOrAlert, alarmStateCodes, comment, eventOpenReason, eventCloseSolution);
                result = true;
            } catch(Exception latestException)
            {
                if (alarmStateCodes == AlarmStateCodes.Inactive)
                    DisplayMessage(AppResources.DeactivateFailed, string.Format(AppResources.ResetEventFailed,AlarmTitleText, Zone));
                else
                    DisplayMessage(AppResources.Fail, latestException.Message);
            }

            waitDialog?.Dispose();
            IsLoading = false;

            return result;
        }

        /// <summary>
        /// Called by the constructor and by OnAlarmOrAlertUpdated for every update of this alarm.
        /// It recomputes all texts and flags from the alarm, rebuilds Locations, and then starts
        /// the background fetch of server details.
        /// </summary>
        public void UpdateDetailsEvent(HealthcareAlarmOrAlert alarmOrAlert)
        {
            UpdateAlarm(alarmOrAlert);

            switch (alarmOrAlert.AlarmOrAlert.TypeCode)
            {
                case AlarmTypeCodes.PatientSignalAlarm:
                    AlarmTypeText = AppResources.NurseCall;
                    IsAlarmTypeVisible = true;

                    IsDeactivateAsOut = alarmOrAlert.IsSpecialPatientSignalAlarm;
                    IsReportWrongPositionButtonVisible = ShowReportWrongPositionButton;
                    break;

                case AlarmTypeCodes.WanderingAlarm:
                    AlarmTypeText = string.Empty;
                    IsAlarmTypeVisible = true;
                    IsReportWrongPositionButtonVisible = ShowReportWrongPositionButton;
                    break;

                default:
                    AlarmTypeText = string.Empty;
                    IsAlarmTypeVisible = true;
                    IsReportWrongPositionButtonVisible = false;
                    break;
            }
            
            AlarmTitleText = alarmOrAlert.AlarmOrAlert.DisplayName; 

            var zones = AlarmDisplayUtils.GetZones(alarmOrAlert.AlarmOrAlert);
           
            TimeChangedOrHierarchy = AlarmDisplayUtils.GetHierarchy(zones);
            SubZoneDenominationName = DeviceNameOrZoneTitle;

            // The suffix added by an earlier update is removed before the current one is
            // appended, so the sub-zone suffix appears only once.
            var baseUsername = Username;
            if (!string.IsNullOrEmpty(usernameSuffix) && baseUsername != null && baseUsername.EndsWith(usernameSuffix, StringComparison.Ordinal))
                baseUsername = baseUsername.Substring(0, baseUsername.Length - usernameSuffix.Length);
            // For example, "Ward A (Bed 2)" with an earlier suffix " (Bed 2)" and a new sub-zone
            // "Bed 3" becomes "Ward A (Bed 3)"; an empty sub-zone leaves "Ward A".
            usernameSuffix = string.IsNullOrEmpty(SubZoneDenominationName) ? string.Empty : " (" + SubZoneDenominationName + ")";
            Username = baseUsername + usernameSuffix;

            MainZoneTitle = alarmOrAlert.IsAlert ? zones.Zone.Title : string.Empty;

            DeviceOrControllerName = alarmOrAlert.DeviceOrControllerName;
           
            AssociatedUsername = alarmOrAlert.AlarmOrAlert.Users?.FirstOrDefault()?.Name;
            // Falls back from the resident names to the zone information and then to an empty
            // string, so ResidentName is never null below.
            ResidentName = alarmOrAlert.ResidentsInfoNames ?? zones.Zone.Information ?? string.Empty;
            ResidentsInfos = new ObservableCollection<AlarmEntryUserDto>(alarmOrAlert.AlarmOrAlert.ResidentsInfo);

            TriggedOffby = !ResidentName.Equals(AssociatedUsername) ? AssociatedUsername : string.Empty;
            // Joins each resident's important information with commas.
            ImportantInformation = string.Join(", ", alarmOrAlert.AlarmOrAlert.ResidentsInfo?.Select(ri => ri.ImportantInformation));

            UpdateDetailsTimeElapsed();

            ForwardedBy = alarmOrAlert.AlarmOrAlert.Assignments?.AssignedByUser?.Name;
            // With no assignments or no assigned users this becomes an empty string rather than
            // null.
            ForwardedTo = string.Join(", ", alarmOrAlert.AlarmOrAlert.Assignments?.AssignedToUsers?.Select(u => u.Name) ?? new string[0]);

            IsDeactivateEnabled = !AppClient.IsAlarmUserDeactivatedByUser(alarmOrAlert.AlarmOrAlert);

            // Changes the alarm's own call option objects: AppPhone options become Direct, and
            // options without categories get TwoWaySpeech.
            AlarmOrAlert.AlarmOrAlert.CallOptions?.ForEach(co => {
                if (co.Type == CallConnectType.AppPhone)
                    co.Type = CallConnectType.Direct;
                if(co.Categories == null )
                    co.Categories = new List<CallCategory> { CallCategory.TwoWaySpeech };
            });
            CallOptions = AlarmOrAlert.AlarmOrAlert.CallOptions; 
            RefreshCallsUI();

            // An alarm counts as accepted when AcceptedBy holds any non-blank text; accept is
            // offered before that and reject after, and both need CanAcceptReject.
            var isAccepted = !string.IsNullOrWhiteSpace(alarmOrAlert.AlarmOrAlert.AcceptedBy);

            IsAcceptVisible = !isAccepted && (alarmOrAlert.AlarmOrAlert.CanAcceptReject ?? false);
            IsRejectVisible = isAccepted && (alarmOrAlert.AlarmOrAlert.CanAcceptReject ?? false);
            IsDeactivateVisible = alarmOrAlert.AlarmOrAlert.CanDeactivate ?? false;

           
            Locations = new ObservableCollection<AlarmLocationViewModel>();

            // A trigger GPS position adds a map entry; when resident positioning exists, every
            // associated user and resident adds an entry that opens their position page.
            if (alarmOrAlert.AlarmOrAlert.TriggerPosition != null)
            {
                Locations.Add(new AlarmLocationViewModel(AppResources.OutdoorGpsPosition, Icons.DSensor, ShowMapCommand));
            }
            if (IsResidentsPositioningExists)
            {
                alarmOrAlert.AlarmOrAlert.Users?.ForEach(ri => Locations.Add(new AlarmLocationViewModel(ri.Name, Icons.DWatch, FindResidentPositionCommand, ri)));
                alarmOrAlert.AlarmOrAlert.ResidentsInfo?.ForEach(ri => Locations.Add(new AlarmLocationViewModel(ri.Name, Icons.DWatch, FindResidentPositionCommand, ri)));
            }
            IsShowMapVisible = Locations.Any();

            // Not awaited; the flags it sets arrive after this method has returned.
            Task.Run(() => GetAlarmDetailsAndUpdateUI(alarmOrAlert.AlarmOrAlert, zones));
        }

        /// <summary>
        /// Uses one web client for every request here and disposes it in the finally block. The
        /// event details request is guarded on its own, so if it fails the zone address and
        /// presence lookups still run. It ends by raising the computed visibilities and storing
        /// this alarm's id in App.EventId.
        /// </summary>
        private async Task GetAlarmDetailsAndUpdateUI(AlarmEntryDto alarm, AlarmZones zones)
        {
            var wc = AppClient.GetWebClient();
            
            try
            {

                GetEventDetailsResponse response;
                try
                {
                    // The second argument lists the detail sections to include in the response.
                    response = (await wc.AppEventsClient.GetEventDetailsAsync(AlarmOrAlert.AlarmOrAlert.Id, "BasicInfo,Attachments,Permissions,Position,descriptions,responsestatus", CancellationTokenSource.Token).ConfigureAwait(false));
                    Attachments = response?.Attachments;

                    Descriptions = response?.Descriptions;
                    IsDescriptionsVisible = Descriptions?.Any() ?? false;

                    IsShowAttachmentsVisible = Attachments?.Any() ?? false;

                    IsAlarmRejected = response.ResponseStatus?.Any(rs => rs.RejectedTimeUtc != null && rs.UserId == App.User?.UserId) ?? false;
                    IsCanRejectWithoutAccept = response.Rights?.CanRejectWithoutAccept ?? false;
                    _devicePosition = response?.PositionHistory?.FirstOrDefault();


                    if (alarm.TypeCode == AlarmTypeCodes.PatientSignalAlarm)
                    {
                        var isPresentVisible = false;
                        var isEmergencyCall = false;
                        var isAssistance = false;

                        
                        // For example, an alarm in Present with the rights Present, Assistance and
                        // EmergencyCall hides Present and shows Assistance and EmergencyCall; an
                        // alarm in Assistance shows Present and EmergencyCall but hides
                        // Assistance.
                        foreach (var rightState in response?.Rights?.ManageEventStatuses ?? new List<AlarmStateCodes>())
                        {
                            if (rightState == AlarmStateCodes.Present)
                            {
                                isPresentVisible = alarm.StateCode != AlarmStateCodes.Present;
                            }
                            else if (rightState == AlarmStateCodes.EmergencyCall)
                            {
                                isEmergencyCall = alarm.StateCode == AlarmStateCodes.Present || alarm.StateCode == AlarmStateCodes.Assistance;
                            }
                            else if (rightState == AlarmStateCodes.Assistance)
                            {
                                isAssistance = alarm.StateCode == AlarmStateCodes.Present;
                            }
                        }
                        IsPresentVisible = isPresentVisible;
                        IsEmergencyCallVisible = isEmergencyCall;
                        IsAssistanceVisible = isAssistance;
                    }

                }
                catch (Exception latestException)
                {

                }
                var zoneId = alarm.ZoneId;
                var hasZone = true;
                PresentZoneId = zoneId;
                IsShowLocationVisible = false;
                try
                {

                    // The address is fetched only when there are no map locations and the zone is
                    // an apartment, a house or a building.
                    if ((IsShowMapVisible == false) && (hasZone))
                    {
                        if ((zones.Zone.SubType == ZoneSubType.Apartment || zones.Zone.SubType == ZoneSubType.House)
                            || zones.Zone.Type == Veltelio.UnityWebService.Client.ZoneType.Building)
                        {
                            var zoneinfo = await wc.AppZonesClient.GetZoneDetailsAsync(zoneId, "parentaddress", CancellationTokenSource.Token).ConfigureAwait(false);
                            if (zoneinfo.ParentAddress != null)
                            {
                                _zoneAddress = zoneinfo.ParentAddress;
                                IsShowLocationVisible = true;
                            }
                        }
                    }


                    // Presence state is fetched after the address lookup, and
                    // SetPresenseButtonstate then overwrites the Present visibility derived from
                    // the event rights.
                    var presentstatus = await wc.AppZonesClient.GetZoneDetailsAsync(zoneId, "state", CancellationTokenSource.Token).ConfigureAwait(false);
                    SetPresenseButtonstate(presentstatus);
                }
                catch (Exception latestException)
                {

                }

                // update call options in case device got updated
                if (hasZone && !AlarmOrAlert.IsAlert)
                    await GetCallOptionsAsync(wc, zoneId).ConfigureAwait(false);

                // These are raised again because their inputs changed in the background after the
                // first binding pass.
                OnPropertyChanged(nameof(IsRejectWithoutAcceptVisible));
                OnPropertyChanged(nameof(IsAdditionalsVisible));

                App.EventId = AlarmOrAlert.AlarmOrAlert.Id;
                OnPropertyChanged(nameof(AlrmEventId));
                
            }
            finally
            {
                wc?.Dispose();
            }
        }

        /// <summary>
        /// Shows Present when the zone allows setting presence and nobody is present yet. It is
        /// also shown whenever the zone allows presence and the Assistance button is hidden; for
        /// example, CanSetPresent true, Present true and no Assistance button first give false,
        /// then true.
        /// </summary>
        private void SetPresenseButtonstate(GetZoneDetailsResponse presentstatus)
        {
            if (presentstatus.State != null)
            {
                if (presentstatus.State.CanSetPresent)
                {
                    if (presentstatus.State.Present)
                    {
                        IsPresentVisible = false;
                    }
                    else
                    {
                        IsPresentVisible = true;
                    }
                }
                else
                {
                    IsPresentVisible = false;
                }
            }
            else
            { 
                IsPresentVisible = false;
            }

            if (presentstatus.State.CanSetPresent && !IsAssistanceVisible)
            {
                IsPresentVisible = true;
            }
        }

        /// <summary>
        /// Raises AcceptedBy so its elapsed part is recomputed, then lets the base update its own
        /// elapsed texts.
        /// </summary>
        public void UpdateDetailsTimeElapsed()
        {
            OnPropertyChanged(nameof(AcceptedBy));

            UpdateTimeElapsed();
        }

        /// <summary>
        /// Ticks once a second until the token is cancelled; the cancelled delay throws
        /// OperationCanceledException, which ends the loop.
        /// </summary>
        private async Task UpdateElapsedAsync(CancellationToken cancellationToken)
        {
            while (true)
            {
                UpdateDetailsTimeElapsed();
                try
                {
                    await Task.Delay(1000, cancellationToken).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Pops this page on the main thread when the removed alarm is the one shown and an
        /// AlarmDetailsPage is in the navigation stack. It does nothing while another action holds
        /// IsLoading, and errors are swallowed.
        /// </summary>
        public async void OnAlarmOrAlertRemoved(object sender, HealthcareAlarmOrAlertEventArgs e)
        {
            if (IsLoading )
                return;

            IsLoading = true;

            try
            {
                if (Navigation.NavigationStack.Count == 0)
                    return;

                var currentPageList = Navigation.NavigationStack.Where((Page page) => page.GetType() == typeof(AlarmDetailsPage)).ToList();
                if (!currentPageList.Any())
                    return;
                
                    if (e.AlarmOrAlert.AlarmOrAlert.Id == AlarmOrAlert.AlarmOrAlert.Id)
                {
                    await UIUtils.InvokeOnMainThreadAsync(
                         async () => await Navigation.PopAsync(true)
                     );
                }

                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                 IsLoading = false;
            }
            
        }

        /// <summary>
        /// Clears attachments and the device position so values from before the update are not
        /// shown until the new details request refills them.
        /// </summary>
        void OnAlarmOrAlertUpdated(object sender, HealthcareAlarmOrAlertEventArgs e)
        {
            if (e.AlarmOrAlert.AlarmOrAlert.Id == AlarmOrAlert.AlarmOrAlert.Id) {
                Attachments = null;
                _devicePosition = null; 
                UpdateDetailsEvent(e.AlarmOrAlert);
            }
        }

        /// <summary>
        /// Subscribes to the client's events unless an action is running, and starts the
        /// elapsed-time ticker with the shared cancellation token.
        /// </summary>
        public override void Start()
        {
            base.Start();
            if (AppClient != null && !IsLoading)
            {
                AppClient.AlarmOrAlertUpdated += OnAlarmOrAlertUpdated;
                AppClient.AlarmOrAlertRemoved += OnAlarmOrAlertRemoved;
            }
           var task =  Task.Run(() => UpdateElapsedAsync(CancellationTokenSource.Token));
        }

        /// <summary>
        /// Detaches both handlers before the base stop runs.
        /// </summary>
        public override void Stop()
        {
            if (AppClient != null)
            {
                AppClient.AlarmOrAlertUpdated -= OnAlarmOrAlertUpdated;
                AppClient.AlarmOrAlertRemoved -= OnAlarmOrAlertRemoved;
            }
            base.Stop(); 
        }

        /// <summary>
        /// The first position from the event details' history, handed to MapPage.
        /// </summary>
        private PositionItem _devicePosition;
        /// <summary>
        /// The parent address from the zone lookup, used by ShowLocationCommand.
        /// </summary>
        private ZoneAddress _zoneAddress;
        /// <summary>
        /// The suffix last added to Username, kept so the next update can strip it before adding
        /// the new one.
        /// </summary>
        private string usernameSuffix;




        /// <summary>
        /// Opens the report page with the alarm id and the first zone entry's id and name converted
        /// to strings, tagged as an alarm report.
        /// </summary>
        public ICommand ReportWrongPositionCommand => new Command(async () =>
        {
            if (IsLoading) return;
            if (AlarmOrAlert.AlarmOrAlert != null)
            {
                Guid? alarmId = AlarmOrAlert.AlarmOrAlert?.Id;
                Guid? zoneId = AlarmOrAlert.AlarmOrAlert?.ZoneInfo[0]?.ZoneId;
                var reportWrongPosition = new ReportWrongPositionObject(
                    alarmId.HasValue ? alarmId.Value.ToString() : null,
                    zoneId.HasValue ? zoneId.Value.ToString() : null,
                    AlarmOrAlert.AlarmOrAlert?.ZoneInfo[0]?.Name,
                    TriggerComponent.alarm
                    );
                await Navigation.PushAsync(new ReportWrongPosition(reportWrongPosition), true);
            }
        });
    }
}
