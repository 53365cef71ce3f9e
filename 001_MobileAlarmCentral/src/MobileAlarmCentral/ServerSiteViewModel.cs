using Veltelio.UnityWebService.Client;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A site the user belongs to, as one row of the sites popup.
    /// </summary>
    public class ServerSiteViewModel : ObservableObject
    {
        private bool _isSelected;

        public UserSite Model { get; }

        public string Name => Model.Name;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                    return;

                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public ServerSiteViewModel(UserSite site)
        {
            Model = site;
        }
    }
}
