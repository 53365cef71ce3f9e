using Veltelio.CommandOptions;
using Veltelio.ControllerLogger;
using static Veltelio.ControllerClient;
using static VeltelioResources.VeltelioResources;

namespace Veltelio
{
    /// <summary>
    /// Its own type so callers can catch relay server errors apart from other
    /// ControllerClientException errors.
    /// </summary>
    public class TrafficServerClientException : ControllerClientException
    {
        public TrafficServerClientException(string message) : base(message)
        {
        }
    }
}
