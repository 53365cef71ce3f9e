// Stands in for Android.Gms.Common.GoogleApiAvailability and ConnectionResult (Xamarin.GooglePlayServices.Basement/Base):
// the stand-in's Play services (the Firebase classes beside it) are present, so the check answers Success.
namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
        public const int ServiceVersionUpdateRequired = 2;
        public const int ServiceDisabled = 3;
        public const int ServiceInvalid = 9;
        public const int ServiceUpdating = 18;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        private GoogleApiAvailability()
        {
        }

        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>
        /// The context is ignored and the answer is always Success, unlike Google Play services,
        /// which checks whether the services are installed, enabled and current on the device.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Android.Content.Context context) => ConnectionResult.Success;

        public bool IsUserResolvableError(int errorCode)
        {
            switch (errorCode)
            {
                case ConnectionResult.ServiceMissing:
                case ConnectionResult.ServiceVersionUpdateRequired:
                case ConnectionResult.ServiceDisabled:
                case ConnectionResult.ServiceInvalid:
                case ConnectionResult.ServiceUpdating:
                    return true;
                default:
                    return false;
            }
        }

        public string GetErrorString(int errorCode)
        {
            switch (errorCode)
            {
                case ConnectionResult.Success: return "SUCCESS";
                case ConnectionResult.ServiceMissing: return "SERVICE_MISSING";
                case ConnectionResult.ServiceVersionUpdateRequired: return "SERVICE_VERSION_UPDATE_REQUIRED";
                case ConnectionResult.ServiceDisabled: return "SERVICE_DISABLED";
                case ConnectionResult.ServiceInvalid: return "SERVICE_INVALID";
                case ConnectionResult.ServiceUpdating: return "SERVICE_UPDATING";
                default: return "UNKNOWN_ERROR_CODE(" + errorCode + ")";
            }
        }
    }
}
