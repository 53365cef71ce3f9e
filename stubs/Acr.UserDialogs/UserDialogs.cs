// Stands in for Acr.UserDialogs' UserDialogs: the shared dialogs instance, and the Android initialiser that 002's MainActivity calls.
namespace Acr.UserDialogs
{
    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogsImpl();

        /// <summary>
        /// Dialogs show through the Xamarin.Forms page on screen, so nothing needs the activity.
        /// </summary>
        public static void Init(object activity)
        {
        }
    }
}
