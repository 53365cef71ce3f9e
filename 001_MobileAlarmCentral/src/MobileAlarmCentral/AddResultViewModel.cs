using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Inneholder attributter og oppførsel for siden som viser informasjon
    /// knyttet til <see cref="Assessment"/> og objekter
    /// </summary>
    public class AddResultViewModel : BaseViewModel
    {
        #region konstruktør

        /// <summary>
        /// Initialiserer en ny forekomst av <see cref="AddResultViewModel"/>
        /// </summary>
        public AddResultViewModel()
        {
            MultiSelectionOptions = new ObservableCollection<ResultOption>();
            MultiSelectSelectedOptions = new List<ResultOption>();
            // The bool parameter is passed through to SaveResult and CanSaveResult, and neither of
            // them reads it.
            SaveCommand = new Command<bool>(SaveResult, CanSaveResult);
            ExitCommand = new Command(ExitToPreviousPage);
            SelectOptionCommand = new Command<ResultOption>(SelectOption);
        }

        #endregion

        #region Variabel deklarasjoner

        private Command _saveCommand;
        private Command _exitCommand;
        private ObservableCollection<ResultOption> _multiSelectionOptions;
        private List<ResultOption> _multiSelectSelectedOptions;
        private ServiceRecipient _selectedServiceRecipient;
        private Assessment _selectedAssessment;
        private CheckList selectedCheckList;
        private string score;
        public string comment;
        private double _calculatedCellHeigt;
        private string pickedDate;

        #endregion

        #region Eiendommer

        /// <summary>
        /// Henter eller angir en kommando som brukes til å lagre resultatet av vurderingen
        /// </summary>
        public Command SaveCommand { get => _saveCommand; set { if (Equals(_saveCommand, value)) return; _saveCommand = value; OnPropertyChanged(); } }

        /// <summary>
        /// Henter eller angir en kommando som brukes til å avslutte den gjeldende vurderingssiden
        /// </summary>
        public Command ExitCommand { get => _exitCommand; set { if (Equals(_exitCommand, value)) return; _exitCommand = value; OnPropertyChanged(); } }

        /// <summary>
        /// Henter eller angir en kommando som brukes til å velge valgt evalueringsalternativ
        /// </summary>
        public Command<ResultOption> SelectOptionCommand { get; }

        /// <summary>
        /// Henter eller angir alternativene som kan velges i vurderingen.
        /// </summary>
        public ObservableCollection<ResultOption> MultiSelectionOptions { get => _multiSelectionOptions; set { if (Equals(_multiSelectionOptions, value)) return; _multiSelectionOptions = value; OnPropertyChanged(nameof(CanSave)); OnPropertyChanged(); } }

        /// <summary>
        /// Henter eller angir alternativene som er valgt i vurderingen.
        /// </summary>
        public List<ResultOption> MultiSelectSelectedOptions { get => _multiSelectSelectedOptions; set { if (Equals(_multiSelectSelectedOptions, value)) return; _multiSelectSelectedOptions = value; OnPropertyChanged(); } }

        /// <summary>
        /// Henter eller angir en tjenestemottaker som relateres til serviceinstansen.
        /// </summary>
        public ServiceRecipient SelectedServiceRecipient { get => _selectedServiceRecipient; set { if (Equals(_selectedServiceRecipient, value)) return; _selectedServiceRecipient = value; OnPropertyChanged(); } }

        /// <summary>
        /// Henter eller angir en forekomst av <see cref="Assessment"/> som relateres til gjeldende vurderingsside
        /// </summary>
        public Assessment SelectedAssessment { get => _selectedAssessment; set { if (Equals(_selectedAssessment,value)) return; _selectedAssessment = value; OnPropertyChanged(); } }

        /// <summary>
        /// Henter eller angir gjeldende sjekkliste for vurderingen
        /// </summary>
        public CheckList SelectedCheckList { get { return selectedCheckList ?? new CheckList(); } set { if (Equals(selectedCheckList, value)) return; selectedCheckList = value; OnPropertyChanged("resultProperty"); OnPropertyChanged(nameof(SingleSelection)); OnPropertyChanged(nameof(ScoreRanges)); OnPropertyChanged(nameof(scoreType)); OnPropertyChanged(nameof(ShowScaleComponents)); OnPropertyChanged(nameof(ShowTextComponents)) ; OnPropertyChanged(nameof(ShowMultipleSelectionComponents)); OnPropertyChanged(nameof(ShowDateComponents)); OnPropertyChanged(nameof(checklistResults)); OnPropertyChanged(nameof(SelectedCheckList)); OnPropertyChanged(nameof(CanSave)); } }

        /// <summary>
        /// Henter eller angir score for gjeldende vurdering
        /// </summary>
        public string Score { get => score; set { if (String.Equals(score, value)) return; score = value; OnPropertyChanged(nameof(Score)); OnPropertyChanged(nameof(CanSave)); } }

        /// <summary>
        /// Henter eller angir kommentar for gjeldende vurdering
        /// </summary>
        public string Comment { get => comment; set { if (String.Equals(comment, value)) return; comment = value; OnPropertyChanged(nameof(Comment)); OnPropertyChanged(nameof(CanSave)); } }

        /// <summary>
        /// Henter eller angir cellehøyden til det valgte vurderingsalternativet
        /// </summary>
        public double CalculatedCellHeight
        {
            get
            {
                return _calculatedCellHeigt
;
            }
            set
            {
                if (_calculatedCellHeigt == value) return;
                _calculatedCellHeigt = value; OnPropertyChanged();

            }
        }

        /// <summary>
        /// Henter eller angir dato fra dato-velgeren for gjeldende vurdering
        /// </summary>
        public string PickedDate {
            // If no date has been picked, today's date is shown, so the date-type check in CanSave
            // always passes.
            get
            {
                if(string.IsNullOrEmpty(pickedDate))
                {
                    return DateTime.Today.ToString();
                }
                return pickedDate;
            }
            set { if (String.Equals(pickedDate, value)) return; pickedDate = value; OnPropertyChanged(nameof(CanSave)); OnPropertyChanged(nameof(PickedDate)); } }

        /// <summary>
        /// Bestemmer om vurderingsresultatet kan lagres, avhengig av hvilken tilbakemeldingstype som blir brukt
        /// </summary>
        public bool CanSave
        {
            get
            {
                // For scale results an empty or non-numeric Score returns false.
                if (ShowScaleComponents)
                {
                    if (!String.IsNullOrEmpty(Score))
                    {
                        // Both queries reduce to the distinct bounds; with ranges 1–5 and 6–10 the
                        // accepted span is 1 to 10, and with no ranges nothing is accepted.
                        var maxLimit = from d in ScoreRanges select d into g group g by g.maximum into g select g.Max(i => i.maximum);
                        var minLimit = from d in ScoreRanges select d into g group g by g.minimum into g select g.Min(i => i.minimum);
                        // minLimit.First() and maxLimit.Last() take the first and last groups in
                        // list order, not the smallest or largest bound, so this depends on the
                        // ranges being stored in ascending order.
                        if (int.TryParse(Score, out int scoreValue) && minLimit.Any()
                          && (scoreValue >= Convert.ToInt32(minLimit.First()))
                          && (scoreValue <= Convert.ToInt32(maxLimit.Last())))
                        {
                            return true;
                        }
                        return false;
                    }
                }
                else if(ShowMultipleSelectionComponents)
                {
                    // Reads the flag that SelectOption keeps in sync, not
                    // MultiSelectSelectedOptions.
                    return MultiSelectionOptions.Where(x => x._selected == true).Any();
                }
                else if (ShowTextComponents)
                {
                    return !String.IsNullOrEmpty(Comment);
                }
                else if (ShowDateComponents)
                {
                    return !String.IsNullOrEmpty(PickedDate);
                }

                return false;
            }

        }

        private bool CanSaveResult(bool canLogin)
        {
            return CanSave;
        }

        public bool SingleSelection
        {
            get
            {
                // Single selection applies only to multiple-choice results that explicitly
                // disallow more than one choice; when the flag is unset, multiple choices are
                // allowed.
                if(ShowMultipleSelectionComponents)
                {
                    if(resultProperty?.allowMultipleSelection == false)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Få poengområdene for gjeldende egendefinert nummervurdering
        /// </summary>
        public List<ScoreRanges> ScoreRanges => resultProperty.scoreRanges ?? new List<ScoreRanges>();

        /// <summary>
        /// Sjekk at resultattypen og beslutningen er lagret i checkList
        /// </summary>
        public ResultProperty resultProperty => SelectedCheckList.resultProperty ?? new ResultProperty();

        
        /// <summary>
        /// Få tilbakemeldingstype for gjeldende vurdering
        /// </summary>
        public ChecklistResults checklistResults => SelectedCheckList.checklistResults ?? new ChecklistResults(null, default(DateTime), null, null, null, null, null, null);

        public string scoreType => resultProperty?.scoreType ??  ""; 

        /// <summary>
        /// scoreType is compared with the enum member names as text, so the stored value has to
        /// match that spelling and case exactly.
        /// </summary>
        public bool ShowScaleComponents => scoreType?.Equals(ScoreType.Scale.ToString()) ?? false;

        public bool ShowTextComponents => scoreType?.Equals(ScoreType.Text.ToString()) ?? false;

        public bool ShowMultipleSelectionComponents => scoreType?.Equals(ScoreType.MultipleSelection.ToString()) ?? false;

        /// <summary>
        /// The Time score type drives the date picker.
        /// </summary>
        public bool ShowDateComponents => scoreType?.Equals(ScoreType.Time.ToString()) ?? false;

        #endregion

        #region Metoder


        public void SetDataSource()
        {
            // The cell height has to be worked out after SelectedCheckList is set, because it
            // reads scoreType.
            CalculateCellHeight();
            if(resultProperty?.resultOptions != null)
            {
                // Options are appended each time this runs, so calling it twice shows every option
                // twice.
                foreach (var resultOption in resultProperty?.resultOptions)
                {
                    MultiSelectionOptions.Add(resultOption);
                }
            }
            OnPropertyChanged(nameof(CanSave));
        }
        private void SaveResult(bool canLogin)
        {
            ChecklistResults final;
            string score, comment;
            DateTime date;

            // Each result type fills only its own fields in the copy; the others are passed as
            // null and date stays at its default.
            if (scoreType.Equals(ScoreType.Scale.ToString()))
            {
                score = Score;
                comment = Comment;
                date = default(DateTime);

                final = checklistResults.Copy(null, date, null, score, null, comment
                  , null, null);
                SendSaveResults(final);
            }
            else if (scoreType.Equals(ScoreType.MultipleSelection.ToString()))
            {
                var selections = MultiSelectSelectedOptions;
                comment = Comment;
                date = default(DateTime);
                final = checklistResults.Copy(null, date, null, null, null, comment
                    ,null, selections);
                SendSaveResults(final);
            }
            else if (scoreType.Equals(ScoreType.Text.ToString()))
            {
                // The text is the result itself, shown as its score under Last result.
                comment = Comment;
                date = default(DateTime);
                final = checklistResults.Copy(null, date, null, comment, null, comment
                    , null, null);
                SendSaveResults(final);
            }
            else if (scoreType.Equals(ScoreType.Time.ToString()))
            {
                // pickedDate is a string, so this format pattern has no effect and the value
                // passes through unchanged.
                string time = string.Format("{0:dd/MM/yyyy}", pickedDate);
                if(string.IsNullOrEmpty(time))
                    time = DateTime.Today.ToString();
                // Keeps only the date part, in the culture's short form, for example
                // "25/12/2024 00:00:00" becomes "25/12/2024".
                if (DateTime.TryParse(time, out DateTime parsedDate))
                    time = parsedDate.ToShortDateString();
                else if (time.Length > 10)
                    time = time.Substring(0, 10).ToString();

                comment = Comment;
                date = default(DateTime);
                final = checklistResults.Copy(null, date, null, time, null, comment
                    , null, null);
                SendSaveResults(final);
            }
        }


        private async void SendSaveResults(ChecklistResults checklistResults)
        {
            // The results are set on the checklist before the update is sent, so they stay in
            // memory even if the update fails.
            IsBusy = true;
            SelectedCheckList.checklistResults = checklistResults;
           
            // Leaves the page only when the update reports success; otherwise the user stays here
            // and can try again.
            if (await selectedCheckList.UpdateCheckList(SelectedCheckList)){
                ExitToAssesmentPage();
            }
            IsBusy = false;
        }

        private async void ExitToPreviousPage()
        {
            await Navigation.PopAsync();
        }

        private async void ExitToAssesmentPage()
        {
            // Removes the page just below this one before popping, so the user goes back two
            // levels in one step; this needs at least two pages on the stack.
            Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
            await Navigation.PopAsync();
        }

      
        private void SelectOption(ResultOption resultOption)
        {
            if (SingleSelection)
            {
                // In single selection the list is replaced with a fresh one, so at most one option
                // is ever recorded.
                MultiSelectSelectedOptions = new List<ResultOption>();
                // Tapping an option that is already selected leaves the list empty, and the loop
                // below then marks no option as selected.
                if (!resultOption._selected)
                {
                    MultiSelectSelectedOptions.Add(resultOption);
                }
                foreach(var option in MultiSelectionOptions)
                {
                    if (option.name == resultOption.name)
                    {
                        option._selected = MultiSelectSelectedOptions.Count > 0;
                    }
                    else
                    {
                        option._selected = false;
                    }
                }
            }
            else
            {
                // Options are matched by name; a duplicate name makes SingleOrDefault throw, and a
                // missing one makes selectedOption null.
                var selectedOption = MultiSelectionOptions.SingleOrDefault(i => i.name == resultOption.name);
                var MultiSelectSelectedOption = MultiSelectSelectedOptions.SingleOrDefault(x => x.name == resultOption.name);
                if (selectedOption._selected)
                {
                    if (MultiSelectSelectedOption != null)
                    {
                        MultiSelectSelectedOptions.Remove(MultiSelectSelectedOption);
                    }
                }
                else
                {
                    if (MultiSelectSelectedOption == null)
                    {
                        MultiSelectSelectedOptions.Add(resultOption);
                    }
                }

                // The flag is flipped after the list is updated, because the branch above reads
                // its old value.
                selectedOption._selected = !selectedOption._selected;
            }
            OnPropertyChanged(nameof(CanSave));
        }

        private void CalculateCellHeight()
        {
            // Multiple-choice results need a taller cell to fit the option list.
            if(scoreType.Equals(ScoreType.MultipleSelection.ToString()))
            {
                CalculatedCellHeight = 250;
            }
            else
            {
                CalculatedCellHeight = 130;
            }
        }
        #endregion
    }
}
