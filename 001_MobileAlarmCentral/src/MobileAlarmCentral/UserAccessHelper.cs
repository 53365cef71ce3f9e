namespace MobileAlarmCentral
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Xamarin.Forms;

    /// <summary>
    /// User access helper class.
    /// </summary>
    public class UserAccessHelper
    {
        /// <summary>
        /// Get user access list.
        /// </summary>
        /// <returns>Returns an user access list.</returns>
        private static List<UserAccess> GetUserAccessList()
        {
            // Parsed again from Preferences on every check, so an updated list applies at once.
            return JsonConvert.DeserializeObject<List<UserAccess>>(KeyStore.UserAccessList);
        }

        /// <summary>
        /// Check if user has access.
        /// </summary>
        /// <param name="accessName">Name of access.</param>
        /// <param name="permissions">Permission.</param>
        /// <returns>Returns true or false.</returns>
        public static bool CheckAccess(string accessName, string[] permissions)
        {
            // A null list grants nothing.
            var userAccessList = GetUserAccessList();
            bool hasAccess = false;
            if (userAccessList != null)
            {
                foreach (UserAccess userAccess in userAccessList)
                {
                    // A match needs an entry whose name equals accessName exactly and whose
                    // accessLevel equals one of the permissions. The loop keeps scanning after a
                    // match, but the result is unchanged.
                    if (userAccess.name.Equals(accessName) &&
                        permissions.FirstOrDefault(permission => permission.Equals(userAccess.accessLevel)) != null)
                    {
                        hasAccess = true;
                    }
                }
            }
            return hasAccess;
        }

        /// <summary>
        /// Shows an access denied message to the user.
        /// </summary>
        /// <returns>Gives the message display as a task.</returns>
        public static async Task Redirect()
        {
            // Only shows the message. It does not navigate anywhere.
            await App.Current.MainPage.DisplayAlert(Resx.AppResources.Error, Resx.AppResources.AccessDenied, Resx.AppResources.Okay);
        }
    }
}
