using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A care-system service recipient of the chosen department. RoomName, ZoneName and zoneid
    /// are filled in by the app from the alarm system's zone with the same EPJ id.
    /// </summary>
    public class ServiceRecipient
    {
        public int id { get; set; }
        public string epjId { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string gender { get; set; }
        public DateTime dateOfBirth { get; set; }

        /// <summary>
        /// The health and life situation of the latest assessment, for example "Stabil".
        /// </summary>
        public string lifeSituation { get; set; }

        /// <summary>
        /// The colour that goes with lifeSituation, as colour text.
        /// </summary>
        public string lifeSituationColor { get; set; }

        public List<Assessment> assessments { get; set; }

        /// <summary>
        /// True when the recipient has a message the user has not read.
        /// </summary>
        public bool NewMessage { get; set; }

        public string FullName { get; set; }
        public string RoomName { get; set; }
        public string ZoneName { get; set; }
        public Guid zoneid { get; set; }

        /// <summary>
        /// Returns a new recipient with the given values; this instance is left unchanged.
        /// </summary>
        public ServiceRecipient copy(int id, string epjId, string firstName, string lastName, string gender, string lifeSituationColor,
            DateTime dateOfBirth, string lifeSituation, List<Assessment> assessments, string roomName, string fullName, string zoneName, Guid zoneid)
        {
            return new ServiceRecipient
            {
                id = id,
                epjId = epjId,
                firstName = firstName,
                lastName = lastName,
                gender = gender,
                lifeSituationColor = lifeSituationColor,
                dateOfBirth = dateOfBirth,
                lifeSituation = lifeSituation,
                assessments = assessments,
                RoomName = roomName,
                FullName = fullName,
                ZoneName = zoneName,
                zoneid = zoneid
            };
        }

        /// <summary>
        /// Fetches the recipients of a department. On any error the result is an empty list; a
        /// reply with no body gives null.
        /// </summary>
        public async Task<List<ServiceRecipient>> GetServiceRecipient(int departmentId)
        {
            var networkHelper = new NetworkHelper();
            var serviceRecipients = new List<ServiceRecipient>();

            try
            {
                var url = $@"Dorvovo/ServiceRecipient?DepartmentId={departmentId}";

                var response = await networkHelper.SendRequest(url, HttpMethod.Get).ConfigureAwait(false);
                // A null Content makes the await throw, which ends in the catch.
                var json = await response.Content?.ReadAsStringAsync();

                var jsonSettings = new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore
                };

                serviceRecipients = JsonConvert.DeserializeObject<List<ServiceRecipient>>(json, jsonSettings);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error :" + e.Message.ToString());
            }

            return serviceRecipients;
        }
    }
}
