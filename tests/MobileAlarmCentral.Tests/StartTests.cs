/*
 * Checks that a first start shows the splash page before the basic setup page, which then finishes
 * loading with its title and Save button.
 */
using Xunit;

namespace MobileAlarmCentral.Tests
{
    /// <summary>
    /// The app starts through the Android host stand-in.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsTheSplashThenTheBasicSetup()
        {
            using var app = new AppProcess();
            var screen = app.WaitFor("== MobileAlarmCentral.BasicSetupPage ==");
            Assert.Contains("(showed MobileAlarmCentral.SplashPage)", screen);
            screen = app.WaitFor("Button \"Save\"");
            Assert.Contains("Label \"Basic setup\"", screen);
        }
    }
}
