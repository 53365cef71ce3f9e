/*
 * Shows a message list backed by a view model declared as the XAML resource "vm", which the
 * constructor fetches, gives the selected recipient and then tells to load messages.
 */
using System.Runtime.InteropServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageListPage : ContentPageBase
    {
        public MessageListViewModel MessageListVM
        {
            get => _messageListVM;
            set
            {
                // Reassigning the same instance raises no PropertyChanged.
                if (Equals(_messageListVM, value))
                {
                    return;
                }
                _messageListVM = value;
                OnPropertyChanged(nameof(MessageListVM));
            }
        }

        private MessageListViewModel _messageListVM;
        public MessageListPage([Optional]ServiceRecipient serviceRecipient)
        {
            InitializeComponent();
            // Resources exist only after InitializeComponent; a resource of another type yields
            // null here and makes the next line throw.
            MessageListVM = Resources["vm"] as MessageListViewModel;
            // Set before GetMessages; callers omitting the optional argument pass null.
            MessageListVM.SelectedServiceRecipient = serviceRecipient;
            MessageListVM.GetMessages();
        }
    }
}
