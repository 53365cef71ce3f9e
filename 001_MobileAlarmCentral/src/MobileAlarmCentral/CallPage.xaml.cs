using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CallPage : ContentPageBase
    {
        /// <summary>
        /// name is the other party as shown; sessionId the SIP session of the call.
        /// </summary>
        public CallPage(string name, long sessionId, bool isIncoming)
        {
            InitializeComponent();
            BindingContext = new CallViewModel(name, sessionId, isIncoming);
        }

        /// <summary>
        /// The call is left through its buttons only.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
