/*
 * Popup page that fades in its content and turns a tapped department row into the single selected
 * department of the bound view model.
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
			// Unselects all departments before the tapped row's department is set.
			foreach (Department department in (BindingContext as DepartmentViewModel).DepartmentsCollection)
			{
				department.IsSelected = false;
			}

			((sender as StackLayout).BindingContext as Department).IsSelected = true;
		}
	}
}
