using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPageDorvoVo : ContentPageBase
    {
        /// <summary>
        /// Each page instance creates its own LoginViewModelDorvoVo, so fields start empty.
        /// </summary>
        public LoginPageDorvoVo()
        {
            InitializeComponent();

            //Setting BindingContext to LoginViewModelDorvoVo
            BindingContext = new LoginViewModelDorvoVo();
        }
    }
}
