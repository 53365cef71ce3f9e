/*
 * Toolbar layout that creates its own view model as binding context and forwards detail-label
 * refreshes to it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopSecondaryToolbar : StackLayout
    {
        private TopSecondaryToolbarViewModel _topSecondaryToolbarViewModel;

        public TopSecondaryToolbar()
        {
            InitializeComponent();
            // The field and BindingContext hold the same instance, so UpdateDetailsLabels acts on
            // the object the XAML bindings read.
            BindingContext = _topSecondaryToolbarViewModel = new TopSecondaryToolbarViewModel();
        }

        public void UpdateDetailsLabels()
        {
            _topSecondaryToolbarViewModel?.UpdateDetailsLabelsAsync();
        }
    }
}
