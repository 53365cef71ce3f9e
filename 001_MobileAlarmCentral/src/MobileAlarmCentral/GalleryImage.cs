/*
 * Holds a bindable gallery picture with an id, a name, a display source, the raw image bytes and a
 * date. Each setter raises a change notice only when the new value differs from the old one.
 */
using System;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class GalleryImage : ObservableObject
    {
        private Guid imageId;
        private string imageName;
        private ImageSource source;
        private byte[] orgImage;
        private DateTime imageDate;

        public GalleryImage()
        {
            // Every new picture gets a fresh Guid, so two images are distinct even before any
            // other property is set.
            ImageId = Guid.NewGuid();
        }

        public Guid ImageId
        {
            get => imageId;
	        set
	        {
		        if (imageId == value)
		        {
			        return;
		        }

		        imageId = value;
		        OnPropertyChanged(nameof(ImageId));
	        }
        }

        public string ImageName
        {
            get => imageName;
	        set
	        {
		        if (string.Equals(imageName, value, StringComparison.Ordinal))
                    return;

		        imageName = value;
		        OnPropertyChanged(nameof(ImageName));
	        }
        }

        public ImageSource Source
        {
            get => source;
	        set
	        {
		        if (Equals(source, value))
			        return;

		        source = value;
		        OnPropertyChanged(nameof(Source));			;
	        }
        }

        public byte[] OrgImage
        {
            get => orgImage;
	        set
	        {
		        // Equals on arrays compares references, so assigning a new array with the same
		        // bytes still counts as a change.
		        if (Equals(OrgImage, value))
			        return;

		        orgImage = value;
		        OnPropertyChanged(nameof(OrgImage));
	        }
        }

        public DateTime ImageDate
        {
            get => imageDate;
	        set
	        {
		        // DateTime.Equals compares ticks only and ignores Kind, so the same ticks in local
		        // and UTC time count as equal.
		        if (DateTime.Equals(imageDate, value))
			        return;

		        imageDate = value;
		        OnPropertyChanged(nameof(ImageDate));
	        }
        }
    }
}
