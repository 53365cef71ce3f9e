using System;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmDescriptionsPopup
    {
        public AlarmDescriptionsPopup()
        {
            // Builds the controls declared in the companion XAML, which are unusable before this
            // call.
            InitializeComponent();
        }

        void Exit_Tapped(object sender, EventArgs e)
        {
            // Closes the popup with a null argument, so no value is returned.
            Dismiss(null);
        }
    }
}
