using MobileAlarmCentral.Resx;
using Veltelio.UnityWebService.Client;
using System;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Holds one video output mode with a localized button label derived from it.
    /// </summary>
    public class VideoOutModeViewModel : ObservableObject
    {
        private string _name;

        public string Name
        {
            get => _name;
            private set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                {
                    return;
                }

                _name = value;
                OnPropertyChanged();
            }
        }

        private ImageMode _imageMode;

        public ImageMode ImageMode
        {
            get => _imageMode;
            private set
            {
                if (_imageMode == value)
                {
                    return;
                }

                _imageMode = value;
                OnPropertyChanged();
            }
        }

        public VideoOutModeViewModel(ImageMode imageMode)
        {
            ImageMode = imageMode;
            string name = string.Empty;
            // Modes without a case leave name empty.
            switch (imageMode)
            {
                case ImageMode.Night:
                    name = AppResources.Night;
                    break;
                case ImageMode.Anonymous:
                    name = AppResources.Anonymous;
                    break;
                case ImageMode.ClearNight:
                    name = AppResources.NightCamera;
                    break;
                case ImageMode.Clear:
                    name = AppResources.Clear;
                    break;
            }

            // An empty name falls back to the generic StartSupervision text. Otherwise the mode
            // name fills the StartSomeSupervision format. For example, ImageMode.Night gives
            // string.Format(StartSomeSupervision, AppResources.Night).
            Name = string.IsNullOrEmpty(name) ? AppResources.StartSupervision : string.Format(AppResources.StartSomeSupervision, name);
        }
    }
}
