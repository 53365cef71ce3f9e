/*
 * Shows an alarm's attachments as a gallery whose images start loading at construction, and drops
 * the page from navigation on leaving once supervision has happened.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttachmentsPage : ContentPageBase
    {
        private GalleryViewModel _galleryViewModel;

        public AttachmentsPage(AlarmDetailsViewModel parent)
        {
            InitializeComponent();

            // The field keeps this view model so OnDisappearing can check its supervision flag.
            BindingContext = _galleryViewModel = new GalleryViewModel(parent);
            _galleryViewModel.LoadImagesCommand.Execute(null);      
        }

        protected override void OnDisappearing()
        {
            // If set, the page is taken out of the navigation stack and cannot be returned to.
            if (_galleryViewModel.IsSupervisionHappened)
            {
                this.Navigation.RemovePage(this);
            }

            base.OnDisappearing();
        }
    }
}
