/*
 * Each time a derived popup appears, it reports a page view with its type name and the shared App
 * telemetry fields, then blanks those fields.
 */
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    public class PopupPageBase : PopupPage
    {
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Not awaited, so OnAppearing returns before the telemetry call finishes.
            Task.Run(async () =>
            {
                await App.Client.CreatePageViewTelemetryAsync(GetType().ToString(), App.TelemetryUri, App.TelemetryDetails, Veltelio.UnityWebService.Client.TraceSeverity.Info);
                App.TelemetryDetails = "";
                App.TelemetryUri = "";
            });
        }
    }
}
