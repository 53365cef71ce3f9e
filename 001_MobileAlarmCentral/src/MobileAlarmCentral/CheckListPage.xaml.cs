/*
 * Shows one checklist for a given service recipient and assessment. The constructor sets the item
 * templates, takes the view model from the page resources and passes it the three selections, and
 * the checklist is loaded each time the page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Pages;


namespace MobileAlarmCentral
{
    public partial class CheckListPage : ContentPageBase
    {
        private CheckListViewModel _checkListVM;
        public CheckListViewModel CheckListVM
        {
            get => _checkListVM;
            set
            {
                // Skips the change notification when the same instance is assigned again.
                if (Equals(_checkListVM, value)) return;
                _checkListVM = value;
                OnPropertyChanged();
            }
        }

        public CheckListPage(ServiceRecipient serviceRecipient, Assessment assessment, CheckList checkList)
        {
            InitializeComponent();
            CheckPointList.ItemTemplate = LoadDataTemplate();
            BindableLayout.SetItemTemplate(SelectedOptionsLayout, new DataTemplate(CreateNameItemTemplate));
            // The view model comes from the page resources, so this must follow
            // InitializeComponent.
            CheckListVM = Resources["vm"] as CheckListViewModel;

            CheckListVM.SelectedServiceRecipient = serviceRecipient;
            CheckListVM.SelectedAssessment = assessment;
            CheckListVM.SelectedCheckList = checkList;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so the checklist reloads when the user returns to this
            // page.
            CheckListVM.LoadCheckList();
        }

    }
}
