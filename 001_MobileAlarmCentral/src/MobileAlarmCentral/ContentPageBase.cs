/*
 * Each time a derived page appears, it reports a page view with its full type name and the shared
 * App.TelemetryUri and App.TelemetryDetails values.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class ContentPageBase : ContentPage
    {
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Task.Run(async () =>
            {
                await App.Client.CreatePageViewTelemetryAsync(GetType().ToString(), App.TelemetryUri, App.TelemetryDetails, Veltelio.UnityWebService.Client.TraceSeverity.Info);
                // These are blanked after sending so the values don't carry over to the next page
                // view.
                App.TelemetryDetails = "";
                App.TelemetryUri = "";
            });
        }
    }
}
