using System;

namespace Veltelio
{
    /// <summary>
    /// Base of the errors a controller or relay server connection reports.
    /// </summary>
    public class ControllerClientException : Exception
    {
        public ControllerClientException(string message) : base(message)
        {
        }
    }
}
