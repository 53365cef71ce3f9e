/*
 * Declares TrafficServerInterface, an internal class that has no members.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Veltelio.UnityWebService.Client;
using System.Net.Mime;
using Xamarin.Essentials;
using static Veltelio.ControllerClient;

namespace Veltelio
{
    class TrafficServerInterface
    {
    }
}
