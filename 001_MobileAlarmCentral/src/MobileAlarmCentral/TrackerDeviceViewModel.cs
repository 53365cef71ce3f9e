/*
 * Wraps a DeviceEntry with a selection flag and an IsEquippedByUsers flag. It raises change
 * notifications whenever the equipped-user list is replaced or shrunk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Veltelio.UnityWebService.Client;

namespace MobileAlarmCentral
{
    public class TrackerDeviceViewModel : ObservableObject
	{
		private DeviceEntry _model;

	    private bool _isSelected;

		public DeviceEntry Model
		{
			get => _model;
			private set
			{
				if (Equals(_model, value))
					return;

				_model = value;

				OnPropertyChanged(nameof(IsEquippedByUsers));
				OnPropertyChanged(nameof(Model));
			}
		}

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

		public bool IsEquippedByUsers => Model.EquippedByUsers != null && Model.EquippedByUsers.Any();

		public TrackerDeviceViewModel(DeviceEntry device)
		{
			Model = device;
		}

		public void OnUsersChanged(Guid userId)
		{
			var user = new DeviceEquippedByUser
			{
				UserId = userId,
			};

			// The whole list is replaced, so afterwards the device is equipped by this one user
			// only, whatever the list held before.
			Model.EquippedByUsers = new List<DeviceEquippedByUser>
			{
				user,
			};

			OnPropertyChanged(nameof(IsEquippedByUsers));
		}

		public void OnUsersDeleted(Guid userId)
		{
			// Only the first entry with this id is removed. An absent id or a null list leaves the
			// model unchanged and raises nothing.
			var user = Model.EquippedByUsers?.FirstOrDefault(u => u.UserId == userId);

			if (user != null) 
			{
				Model.EquippedByUsers.Remove(user);
				OnPropertyChanged(nameof(IsEquippedByUsers));
			}
		}
	}
}
