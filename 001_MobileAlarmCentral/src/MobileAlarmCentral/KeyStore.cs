/*
 * Exposes app settings as static properties, each stored in Xamarin.Essentials Preferences under a
 * key equal to the property name, with the paired private constant as the value returned when
 * nothing is stored yet. The values persist between app runs; NetworkHelper reads AuthToken for
 * its Bearer header and ServerPath to build request URLs, and UserAccessHelper parses
 * UserAccessList as JSON.
 */
namespace MobileAlarmCentral
{
    using Xamarin.Essentials;
    public class KeyStore
    {
        #region Settings

        private const int theme = 0;

        public static int Theme
        {
            // The key comes from nameof, so renaming a property also renames its key, and a value
            // stored under the old name would no longer be found, giving back the default.
            get => Preferences.Get(nameof(Theme), theme);
            set => Preferences.Set(nameof(Theme), value);
        }

        private const string language = "";

        public static string Language
        {
            get => Preferences.Get(nameof(Language), language);
            set => Preferences.Set(nameof(Language), value);
        }

        private const string authToken = "";

        public static string AuthToken
        {
            get => Preferences.Get(nameof(AuthToken), authToken);
            set => Preferences.Set(nameof(AuthToken), value);
        }

        private const string userFullName = "";

        public static string UserFullName
        {
            get => Preferences.Get(nameof(UserFullName), userFullName);
            set => Preferences.Set(nameof(UserFullName), value);
        }

        private const string serverPath = "";

        public static string ServerPath
        {
            get => Preferences.Get(nameof(ServerPath), serverPath);
            set => Preferences.Set(nameof(ServerPath), value);
        }

        private const int departmentId = 0;

        public static int DepartmentId
        {
            get => Preferences.Get(nameof(DepartmentId), departmentId);
            set => Preferences.Set(nameof(DepartmentId), value);
        }

        private const string departmentName = "";

        public static string DepartmentName
        {
            get => Preferences.Get(nameof(DepartmentName), departmentName);
            set => Preferences.Set(nameof(DepartmentName), value);
        }

        private const string userAccessList = "";

        public static string UserAccessList
        {
            // Written as a JSON string and read back by UserAccessHelper.CheckAccess, which grants
            // nothing when deserialization yields null.
            get => Preferences.Get(nameof(UserAccessList), userAccessList);
            set => Preferences.Set(nameof(UserAccessList), value);
        }

        private const bool dorvovoLoginActive = false;

        public static bool DorvovoLoginActive
        {
            get => Preferences.Get(nameof(DorvovoLoginActive), dorvovoLoginActive);
            set => Preferences.Set(nameof(DorvovoLoginActive), value);
        }

        #endregion Settings
    }
}
