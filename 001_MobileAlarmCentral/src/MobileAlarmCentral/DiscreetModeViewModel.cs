using System;
using System.Globalization;
using System.Windows.Input;
using MobileAlarmCentral.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Discreet mode: the phone goes silent or vibrating for a chosen number of minutes, and the
    /// platform job restores it. The end time and the old media volume are kept in preferences.
    /// </summary>
    public class DiscreetModeViewModel : BaseViewModel
    {
        private bool _isSheduled;
        public bool IsSheduled
        {
            get => _isSheduled;
            set => ChangeAndNotify(ref _isSheduled, value, nameof(IsSheduled));
        }

        private string _sheduledDiscreetTime;
        public string SheduledDiscreetTime
        {
            get => _sheduledDiscreetTime;
            set => ChangeAndNotify(ref _sheduledDiscreetTime, value, nameof(SheduledDiscreetTime));
        }

        private bool _isVibratingSelected;
        public bool IsVibratingSelected
        {
            get => _isVibratingSelected;
            set => ChangeAndNotify(ref _isVibratingSelected, value, nameof(IsVibratingSelected));
        }

        private int _discreetValueMinutesSelectedIndex;
        /// <summary>
        /// Index i of the page's picker stands for (i + 1) * 20 minutes.
        /// </summary>
        public int DiscreetValueMinutesSelectedIndex
        {
            get => _discreetValueMinutesSelectedIndex;
            set => ChangeAndNotify(ref _discreetValueMinutesSelectedIndex, value, nameof(DiscreetValueMinutesSelectedIndex));
        }

        public string SheduleButtonName => IsSheduled ? AppResources.Save : AppResources.DiscreetMode;

        public bool IsMainPage => false;

        public DiscreetModeViewModel()
        {
            if (DateTime.TryParse(Preferences.Get(Utils.SharedPrefsSheduledDiscreetTime, null), null, DateTimeStyles.RoundtripKind, out var sheduledTime)
                && sheduledTime > DateTime.Now)
                ShowSheduled(sheduledTime);
        }

        public ICommand SelectTypeCommand => new Command<Picker>(picker => picker?.Focus());

        public ICommand SheduleCommand => new Command(() =>
        {
            var minutes = (DiscreetValueMinutesSelectedIndex + 1) * 20;
            // The volume from before an earlier, still running discreet mode is the one to restore.
            var oldMediaVolume = IsSheduled
                ? Preferences.Get(Utils.SharedPrefsSheduledOldMediaVolume, (int)MediaUtils.GetMediaVolume())
                : (int)MediaUtils.GetMediaVolume();
            // Type 0 is vibrating, 1 silent, as the platform job reads it.
            if (!MediaUtils.SheduleDiscreetModeJob(minutes, IsVibratingSelected ? 0 : 1, oldMediaVolume))
                return;

            var sheduledTime = DateTime.Now.AddMinutes(minutes);
            Preferences.Set(Utils.SharedPrefsSheduledDiscreetTime, sheduledTime.ToString("o"));
            Preferences.Set(Utils.SharedPrefsSheduledOldMediaVolume, oldMediaVolume);
            ShowSheduled(sheduledTime);
        });

        /// <summary>
        /// Ends discreet mode now and gives back the media volume it took. The parameter tells
        /// whether it is cancelled from the alarm list rather than from the discreet-mode page.
        /// </summary>
        public ICommand CancelCommand => new Command<bool>(isMainPage =>
        {
            MediaUtils.CancelDiscreetModeJob();
            if (Preferences.ContainsKey(Utils.SharedPrefsSheduledOldMediaVolume))
                MediaUtils.SetMediaVolume(Preferences.Get(Utils.SharedPrefsSheduledOldMediaVolume, 0));
            Preferences.Remove(Utils.SharedPrefsSheduledDiscreetTime);
            Preferences.Remove(Utils.SharedPrefsSheduledOldMediaVolume);
            IsSheduled = false;
            OnPropertyChanged(nameof(SheduleButtonName));
        });

        private void ShowSheduled(DateTime sheduledTime)
        {
            SheduledDiscreetTime = sheduledTime.ToString(Utils.TimeFormat);
            IsSheduled = true;
            OnPropertyChanged(nameof(SheduleButtonName));
        }
    }
}
