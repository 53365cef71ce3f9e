/*
 * Reads the server's version and sorts it into one of three compatibility levels.
 */
using System.Threading.Tasks;
using Veltelio.UnityWebService.Client;

namespace MobileAlarmCentral
{
    public class ServerCompatManager
    {
        public static int GetServerVersionInt(GetServerVersionResponse getServerVersionResponse)
        {
            // Packs the major and minor versions into one number; for example, 6.13 becomes 6013
            // and 5.2 becomes 5002.
            return getServerVersionResponse.MajorVersion * 1000 + getServerVersionResponse.MinorVersion;
        }

        /// <summary>
        /// Example: 6012 is below 6013 and gives LessThan613, 1999 gives Development, and 6013 or
        /// higher gives Current.
        /// </summary>
        public static ServerVersionCompat GetServerVersionCompat(int versionInt)
        {
            //development
            if (versionInt < 2000)
                return ServerVersionCompat.Development;

            // 6.13
            if (versionInt < 6013)
                return ServerVersionCompat.LessThan613;

            return ServerVersionCompat.Current;
        }

        public static async Task<ServerVersionCompat> GetServerVersionAsync(Veltelio.WebClient webClient)
        {
            try
            {
                var getServerVersionResponse = await webClient.AppServersClient.GetServerVersionAsync(System.Threading.CancellationToken.None);
                var intVersion = GetServerVersionInt(getServerVersionResponse);
                return GetServerVersionCompat(intVersion);
            }
            catch (System.Exception)
            {
                // Any failure of the call, such as a network error, is treated as a server older
                // than 6.13.
                return ServerVersionCompat.LessThan613;
            }
        }
    }
}
