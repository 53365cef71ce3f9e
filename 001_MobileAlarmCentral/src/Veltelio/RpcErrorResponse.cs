/*
 * Holds an HTTP status code, a message and a stack trace, a shape that suits deserializing an
 * error body returned by an RPC call.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net;
using System.Diagnostics;
using Newtonsoft.Json;
using Veltelio.UnityWebService.Client;
using System.Net.Mime;
using Xamarin.Essentials;
using static Veltelio.ControllerClient;

namespace Veltelio
{
    public class RpcErrorResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
    }
}
