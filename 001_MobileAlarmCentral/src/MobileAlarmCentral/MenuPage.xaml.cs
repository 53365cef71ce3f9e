/*
 * Creates the menu page and binds it to a new view model, which it also stores in a public static
 * field.
 */
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        public static MenuViewModel MenuViewModel;

        public MenuPage()
        {
            InitializeComponent();

            // Each new page overwrites the static field, so it holds the view model of the most
            // recently created page.
            BindingContext = MenuViewModel = new MenuViewModel();
        }
    }
}
