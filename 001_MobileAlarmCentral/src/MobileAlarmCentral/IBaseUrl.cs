/*
 * Contract that supplies two strings: a base URL and a download directory.
 */
namespace MobileAlarmCentral
{
    public interface IBaseUrl
    {
        string Get();

        string DownloadDirectory();
    }
}
