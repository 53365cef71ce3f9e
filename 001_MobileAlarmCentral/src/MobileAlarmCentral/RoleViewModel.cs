using System;
using Veltelio.UnityWebService.Client;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A role (user group) the user can take on a site, as one row of the roles popup.
    /// </summary>
    public class RoleViewModel : ObservableObject
    {
        private bool _isSelected;

        public UserSiteGroupOption Model { get; }

        /// <summary>
        /// The site the role belongs to; Guid.Empty for the placeholder of a dismissed popup.
        /// </summary>
        public Guid SiteId { get; }

        public Guid RoleId => Model.GroupId;

        public string Name => Model.Name;

        /// <summary>
        /// The row text.
        /// </summary>
        public string NameString => Model.Name;

        /// <summary>
        /// An expired role is shown but cannot be picked.
        /// </summary>
        public bool IsExpired => Model.IsExpired;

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

        public RoleViewModel(UserSiteGroupOption role, Guid siteId)
        {
            Model = role;
            SiteId = siteId;
        }
    }
}
