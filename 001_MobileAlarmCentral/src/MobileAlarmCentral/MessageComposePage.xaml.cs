/*
 * Opens a message compose page and hands the optional service recipient and message to the view
 * model declared in its XAML.
 */
using System.Runtime.InteropServices;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public partial class MessageComposePage : ContentPageBase
    {
        readonly MessageComposeViewModel MessageComposeVM;
        public MessageComposePage([Optional] ServiceRecipient serviceRecipient, [Optional] Message selectedMessage)
        {
            InitializeComponent();

            // InitializeComponent fills Resources, so this lookup must come after it.
            MessageComposeVM = Resources["vm"] as MessageComposeViewModel;
            // Omitted [Optional] arguments arrive as null and are assigned as they are.
            MessageComposeVM.SelectedServiceRecipient = serviceRecipient;
            MessageComposeVM.SelectedMessage = selectedMessage;
        }
    }
}
