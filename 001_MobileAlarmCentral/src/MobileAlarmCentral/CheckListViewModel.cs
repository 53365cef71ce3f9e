/*
 * Backs the screen for one checklist. SelectedCheckList is the hub: almost every display property
 * is computed from it, so its setter raises change notifications for each of them. scoreType
 * chooses which input components the view shows ("Scale", "MultipleSelection", "Text", "Time" or
 * "None"). LoadCheckList copies the checklist's check points into CheckPointCollection and must
 * run after SelectedCheckList is set. CheckBoxClickedCommand saves the checklist through
 * UpdateCheckList. AddResultCommand pushes AddResultPage with the recipient, assessment and
 * checklist.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class CheckListViewModel : BaseViewModel
    {
        private Command checkBoxClickedCommand;
        private Command addResultCommand;
        private ObservableCollection<CheckPoint> checkPointCollection;

        public Command CheckBoxClickedCommand
        {
            get { return checkBoxClickedCommand; }
            set
            {
                if (Equals(checkBoxClickedCommand, value))
                {
                    return;
                }

                checkBoxClickedCommand = value;
                OnPropertyChanged(nameof(CheckBoxClickedCommand));
            }
        }

        public Command AddResultCommand
        {
            get { return addResultCommand; }
            set
            {
                if (Equals(addResultCommand, value))
                {
                    return;
                }

                addResultCommand = value;
                OnPropertyChanged(nameof(AddResultCommand));
            }
        }

        public ObservableCollection<CheckPoint> CheckPointCollection
        {
            get { return checkPointCollection; }
            set
            {
                if (Equals(checkPointCollection, value))
                {
                    return;
                }

                checkPointCollection = value;
                OnPropertyChanged(nameof(CheckPointCollection));
            }
        }

        private ServiceRecipient selectedServiceRecipient;
        public ServiceRecipient SelectedServiceRecipient
        {
            get { return selectedServiceRecipient; }
            set
            {
                if (Equals(selectedServiceRecipient, value))
                {
                    return;
                }

                selectedServiceRecipient = value;
                OnPropertyChanged(nameof(SelectedServiceRecipient));
            }
        }
        private Assessment selectedAssessment;
        public Assessment SelectedAssessment
        {
            get { return selectedAssessment; }
            set
            {
                if (Equals(selectedAssessment, value))
                {
                    return;
                }

                selectedAssessment = value;
                OnPropertyChanged(nameof(SelectedAssessment));
            }
        }

        /// <summary>
        /// Returns "" when there is no checklist, no results or no createdDate. Otherwise it
        /// converts createdDate to local time and formats it as the weekday, date and 24-hour time
        /// with seconds.
        /// </summary>
        [Obsolete]
        public string CreatedTimeStamp
        {
            get
            {
                if (SelectedCheckList?.checklistResults?.createdDate != null)
                {
                    return TimeZone.CurrentTimeZone.ToLocalTime(SelectedCheckList.checklistResults.createdDate).ToString("dddd, dd MMMM yyyy HH:mm:ss");
                }
                else
                {
                    return "";
                }
                
            }
        }

        private CheckList selectedCheckList;

        public CheckList SelectedCheckList
        {
            get { return selectedCheckList; }
            set
            {
                if (Equals(selectedCheckList, value))
                {
                    return;
                }

                // The dependent properties are computed getters with no backing fields, so the
                // view refreshes them only because of these notifications. A new derived property
                // must be added to this list or it will go stale. CheckListEditable is not in the
                // list and is only read when the view binds.
                selectedCheckList = value;
                OnPropertyChanged(nameof(resultProperty));
                OnPropertyChanged(nameof(scoreType));
                OnPropertyChanged(nameof(checklistResults));

                OnPropertyChanged(nameof(SelectedCheckList));
                OnPropertyChanged(nameof(ShowAddResultsComponent));
                OnPropertyChanged(nameof(CreatedTimeStamp));
                OnPropertyChanged(nameof(ResultColor));
                OnPropertyChanged(nameof(ShowScaleComponents));
                OnPropertyChanged(nameof(ShowMultipleSelectionComponents));
                OnPropertyChanged(nameof(ShowDateComponents));
                OnPropertyChanged(nameof(ShowTextComponents));
                OnPropertyChanged(nameof(MultiSelectSelectedOptions));
                OnPropertyChanged(nameof(ShowCommentSection));
                OnPropertyChanged(nameof(ShowResultsComponent));
            }
        }

        /// <summary>
        /// With no checklist, this returns an empty ResultProperty. scoreType then falls back to
        /// "", and "" is not "None", so ShowResultsComponent and ShowAddResultsComponent are both
        /// true while every specific component is hidden.
        /// </summary>
        public ResultProperty resultProperty => SelectedCheckList?.resultProperty ?? new ResultProperty();

        public string scoreType => resultProperty?.scoreType ?? "";

        /// <summary>
        /// Never returns null, so ResultColor and MultiSelectSelectedOptions can read its members
        /// without checks. The fallback instance is not stored, so each read without results
        /// creates a new empty object.
        /// </summary>
        public ChecklistResults checklistResults
        {
            get
            {
                var result = SelectedCheckList?.checklistResults;
                
                if (result == null)
                {
                    result = new ChecklistResults();
                }

                return result;
            }
        }

        public List<ResultOption> MultiSelectSelectedOptions => checklistResults.selectedOptions; 

        /// <summary>
        /// A null or empty color falls back to black, "#000000".
        /// </summary>
        public string ResultColor
        {
            get
            {
                if (!string.IsNullOrEmpty(checklistResults.color))
                {
                    return checklistResults.color;
                }
                else
                {
                    return "#000000";
                }
            }
        }

        /// <summary>
        /// Evaluated on each read against the "ReadWrite" level for "Checklists".
        /// </summary>
        public bool CheckListEditable => UserAccessHelper.CheckAccess("Checklists", new[] {"ReadWrite"});

        /// <summary>
        /// Because scoreType is never null, this and ShowAddResultsComponent give the same answer:
        /// false only for the exact, case-sensitive value "None". Note that "Time" maps to the date
        /// components.
        /// </summary>
        public bool ShowResultsComponent => scoreType.Equals("None") ? false : true;

        public bool ShowAddResultsComponent => scoreType?.Equals("None") == false;

        public bool ShowScaleComponents => scoreType?.Equals("Scale") == true;

        public bool ShowMultipleSelectionComponents => scoreType?.Equals("MultipleSelection") == true;

        public bool ShowTextComponents => scoreType?.Equals("Text") == true;

        public bool ShowDateComponents => scoreType?.Equals("Time") == true;

        /// <summary>
        /// The comment section shows for every score type except "Text", including "" and "None".
        /// </summary>
        public bool ShowCommentSection => !ShowTextComponents;

        public CheckListViewModel()
        {
            CheckPointCollection = new ObservableCollection<CheckPoint>();
            CheckBoxClickedCommand = new Command(CheckBoxClicked);
            AddResultCommand = new Command(AddResult);
        }

        /// <summary>
        /// This is async void and uses the field directly, so selectedCheckList must already be
        /// set. The checklist saves itself by passing itself to its own UpdateCheckList, with
        /// IsBusy set around the call.
        /// </summary>
        private async void CheckBoxClicked()
        {
            IsBusy = true;
            await selectedCheckList.UpdateCheckList(selectedCheckList);
            IsBusy = false;
        }

        /// <summary>
        /// Clearing first means repeated calls do not add duplicates. A null checkPoints list
        /// leaves the collection empty. SelectedCheckList itself must not be null.
        /// </summary>
        public void LoadCheckList()
        {
            CheckPointCollection.Clear();
            var checkPoints = SelectedCheckList.checkPoints;
            if (checkPoints != null)
            {
                foreach (var checkPoint in checkPoints)
                {
                    CheckPointCollection.Add(checkPoint);
                }
            }
        }

        private async void AddResult()
        {
            await Navigation.PushAsync(new AddResultPage(SelectedServiceRecipient, SelectedAssessment, SelectedCheckList));
        }
    }
}
