/*
 * Contract for pages that can be started and stopped.
 */
namespace MobileAlarmCentral
{
    public interface IPage
    {
        void Start();

        void Stop();
    }
}
