/*
 * Builds the page for adding a result: it sets item templates for the score range and option
 * lists, takes the view model from the page resources, gives it the recipient, assessment and
 * check list, then has it set its data source.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddResultPage : ContentPageBase
    {
        AddResultViewModel addResultVM;
        public AddResultViewModel AddResultVM
        {
            get { return addResultVM; }
            set
            {
                // Assigning the same instance again returns early, so no change notification is
                // raised.
                if (object.Equals(addResultVM, value)) return;
                addResultVM = value;
                OnPropertyChanged();
            }
        }

        public AddResultPage(ServiceRecipient serviceRecipient, Assessment assessment, CheckList checkList)
        {
            InitializeComponent();
            BindableLayout.SetItemTemplate(ScoreRangesLayout, CreateColorItemTemplate());
            OptionsList.ItemTemplate = CreateResultItemTemplate();
            // The resource exists only after InitializeComponent. If it is not an
            // AddResultViewModel, the cast gives null and the next line throws.
            AddResultVM = Resources["vm"] as AddResultViewModel;
            AddResultVM.SelectedServiceRecipient = serviceRecipient;
            AddResultVM.SelectedAssessment = assessment;
            AddResultVM.SelectedCheckList = checkList;
            // Called only after all three selections are assigned.
            AddResultVM.SetDataSource();
        }
    }
}
