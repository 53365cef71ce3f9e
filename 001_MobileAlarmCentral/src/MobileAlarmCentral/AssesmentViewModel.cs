/*
 * Holds the state for an assessment screen: the chosen service recipient, assessment and
 * checklist, plus the checklists that belong to the assessment. Setting SelectedAssessment also
 * sets the deadline row's height and text for the view. GetCheckLists must run after
 * SelectedAssessment is set. It clears the collection and refills it from CheckList.GetCheckLists
 * using the assessment id, with IsBusy set while it loads. SelectCheckListCommand checks access to
 * "Checklists" and then either redirects or pushes a CheckListPage built from the three Selected
 * properties.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class AssesmentViewModel : BaseViewModel
    {
        private ObservableCollection<CheckList> checkListCollection;

        public ObservableCollection<CheckList> CheckListCollection
        {
            get { return checkListCollection; }
            set
            {
                if (Equals(checkListCollection, value))
                {
                    return;
                }

                checkListCollection = value;
                OnPropertyChanged(nameof(CheckListCollection));
            }
        }
        public AsyncCommand<CheckList> SelectCheckListCommand { get; }

        private ServiceRecipient _selectedServiceRecipient;

        public ServiceRecipient SelectedServiceRecipient
        {
            get { return _selectedServiceRecipient; }
            set
            {
                if (Equals(_selectedServiceRecipient, value))
                {
                    return;
                }

                _selectedServiceRecipient = value;
                OnPropertyChanged(nameof(SelectedServiceRecipient));
            }
        }
        private CheckList _selectedCheckList;

        public CheckList SelectedCheckList
        {
            get { return _selectedCheckList; }
            set
            {
                if (Equals(_selectedCheckList, value))
                {
                    return;
                }

                _selectedCheckList = value;
                OnPropertyChanged(nameof(SelectedCheckList));
            }
        }
        /// <summary>
        /// Layout height of the deadline row, set only by the SelectedAssessment setter: 30 when
        /// the assessment has a deadline and 0 otherwise.
        /// </summary>
        private double _deadlineHight;

        public double DeadlineHight
        {
            get { return _deadlineHight; }
            set
            {
                if (_deadlineHight == value)
                {
                    return;
                }

                _deadlineHight = value;
                OnPropertyChanged(nameof(DeadlineHight));
            }
        }


        private string _deadlineText;

        public string DeadlineText
        {
            get { return _deadlineText; }
            set
            {
                if (string.Equals(_deadlineText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _deadlineText = value;
                OnPropertyChanged(nameof(DeadlineText));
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
                // With a deadline, the row gets height 30 and text giving the full weekday, the
                // two-digit day, the month name and the four-digit year in the current culture.
                // Without one, height 0 hides the row, and DeadlineText keeps whatever value it
                // had before.
                if (selectedAssessment.deadLine != null)
                {
                    DeadlineHight = 30;
                    DeadlineText = selectedAssessment.deadLine?.ToString("dddd, dd MMMM yyyy");
                }
                else
                {
                    DeadlineHight = 0;
                }                

            }
        }

        public AssesmentViewModel()
        {
            CheckListCollection = new ObservableCollection<CheckList>();

            SelectCheckListCommand = new AsyncCommand<CheckList>(Selected);
        }

        /// <summary>
        /// This is async void, so callers cannot await it and cannot tell when loading is done.
        /// When no assessment is selected it does nothing and leaves the current list as it is. The
        /// collection is cleared before the await, so the view is empty while the fetch runs. A
        /// null result leaves the list empty.
        /// </summary>
        public async void GetCheckLists()
        {
            if (SelectedAssessment != null)
            {
                IsBusy = true;
                CheckListCollection.Clear();
                // The new CheckList serves only as an instance on which to call GetCheckLists.
                CheckList _checkListProperty = new CheckList();
                List<CheckList> checkLists = await _checkListProperty.GetCheckLists(SelectedAssessment.id);
                if (checkLists != null)
                {
                    foreach (var checkList in checkLists)
                    {
                        CheckListCollection.Add(checkList);
                    }
                }
                IsBusy = false;
            }
        }
        /// <summary>
        /// A null item, such as a selection being cleared, returns early. When CheckAccess matches
        /// "NoAccess" for "Checklists", the user is redirected and no page is pushed.
        /// </summary>
        private async Task Selected(CheckList checkList)
        {
            if (checkList == null)
            {
                return;
            }
            
            if (UserAccessHelper.CheckAccess("Checklists", new[] {"NoAccess"}))
            {
                await UserAccessHelper.Redirect();
                return;
            }

            await Navigation.PushAsync(new CheckListPage(SelectedServiceRecipient, SelectedAssessment, SelectedCheckList));
        }

        
    }
}
