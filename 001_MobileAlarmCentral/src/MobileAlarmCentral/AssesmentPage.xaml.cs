/*
 * Shows an assessment for one service recipient, using the view model declared in the page's XAML
 * resources. The constructor hands it the recipient and assessment, and checklists load whenever
 * the page appears.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssesmentPage : ContentPageBase
    {
        private AssesmentViewModel _assesmentVM;
        public AssesmentViewModel AssesmentVM
        {
            get
            {
                return _assesmentVM;
            }
            set
            {
                // Equal values return early, so no change notification is raised.
                if (object.Equals(_assesmentVM, value))
                {
                    return;
                }
                _assesmentVM = value;
                OnPropertyChanged(nameof(AssesmentVM));
            }
        }

        public AssesmentPage(ServiceRecipient serviceRecipient, Assessment assessment)
        {
            InitializeComponent();
            // Resources exist only after InitializeComponent. If "vm" is not an
            // AssesmentViewModel, this gives null and the next line throws.
            AssesmentVM = Resources["vm"] as AssesmentViewModel;
            AssesmentVM.SelectedServiceRecipient = serviceRecipient;
            AssesmentVM.SelectedAssessment = assessment;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so checklists reload when navigating back.
            AssesmentVM.GetCheckLists();
        }
    }
}
