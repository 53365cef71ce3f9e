/*
 * Popup page that fades its content in once opened and lets a tap on a department row mark that
 * department as the only selected one.
 */
using Rg.Plugins.Popup.Pages;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public partial class DepartmentPopup : PopupPageBase
    {
        public DepartmentPopup()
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

        private void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            // Every flag is cleared first, so after the tap exactly one department stays selected.
            foreach (Department department in (BindingContext as DepartmentViewModel).DepartmentsCollection)
            {
                department.IsSelected = false;
            }

            ((sender as StackLayout).BindingContext as Department).IsSelected = true;
        }
    }
}
