/*
 * Builds the residents page from its compiled XAML and gives it a new ResidentsViewModel as its
 * binding source.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A Page element. Represents ResidentsPage.xaml            
    /// </summary>   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResidentsPage : ContentPageBase
    {
        public ResidentsPage()
        {
            this.InitializeComponent();
            // Child controls inherit this context for their bindings.
            this.BindingContext = new ResidentsViewModel();
        }
    }
}
