/*
 * Builds the login page, binds it to a new LoginViewModel, and scrolls back to the top whenever
 * the view model invokes its validation callback.
 */
using System;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static MobileAlarmCentral.LoginViewModel;
using System.Web;
using Newtonsoft.Json.Linq;
using Plugin.InputKit.Shared.Controls;
using Microsoft.AppCenter.Crashes;
using Acr.UserDialogs;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPageBase
    {
        public LoginPage()
        {
            InitializeComponent ();
            BindingContext = new LoginViewModel();
            ((LoginViewModel) BindingContext).OnValidation = async () =>
            {
                // Scrolls, animated, to the top-left corner, with x and y both zero.
                await scrollView.ScrollToAsync(0, 0, true);
            };
        }
    }
}
