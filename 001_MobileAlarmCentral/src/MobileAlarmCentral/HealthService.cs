/*
 * Plain data record tying a service recipient and epjId to a department with a status string.
 */
using Newtonsoft.Json;
using System.Net.Http;

namespace MobileAlarmCentral
{
    public class HealthService //(Value object)
    {
        public int departmentId { get; set; }

        public int serviceRecipientId { get; set; }

        public string epjId { get; set; } 

        public string status { get; set; }
    }
}
