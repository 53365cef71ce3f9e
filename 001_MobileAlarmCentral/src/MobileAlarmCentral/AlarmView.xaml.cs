/*
 * Displays one healthcare alarm or alert as a Xamarin.Forms grid, wrapping it in a default-type
 * AlarmViewModel that serves as both binding context and the public Model, plus a bindable
 * RightMargin thickness defaulting to zero.
 */
using Veltelio;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmView : Grid
    {
        public AlarmViewModel Model;

        /// <summary>
        /// Model stays null after this constructor.
        /// </summary>
        public AlarmView()
        {
            InitializeComponent();
        }

        public AlarmView(HealthcareAlarmOrAlert alarmOrAlert)
        {
            InitializeComponent();
            BindingContext = Model = new AlarmViewModel(alarmOrAlert, AlarmViewType.Default);
        }

        public static readonly BindableProperty RightMarginProperty =
            BindableProperty.Create(nameof(RightMargin), typeof(Thickness), typeof(AlarmView), new Thickness(0, 0, 0, 0), BindingMode.OneWay);
        public Thickness RightMargin
        {
            get => (Thickness)GetValue(RightMarginProperty);
            set
            {
                // Skips SetValue and the change notification when the thickness is unchanged.
                if (RightMargin == value)
                    return;
                SetValue(RightMarginProperty, value);
                OnPropertyChanged(nameof(RightMargin));
            }
        }
    }
}
