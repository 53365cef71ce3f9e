/*
 * Pops pages from a navigation stack, always dispatching the pop onto the UI thread.
 */
using MobileAlarmCentral.Views;
using Xamarin.Forms;

namespace MobileAlarmCentral.Services
{
    public class AppNavigationServices : IAppNavigationServices
    {
        private ISecureStorageService _secureStorageService;
        private IAppDataService _appDataService;

        public AppNavigationServices(ISecureStorageService secureStorageService, IAppDataService appDataService)
        {
            this._secureStorageService = secureStorageService;
            this._appDataService = appDataService;
        }

        public void PopPage(INavigation navigation)
        {
            // BeginInvokeOnMainThread queues the work and returns at once, so PopPage finishes
            // before the pop does and callers cannot await it.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await navigation.PopAsync();
            });
        }
    }
}
