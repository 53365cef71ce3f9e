/*
 * A popup page that fades its content in and, when a role row is tapped, leaves only that row's
 * role selected.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public partial class RolesPopupPage : PopupPageBase
    {
        public RolesPopupPage()
        {
            InitializeComponent();
        }

        protected override Task OnAppearingAnimationEndAsync()
        {
            // Fades content to full opacity over 250 milliseconds.
            return Content.FadeTo(1, 250);
        }

        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return Content.FadeTo(1, 250);
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Taps do nothing unless the page is bound to a BaseLoginViewModel.
            if (BindingContext is BaseLoginViewModel viewModel)
            {
                // clear all roles
                foreach (var roleViewModel in viewModel.Roles)
                    roleViewModel.IsSelected = false;

                // select current role
                var stackLayout = sender as StackLayout;
                // The tapped row is bound to its role, which becomes the only selected one.
                if (stackLayout.BindingContext is RoleViewModel roleViewModelCurrent)
                    roleViewModelCurrent.IsSelected = true;
            }
        }
    }
}
