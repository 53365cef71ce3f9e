using MobileAlarmCentral.Resx;
using Veltelio.UnityWebService.Client;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Shows the images attached to the parent alarm as a gallery, with one segment per image and a
    /// caption holding the image's local date.
    /// </summary>
    public class GalleryViewModel : BaseViewModel
    {
        private AlarmDetailsViewModel mParentModel;
        private ImageSource mCurrentPreviewImage;
        private bool mIsGallerySegmentsVisible;
        private int mSelectedImageId;
        private ObservableCollection<GalleryImage> mGalleryImages = new ObservableCollection<GalleryImage>();
        private ObservableCollection<SfSegmentItem> mGallerySegments = new ObservableCollection<SfSegmentItem>();
        private string mPicFromEventDate;
        private Guid _alarmId;


        /// <summary>
        /// Gets the ParentModel.
        /// </summary>
        public AlarmDetailsViewModel ParentModel
        {
            get => mParentModel;
            private set
            {
                if (Equals(mParentModel, value))
                    return;
                mParentModel = value;
                OnPropertyChanged(nameof(ParentModel));
            }
        }

        /// <summary>
        /// Gets or sets the Images.
        /// </summary>
        public ObservableCollection<GalleryImage> Images
        {
            get => mGalleryImages;
            private set
            {
                if (Equals(Images, value))
                    return;
                mGalleryImages = value;
                // Raised for PreviewImageCommand too, because the command body reads Images and
                // the getter hands out a new instance on every read.
                OnPropertyChanged(nameof(PreviewImageCommand));
                OnPropertyChanged(nameof(Images));
            }
        }

        /// <summary>
        /// Gets or sets the GallerySegments.
        /// </summary>
        public ObservableCollection<SfSegmentItem> GallerySegments
        {
            get => mGallerySegments;
            private set
            {
                if (Equals(GallerySegments, value))
                    return;
                mGallerySegments = value;
                OnPropertyChanged(nameof(GallerySegments));
            }
        }

        /// <summary>
        /// Gets or sets the CurrentPreviewImage.
        /// </summary>
        public ImageSource PreviewImage
        {
            get => mCurrentPreviewImage;
            private set
            {
                if (Equals(mCurrentPreviewImage, value))
                    return;
                mCurrentPreviewImage = value;
                OnPropertyChanged(nameof(PreviewImage));
            }
        }

        /// <summary>
        /// Gets or sets the IsGallerySegmentsVisible.
        /// </summary>
        public bool IsGallerySegmentsVisible
        {
            get => mIsGallerySegmentsVisible;
            private set
            {
                if (mIsGallerySegmentsVisible == value)
                    return;
                mIsGallerySegmentsVisible = value;
                OnPropertyChanged(nameof(IsGallerySegmentsVisible));
            }
        }

        /// <summary>
        /// Gets or sets the SelectedImageId.
        /// </summary>
        public int SelectedImageId
        {
            get => mSelectedImageId;
            set
            {
                if (mSelectedImageId == value)
                    return;

                // The old and new ids are captured around the assignment so
                // OnSelectedImageIdChanged sees both values.
                var before = SelectedImageId;
                mSelectedImageId = value;
                // PreviewImageCommand depends on the selected index, so bindings are told to fetch
                // a fresh command.
                OnPropertyChanged(nameof(PreviewImageCommand));
                var after = SelectedImageId;
                OnSelectedImageIdChanged(before, after);
                OnPropertyChanged(nameof(SelectedImageId));
            }
        }

        /// <summary>
        /// Gets PicFromEventDate.
        /// </summary>
        public string PicFromEventDate
        {
            get => mPicFromEventDate;
            private set
            {
                if (string.Equals(mPicFromEventDate, value, StringComparison.Ordinal))
                    return;
                mPicFromEventDate = value;
                OnPropertyChanged(nameof(PicFromEventDate));
            }
        }

        /// <summary>
        /// Set once SupervisionCommand has opened the live video; the page then leaves the
        /// navigation stack when it disappears.
        /// </summary>
        public bool IsSupervisionHappened { get; private set; }

        /// <summary>
        /// Opens the live video of the alarm's zone (the call options copied from the parent).
        /// </summary>
        public override ICommand SupervisionCommand => new Command(() =>
        {
            if (IsSupervisionVisible)
                IsSupervisionHappened = true;
            base.SupervisionCommand.Execute(null);
        });

        public GalleryViewModel(AlarmDetailsViewModel parent) : base()
        {
            ParentModel = parent;
            // Copies the parent's call options so this view can offer the same calls, then
            // refreshes the call UI for them.
            CallOptions = parent.CallOptions;
            RefreshCallsUI();
            _alarmId = parent.AlarmOrAlert.AlarmOrAlert.Id;
            // Adds one blank segment per attachment so the segment bar has the right length before
            // any image has loaded.
            parent.Attachments.ForEach(att =>
            {
                GallerySegments.Add(new SfSegmentItem { Text = string.Empty });
            });
        }

        /// <summary>
        /// Proivdes the <see cref="ICommand"/> which is responsible to load the images
        /// which are stored in the aggregator.
        /// </summary>
        public ICommand LoadImagesCommand => new Command(async () => await ExecuteLoadImagesCommand());

        /// <summary>
        /// Proivdes the <see cref="ICommand"/> which is responsible to change the current preview image
        /// with the selected one.
        /// </summary>
        public ICommand PreviewImageCommand => new Command(() =>
        {
            // Guards the index: with 3 images, index 3 gives 3 + 1 > 3 and is skipped instead of
            // being read out of range.
            if (SelectedImageId + 1 > Images.Count) return;
            SetGalleryDetails(Images[SelectedImageId]);
        });

        #region Methods
        /// <summary>
        /// Refreshes the list <see cref="ObservableCollection"/> of <see cref="GalleryImage"/>
        /// With the attachments of the parent model <see cref="AlarmDetailsViewModel"/>. 
        /// </summary>
        /// <returns></returns>
        public async Task ExecuteLoadImagesCommand()
        {
            //Show indicator 
            IIndeterminateProgressDialog waitDialog = UIUtils.GetDialog(AppResources.WaitMessage);

            //iteratest all attachments and gets the images or video thumbnail or other.
            foreach (EventLogAttachmentItem att in ParentModel.Attachments.OrderBy(a => a.Name))
            {
                // A failing download skips only that attachment; the remaining ones still load.
                try
                {
                    //Make mobile http call to getimage
                    byte[] imageAsBytes = await AppClient.GetAlarmAttachmentByIdAsync(_alarmId, att.AttachmentId.ToString());

                    //capitalize first letter
                    if (!string.IsNullOrEmpty(att.Name))
                        att.Name = att.Name.First().ToString().ToUpper() + att.Name[1..];

                    //Create image source
                    ImageSource imageSource = ImageSource.FromStream(() => new MemoryStream(imageAsBytes));

                    //Add to images
                    Images.Add(new GalleryImage
                    {
                        Source = imageSource,
                        OrgImage = imageAsBytes,
                        ImageDate = att.TimestampUtc.ToLocalTime(),
                        ImageName = att.Name
                    });
                }
                catch (Exception)
                {
                }
            }

            // With no image loaded the blank segments stay and the gallery is not made visible.
            if (Images.Any())
            {
                // Replaces the blank segments with named ones, one per loaded image, so the
                // segment index lines up with Images.
                RefreshSegments();
                SetGalleryDetails(Images.FirstOrDefault());
                IsGallerySegmentsVisible = true;
            }

            waitDialog?.Dispose();
        }

        private void RefreshSegments()
        {
            // A new collection is assigned instead of clearing the old one, so the view gets one
            // change notice for the whole set.
            GallerySegments = new ObservableCollection<SfSegmentItem>();
            foreach (GalleryImage images in Images)
                GallerySegments.Add(new SfSegmentItem { Text = images.ImageName });
        }

        private void SetGalleryDetails(GalleryImage image)
        {
            // The date uses the invariant culture, so the caption's date layout does not depend on
            // the device language.
            PicFromEventDate = string.Format(AppResources.PicFromEventDate,
                image.ImageDate.ToString(Utils.DateTimeFormat4, CultureInfo.InvariantCulture));
            PreviewImage = image.Source;
        }

        /// <summary>
        /// Is going to be called whenerver a <see cref="SelectedImageId"/> change occured.
        /// </summary>
        /// <param name="before"></param>
        /// <param name="after"></param>
        public void OnSelectedImageIdChanged(object before, object after)
        {
            // Selection changes are ignored while loading, so the preview is not switched during a
            // load.
            if (IsLoading) return;
            PreviewImageCommand.Execute(null);
        }
        #endregion
    }
}
