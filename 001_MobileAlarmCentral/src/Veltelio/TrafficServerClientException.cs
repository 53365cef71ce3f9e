/*
 * Exception type for traffic server client errors, derived from ControllerClientException with
 * only a message constructor.
 */
using Veltelio.ControllerLogger;
using static Veltelio.ControllerClient;

namespace Veltelio
{
    public class TrafficServerClientException : ControllerClientException
    {
        public TrafficServerClientException(string message) : base(message)
        {
        }
    }
}
