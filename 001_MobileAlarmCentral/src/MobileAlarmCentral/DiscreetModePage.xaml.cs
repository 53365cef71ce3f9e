/*
 * Builds a page whose duration picker offers five choices from 20 to 100 minutes, preselects the
 * first, then binds a new view model.
 */
using System;
using System.Linq;
using MobileAlarmCentral.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiscreetModePage : ContentPageBase
    {
        public DiscreetModePage()
        {
            InitializeComponent();

            // i runs from 1 to 5, giving "20", "40", "60", "80" and "100" followed by the
            // lowercased localized word for minutes.
            for (var i = 1; i < 6; i++)
            {
                pickerDuration.Items.Add($"{i * 20} {AppResources.Minutes.ToLowerInvariant()}");
            }

            // The loop always adds five items, so First finds one and 20 minutes is the default.
            pickerDuration.SelectedItem = pickerDuration.Items.First();

            BindingContext = new DiscreetModeViewModel();
        }
    }
}
