/*
 * Handles a click on the check-list page by starting a notification check-and-update on a
 * background thread, so the click returns without waiting for it.
 */
using Microsoft.AppCenter.Crashes;
using MobileAlarmCentral.Connections.Dorvovo;
using MobileAlarmCentral.Connections.Rest;
using MobileAlarmCentral.Models;
using MobileAlarmCentral.Models.Rest;
using MobileAlarmCentral.Pages.Popups;
using MobileAlarmCentral.Tools;
using MobileAlarmCentral.Reports;
using Newtonsoft.Json;
using Polly.Caching;
using System;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using MobileAlarmCentral.Pages.Events;
using MobileAlarmCentral.Rules;
using MobileAlarmCentral.Pages.Settings;
using MobileAlarmCentral.Database;
using MobileAlarmCentral.TESt;
using Xamarin.Forms.Xaml;
using static Xamarin.Essentials.Permissions;
using MobileAlarmCentral.Reports.Config;
using static MobileAlarmCentral.Reports.Config.BaseReportConfig;
using AppCenter = Microsoft.AppCenter.AppCenter;
using Mon.Alarm.Mobile.App.Tools;

namespace MobileAlarmCentral
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckListPage : ContentPageBase
    {
        /// <summary>
        /// Neither the sender nor the event arguments are read, so this handler does the same work
        /// whichever control raises it.
        /// </summary>
        private void TriggerUpdate_Clicked(object sender, System.EventArgs e)
        {

            // Task.Run moves the work off the UI thread, and nothing here awaits the returned
            // task, so the handler finishes at once while CheckAndUpdate(true) keeps running.
            Task NotifyDataReceivedTask = Task.Run(async () => await NotificationHandler.CheckAndUpdate(true));
        }
    }
}
