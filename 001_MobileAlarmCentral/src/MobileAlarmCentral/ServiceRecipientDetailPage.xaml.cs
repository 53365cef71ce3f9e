/*
 * Shows one service recipient's details: the constructor sets up both list templates, takes the
 * view model from the page resources, gives it the chosen recipient and starts loading, and each
 * appearance asks for assessment progress and messages again.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceRecipientDetailPage : ContentPageBase
    {
        ServiceRecipientDetailViewModel serviceRecipientDetailVM;
        public ServiceRecipientDetailViewModel ServiceRecipientDetailVM
        {
            get => serviceRecipientDetailVM;
            set
            {
                // Assigning the same view model again raises no change notification.
                if (Equals(serviceRecipientDetailVM, value)) return;
                serviceRecipientDetailVM = value;
                OnPropertyChanged(nameof(ServiceRecipientDetailVM));
            }
        }
        public ServiceRecipientDetailPage(ServiceRecipient serviceRecipient)
        {
            InitializeComponent();
            MessageList.ItemTemplate = CreateMessageTemplate();
            AssessmentList.ItemTemplate = new DataTemplate(CreateRecipientCell);
            // InitializeComponent must run first to fill Resources; a "vm" resource of another
            // type makes this null.
            ServiceRecipientDetailVM = Resources["vm"] as ServiceRecipientDetailViewModel;
            ServiceRecipientDetailVM.SelectedServiceRecipient = serviceRecipient;
            ServiceRecipientDetailVM.FecthData();
            // Runs on a thread-pool thread, so the constructor returns without waiting for the
            // details.
            System.Threading.Tasks.Task.Run(()=> ServiceRecipientDetailVM.GetDetailsAsync());
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ServiceRecipientDetailVM.GetAssesmentProgress();
            ServiceRecipientDetailVM.GetMessages();
        }
    }
}
