using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Lets a user who belongs to several sites pick the one to sign in to. The binding context is
    /// the login view model that pushed it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServerSitesPopupPage : PopupPageBase
    {
        public ServerSitesPopupPage()
        {
            InitializeComponent();
        }

        protected override Task OnAppearingAnimationEndAsync()
        {
            return Content.FadeTo(1, 250);
        }

        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return Content.FadeTo(1, 250);
        }

        /// <summary>
        /// The list's SelectionMode is None, so IsSelected is the only selection state; clearing
        /// every site first leaves just the tapped one selected.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (BindingContext is BaseLoginViewModel viewModel)
            {
                foreach (var serverSiteViewModel in viewModel.ServerSites)
                    serverSiteViewModel.IsSelected = false;

                if ((sender as StackLayout)?.BindingContext is ServerSiteViewModel serverSiteViewModelCurrent)
                    serverSiteViewModelCurrent.IsSelected = true;
            }
        }
    }
}
