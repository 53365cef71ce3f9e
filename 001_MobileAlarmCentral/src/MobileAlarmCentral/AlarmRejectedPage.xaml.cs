/*
 * Compiled-XAML page that ignores the hardware back button, so that button cannot take the user
 * away from it.
 */
using MobileAlarmCentral;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmRejectedPage : ContentPageBase
    {
        #region Lifecycle...   

        public AlarmRejectedPage()
        {
            InitializeComponent();
        }
        
        #endregion

        #region Protected...

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so no back navigation happens.
            return true;
        }

        #endregion
    }
}
