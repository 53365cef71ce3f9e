/*
 * Contract for showing a message as a long or short toast.
 */
namespace MobileAlarmCentral
{
    public interface IToast
    {
        void LongAlert(string message);

        void ShortAlert(string message);
    }
}
