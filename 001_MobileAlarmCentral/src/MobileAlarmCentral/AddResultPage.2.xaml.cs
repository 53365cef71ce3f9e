/*
 * Page code-behind whose constructor builds the page's XAML-declared controls through
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    public partial class AddResultPage : ContentPageBase
    {
        public AddResultPage()
        {
            InitializeComponent();
        }
    }
}
