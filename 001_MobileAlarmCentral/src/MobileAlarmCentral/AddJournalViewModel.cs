/*
 * Backs a screen for writing a journal entry about either a live alarm or alert, or a historic
 * event. Each constructor loads the journal categories and the people involved, and pre-selects
 * them where it can. SendJournalCommand checks that both pickers have a selection, confirms an
 * empty description with the user and posts the entry through AppClient. On success it waits three
 * seconds and leaves through BackCommand. IsLoading is shared by all three commands and stops them
 * from running while a request or navigation is in progress, and IsSuccess blocks a second submit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Veltelio;
using Veltelio.UnityWebService.Client;
using MobileAlarmCentral.Resx;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Syncfusion.XForms.ComboBox;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Holds the pickers, validation flags and commands for one journal entry; the alarm or
    /// historic event itself comes from the AlarmViewModel base.
    /// </summary>
    public class AddJournalViewModel : AlarmViewModel
    {
        bool isSuccess;
        public bool IsSuccess
        {
            get { return isSuccess; }
            private set
            {
                if (isSuccess == value)
                    return;
                isSuccess = value;
                OnPropertyChanged(nameof(IsSuccess));
            }
        }

        /// <summary>
        /// Exit without journaling is offered only when the site makes journaling optional and the
        /// screen is not the journal-history detail view.
        /// </summary>
        public bool IsCancelVisible => JournalSiteConfigEntry?.JournalOption == JournalOption.Optional && AlarmViewType != AlarmViewType.JournalHistoryDetails;

        bool isJournalCategoriesVisible = true;
        public bool IsJournalCategoriesVisible
        {
            get => isJournalCategoriesVisible;
            private set
            {
                if (isJournalCategoriesVisible == value)
                    return;
                isJournalCategoriesVisible = value;
                OnPropertyChanged(nameof(IsJournalCategoriesVisible));
            }
        }

        bool isResidentsVisible = true;
        public bool IsResidentsVisible
        {
            get => isResidentsVisible;
            private set
            {
                if (isResidentsVisible == value)
                    return;
                isResidentsVisible = value;
                OnPropertyChanged(nameof(IsResidentsVisible));
            }
        }

        bool isJournalCategoriesError;
        public bool IsJournalCategoriesError
        {
            get => isJournalCategoriesError;
            private set
            {
                if (isJournalCategoriesError == value)
                    return;
                isJournalCategoriesError = value;
                OnPropertyChanged(nameof(IsJournalCategoriesError));
            }
        }

        bool isResidentsError;
        public bool IsResidentsError
        {
            get => isResidentsError;
            private set
            {
                if (isResidentsError == value)
                    return;
                isResidentsError = value;
                OnPropertyChanged(nameof(IsResidentsError));
            }
        }

        /// <summary>
        /// An index of -1 means nothing is chosen, so the hint appears only after a category has
        /// been picked.
        /// </summary>
        public bool IsJournalCategoriesHintVisible => JournalCategorySelectedIndex > -1;

        public bool IsResidentsHintVisible => ResidentSelectedIndex > -1;

        JournalSiteConfigEntry journalSiteConfigEntry;
        public JournalSiteConfigEntry JournalSiteConfigEntry
        {
            get => journalSiteConfigEntry;
            private set
            {
                if (Equals(journalSiteConfigEntry, value))
                    return;
                journalSiteConfigEntry = value;
                // IsCancelVisible is computed from this entry, so bindings to it must also be told
                // when the entry changes.
                OnPropertyChanged(nameof(IsCancelVisible));
                OnPropertyChanged(nameof(JournalSiteConfigEntry));
            }
        }

        ObservableCollection<JournalCategoryViewModel> journalCategories = new ObservableCollection<JournalCategoryViewModel>();
        public ObservableCollection<JournalCategoryViewModel> JournalCategories
        {
            get => journalCategories;
            private set
            {
                if (Equals(JournalCategories, value))
                    return;
                journalCategories = value;
                OnPropertyChanged(nameof(JournalCategories));
            }
        }

        ObservableCollection<ResidentViewModel> residents = new ObservableCollection<ResidentViewModel>();
        public ObservableCollection<ResidentViewModel> Residents
        {
            get => residents;
            private set
            {
                if (Equals(Residents, value))
                    return;
                residents = value;
                OnPropertyChanged(nameof(Residents));
            }
        }

        /// <summary>
        /// Starts at -1 (no selection); FillJournalCategories sets it to 0 when there is exactly
        /// one category, and SendJournalCommand treats -1 as a validation error.
        /// </summary>
        int journalCategorySelectedIndex = -1;
        public int JournalCategorySelectedIndex
        {
            get => journalCategorySelectedIndex;
            set
            {
                if (journalCategorySelectedIndex == value)
                    return;
                journalCategorySelectedIndex = value;
                OnPropertyChanged(nameof(IsJournalCategoriesHintVisible));
                OnPropertyChanged(nameof(JournalCategorySelectedIndex));
            }
        }

        int residentSelectedIndex = -1;
        public int ResidentSelectedIndex
        {
            get => residentSelectedIndex;
            set
            {
                if (residentSelectedIndex == value)
                    return;
                residentSelectedIndex = value;
                OnPropertyChanged(nameof(IsResidentsHintVisible));
                OnPropertyChanged(nameof(ResidentSelectedIndex));
            }
        }

        string description;
        public string Description
        {
            get => description;
            set
            {
                // Ordinal comparison avoids raising a change notification when the text is
                // identical.
                if (string.Equals(description, value, StringComparison.Ordinal))
                    return;
                description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public string FinalMessage => AlarmViewType == AlarmViewType.JournalHistoryDetails ? AppResources.Journaled : AppResources.JournalRecorded;

        /// <summary>
        /// Builds the person list from the live alarm's residents plus its users, then lets
        /// UpdateAlarm load the alarm state.
        /// </summary>
        public AddJournalViewModel(HealthcareAlarmOrAlert alarmOrAlert, JournalSiteConfigEntry journalSiteConfigEntry, AlarmViewType alarmViewType) : base(alarmOrAlert, alarmViewType)
        {
            FillJournalCategories(journalSiteConfigEntry);

            IEnumerable<AlarmEntryUserDto> combinedResidents = Enumerable.Empty<AlarmEntryUserDto>();
            if (alarmOrAlert.IsHasResidents)
                combinedResidents = combinedResidents.Union(alarmOrAlert.AlarmOrAlert.ResidentsInfo);

            if (alarmOrAlert.IsHasUsers)
            {
                // The list is copied so that the filter below checks against a fixed set; a lambda
                // that captured combinedResidents itself would see the variable after it is
                // reassigned to the union below. Example: residents A, B and users B, C give A, B,
                // C.
                IEnumerable<AlarmEntryUserDto> residentsOnly = combinedResidents.ToList();
                combinedResidents = combinedResidents.Union(alarmOrAlert.AlarmOrAlert.Users.Where(u => !residentsOnly.Any(cr => cr.UserId.Equals(u.UserId))));
            }
            FillResidents(combinedResidents);
            UpdateAlarm(alarmOrAlert);
        }

        public AddJournalViewModel(HistoricEventItemDto historicEvent, JournalSiteConfigEntry journalSiteConfigEntry, AlarmViewType alarmViewType) : base(historicEvent, alarmViewType)
        {
            FillJournalCategories(journalSiteConfigEntry);

            IEnumerable<AlarmEntryUserDto> combinedResidents = Enumerable.Empty<AlarmEntryUserDto>();
            if (historicEvent.IsHasResidents)
                combinedResidents = combinedResidents.Union(historicEvent.LastEntry.ResidenceUsers);

            // Unlike the live-alarm constructor, this one does no UserId filter, so duplicates are
            // dropped only as far as Union's default equality for AlarmEntryUserDto detects them.
            if (historicEvent.IsHasUsers)
                combinedResidents = combinedResidents.Union(historicEvent.LastEntry.DeviceAssociatedUsers);
            FillResidents(combinedResidents);
            UpdateAlarm(historicEvent);
        }

        public ICommand SendJournalCommand => new Command(async () =>
        {
            // Both flags are set before the guard so that the UI marks every missing selection at
            // once, not just the first.
            IsJournalCategoriesError = JournalCategorySelectedIndex == -1;
            IsResidentsError = ResidentSelectedIndex == -1;
            if (IsLoading || IsSuccess || IsResidentsError || IsJournalCategoriesError)
                return;

            // A null or whitespace-only description asks for confirmation; declining returns and
            // the entry is not sent.
            if (string.IsNullOrEmpty(Description?.Trim()))
            {
                if (!await DisplayYesNoMessageAsync(AppResources.NotCommented, AppResources.YouHaveNotCommented, AppResources.Journalist, AppResources.Back))
                    return;
            }

            IsError = false;
            IsLoading = true;
            try
            {
                // A live alarm supplies its own Id; when there is none, the historic event's
                // EventId is used. The selected indexes are valid here because the -1 cases
                // returned above.
                await AppClient.CreateJournalEntryAsync(AlarmOrAlert.AlarmOrAlert?.Id ?? HistoricEvent.EventId, Residents[ResidentSelectedIndex].Resident.UserId, JournalCategories[JournalCategorySelectedIndex].JournalCategory, Description, CancellationToken.None);
                IsLoading = false;
                IsSuccess = true;

                // After journaling from history, the history list on the flyout detail's root page
                // is refreshed so it shows the new journal state.
                if (AlarmViewType == AlarmViewType.JournalHistoryDetails)
                {
                    var page = App.Current.MainPage as FlyoutPage;
                    if (page != null)
                    {
                        var viewModel = (((page.Detail as NavigationPage).RootPage).BindingContext as AlarmsHistoryViewModel);
                        if (viewModel != null)
                            viewModel.Refresh(true);
                    }
                }
                // The pause gives time to show FinalMessage before leaving; cancelling the token
                // ends the pause with a TaskCanceledException, which the catch below does not
                // report as an error.
                await Task.Delay(3000, CancellationTokenSource.Token);
                BackCommand.Execute(null);
            }
            catch (Exception ex)
            {
                // A 400 response asks the user to try again or exit. IsLoading is cleared before
                // either choice, because both commands ignore calls while it is true.
                if (ex is ApiException && (ex as ApiException).StatusCode == 400)
                {
                    var retry = await DisplayYesNoMessageAsync(string.Empty, AppResources.UserNotConnectedEpr, AppResources.TryAgain, AppResources.Exit);
                    IsLoading = false;
                    if (retry)
                        SendJournalCommand.Execute(null);
                    else
                        BackCommand.Execute(null);
                    return;
                }
                else if (!(ex is TaskCanceledException && CancellationTokenSourceExtensions.IsCancelled(CancellationTokenSource)))
                    IsError = true;
            }
            IsLoading = false;
        });

        public ICommand ExitCommand => new Command(async () =>
        {
            // Ignored while a send is running, so the user cannot leave mid-request.
            if (IsLoading)
                return;

            IsError = false;
            // Asks for confirmation, and closes the screen through BackCommand only if the user
            // answers yes.
            if (await DisplayYesNoMessageAsync(AppResources.ExitWithoutJournaling + "?", AppResources.SureQuitWithNoLogging, AppResources.YesFinish, AppResources.NoReturn))
                BackCommand.Execute(null);
        });

        /// <summary>
        /// Stops the view model first, then sets IsLoading so that no other command runs during
        /// navigation. The history detail view pops back to the root page, and other views close
        /// the modal page.
        /// </summary>
        public ICommand BackCommand => new Command(async () =>
        {
            if (IsLoading)
                return;

            Stop();
            IsLoading = true;
            if (AlarmViewType == AlarmViewType.JournalHistoryDetails)
                await Navigation.PopToRootAsync();
            else
                await UIUtils.NavigationPopModalAsync(Navigation);
        });

        /// <summary>
        /// Must run before anything reads JournalCategories. A null entry or a null category list
        /// leaves the list empty, so sending will flag a category error.
        /// </summary>
        void FillJournalCategories(JournalSiteConfigEntry journalSiteConfigEntry)
        {
            JournalSiteConfigEntry = journalSiteConfigEntry;
            JournalSiteConfigEntry?.JournalCategories?.ForEach(c => JournalCategories.Add(new JournalCategoryViewModel(c)));
            // With only one category there is nothing to choose, so the picker is hidden and the
            // category is selected automatically.
            if (JournalCategories.Count == 1)
            {
                IsJournalCategoriesVisible = false;
                JournalCategorySelectedIndex = 0;
            }
        }

        /// <summary>
        /// Adds people in the enumeration order of combinedResidents, so an index found in that
        /// sequence is also an index into Residents, which starts empty.
        /// </summary>
        void FillResidents(IEnumerable<AlarmEntryUserDto> combinedResidents)
        {
            combinedResidents.ForEach(r => Residents.Add(new ResidentViewModel(r)));
            // A single person is hidden and auto-selected. With none, the index stays -1 and
            // sending flags a resident error.
            if (Residents.Count == 1)
            {
                IsResidentsVisible = false;
                ResidentSelectedIndex = 0;
            }
            else if (Residents.Count > 1)
            {
                // With several people, the first one also listed as a device user is preselected:
                // Users for a live alarm, or DeviceAssociatedUsers for a historic event, where
                // ResidenceUsers is tried if none match. If nothing matches, the picker stays
                // unselected.
                AlarmEntryUserDto selected = null;
                if (AlarmOrAlert.AlarmOrAlert != null)
                {
                    selected = combinedResidents.FirstOrDefault(u => AlarmOrAlert.AlarmOrAlert.Users?.Any(cr => u.UserId.Equals(cr.UserId)) ?? false);
                }
                else if (HistoricEvent?.LastEntry != null)
                {
                    selected = combinedResidents.FirstOrDefault(u => HistoricEvent.LastEntry.DeviceAssociatedUsers.Any(cr => u.UserId.Equals(cr.UserId)));
                    if (selected == null)
                        selected = combinedResidents.FirstOrDefault(u => HistoricEvent.LastEntry.ResidenceUsers.Any(cr => u.UserId.Equals(cr.UserId)));
                }
                if (selected != null)
                    ResidentSelectedIndex = combinedResidents.IndexOf(selected);
            }
        }
    }
}
