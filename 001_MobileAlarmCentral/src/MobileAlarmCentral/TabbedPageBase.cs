/*
 * Tabbed pages report page views the same way, sending App.TelemetryUri and App.TelemetryDetails
 * and then blanking them after each send.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class TabbedPageBase : TabbedPage
    {
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Task.Run(async () =>
            {
                // GetType names the derived class, not TabbedPageBase.
                await App.Client.CreatePageViewTelemetryAsync(GetType().ToString(), App.TelemetryUri, App.TelemetryDetails, Veltelio.UnityWebService.Client.TraceSeverity.Info);
                App.TelemetryDetails = "";
                App.TelemetryUri = "";
            });
        }
    }
}
