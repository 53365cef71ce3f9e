using System;
using System.Text.RegularExpressions;
using Xunit;

namespace MobileAlarmCentral.Tests
{
    /// <summary>
    /// The sound settings watch and the platform services the shared code asks for, through the app on the
    /// phone stand-in. (The status report with the battery level is checked in BackgroundTests.)
    /// </summary>
    public class PlatformTests
    {
        [Fact]
        public void MutedDeviceShowsTheLowVolumeWarningOnTheAlarmList()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "bjorn", "bjorn-pw");

            // The user turns the media volume down to nothing; the settings observer tells the client.
            var list = AppSteps.Do(app, "volume 0");
            var soundIcon = Regex.Match(list, @"\[(\d+)\] toolbar").Groups[1].Value;
            var screen = AppSteps.WaitForPage(app, AppSteps.Send(app, "tap " + soundIcon), AppSteps.Alert);
            Assert.StartsWith(AppSteps.AlarmsPage, screen);
            Assert.Contains("Media volume is low", screen);
        }

        [Fact]
        public void HelpFollowsThePhonesLanguage()
        {
            // A phone set to Norwegian: the help is read from the assets' nb folder (the English index and pages are
            // checked in SettingsTests).
            var lang = Environment.GetEnvironmentVariable("LC_ALL");
            Environment.SetEnvironmentVariable("LC_ALL", "nb_NO.UTF-8");
            AppProcess app;
            try
            {
                app = new AppProcess();
            }
            finally
            {
                Environment.SetEnvironmentVariable("LC_ALL", lang);
            }
            using (app)
            {
                AppSteps.WaitForScreen(app, 0, AppSteps.BasicSetupPage);
                var screen = AppSteps.Do(app, "tap Help");
                Assert.StartsWith("== MobileAlarmCentral.HelpWebViewPage \"Grunnoppsett\"", screen);
                Assert.Contains("WebView \"file:///android_asset/help/nb/setup.html\"", screen);
            }
        }
    }
}
