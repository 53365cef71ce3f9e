/*
 * Wraps one ServiceRecipient for the resident list, together with a flag for whether the row was
 * built from a zone alone and the zone it was matched to. Changing Model raises notifications for
 * the EpjId and Name values derived from it.
 */
using Veltelio.UnityWebService.Client;
using Xamarin.CommunityToolkit.ObjectModel;

namespace MobileAlarmCentral
{
    public class ServiceRecipientZoneViewModel : ObservableObject
    {
        private ServiceRecipient model;
        private bool isFromUnity;
        private SiteZoneDto zone;

        public ServiceRecipient Model
        {
            get => model;
            set
            {
                if (Equals(model, value))
                    return;
                model = value;
                // EpjId and Name are computed from the model, so they are announced together with
                // Model.
                OnPropertyChanged(nameof(EpjId));
                OnPropertyChanged(nameof(Name));
                OnPropertyChanged(nameof(Model));
            }
        }


        /// <summary>
        /// Joining a one-element array returns that element, so EpjId is the model's epjId, with
        /// null turned into "". Name works the same way with FullName.
        /// </summary>
        public string EpjId => string.Join(" ", new[] { Model.epjId ?? "" });

        public string Name => string.Join(" ", new[] { Model.FullName ?? "" });

        public bool IsFromUnity
        {
            get => isFromUnity;
            set
            {
                if (isFromUnity == value)
                    return;
                isFromUnity = value;
                OnPropertyChanged();
            }
        }

        public SiteZoneDto Zone
        {
            get => zone;
            set
            {
                if (Equals(zone, value))
                    return;
                zone = value;
                OnPropertyChanged();
            }
        }

        public ServiceRecipientZoneViewModel(ServiceRecipient serviceRecipient, bool IsFromUnity = false, SiteZoneDto Zone = null)
        {
            Model = serviceRecipient;
            this.IsFromUnity = IsFromUnity;
            this.Zone = Zone;
        }
    }
}
