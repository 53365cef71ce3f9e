// Stands in for Syncfusion's SfSwitch: a Xamarin.Forms switch whose state is IsOn and whose colours come from the switch settings of its On and Off visual states.
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfSwitch : Switch
    {
        public static readonly BindableProperty IsOnProperty =
            BindableProperty.Create(nameof(IsOn), typeof(bool), typeof(SfSwitch), false, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((SfSwitch)bindable).IsToggled = (bool)newValue);

        public static readonly BindableProperty VisualTypeProperty =
            BindableProperty.Create(nameof(VisualType), typeof(VisualType), typeof(SfSwitch), VisualType.Default);

        /// <summary>
        /// Set by the On and Off visual states; the thumb colour and, for the On state, the track
        /// colour go to the switch.
        /// </summary>
        public static readonly BindableProperty SwitchSettingsProperty =
            BindableProperty.Create(nameof(SwitchSettings), typeof(SwitchSettings), typeof(SfSwitch),
                propertyChanged: (bindable, oldValue, newValue) => ((SfSwitch)bindable).Apply((SwitchSettings)newValue));

        public bool IsOn
        {
            get => (bool)GetValue(IsOnProperty);
            set => SetValue(IsOnProperty, value);
        }

        public VisualType VisualType
        {
            get => (VisualType)GetValue(VisualTypeProperty);
            set => SetValue(VisualTypeProperty, value);
        }

        public SwitchSettings SwitchSettings
        {
            get => (SwitchSettings)GetValue(SwitchSettingsProperty);
            set => SetValue(SwitchSettingsProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // A toggle of the switch itself is the user's; it becomes IsOn.
            if (propertyName == IsToggledProperty.PropertyName)
                IsOn = IsToggled;
        }

        private void Apply(SwitchSettings settings)
        {
            if (settings == null)
                return;
            ThumbColor = settings.ThumbColor;
            if (settings.IsOnState)
                OnColor = settings.TrackColor;
        }
    }
}
