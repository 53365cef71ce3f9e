/*
 * Holds a controller's IP address, serial number and whether it is the master.
 */
namespace Veltelio
{
    public class ControllerDetails
    {
        public string IpAddress { get; set; }
        public string SerialNumber { get; set; }
        public bool IsMaster { get; set; }
    }
}
