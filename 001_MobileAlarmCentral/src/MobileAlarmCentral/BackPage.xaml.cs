/*
 * Tabbed page that forwards Start and Stop only to the currently selected tab. By this code, the
 * other tabs are neither started nor stopped.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BackPage : TabbedPageBase, IPage
    {
        public BackPage()
        {
            InitializeComponent();
        }

        public void Start()
        {
            CurrentPage.Start();
        }

        public void Stop()
        {
            CurrentPage.Stop();
        }
    }
}
