/*
 * Builds the residents list's item template in code: each resident becomes a label showing its
 * Name, and tapping it runs the page view model's ShowResidentDetailsCommand with that resident.
 * The template is attached after InitializeComponent, which creates ResidentsInfosList.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    public partial class AlarmDetailsPage : ContentPageBase
    {
        public AlarmDetailsPage()
        {
            this.InitializeComponent();
            BindableLayout.SetItemTemplate(ResidentsInfosList, CreateResidentTemplate());
        }

        private DataTemplate CreateResidentTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, "Name");
                label.TextColor = (Color)FindResource("MainBlueColor");
                label.Style = (Style)FindResource("PropertyValue");

                var tap = new TapGestureRecognizer();
                // The label's own context is the resident, so the command path is resolved through
                // the list's BindingContext instead.
                tap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.ShowResidentDetailsCommand", source: ResidentsInfosList));
                // "." passes the tapped resident itself as the command parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                label.GestureRecognizers.Add(tap);

                return label;
            });
        }

        private object FindResource(string key)
        {
            // Page resources take precedence; otherwise the application dictionary's indexer
            // throws for an unknown key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
