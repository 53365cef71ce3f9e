// Stands in for Acr.UserDialogs' IUserDialogs: the dialogs the app shows, here only toasts.
namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void Toast(string message);
    }
}
