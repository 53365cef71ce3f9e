using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckListPage : ContentPageBase
    {
        
    }
}
