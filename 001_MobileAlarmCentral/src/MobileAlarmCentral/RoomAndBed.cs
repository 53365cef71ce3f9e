/*
 * Represents a bed placement: the room and bed in a department tied to a service recipient, with
 * its DepartmentBedStatus, a comment and a date span. GetRoomAndBed queries the server for a
 * department's placements, optionally narrowed to recipients and a date, and deserializes the
 * reply into new RoomAndBed objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace MobileAlarmCentral
{
    public class RoomAndBed
    {
        public int departmentBedId { get; set; }
        public int departmentId { get; set; }
        public string roomName { get; set; }
        public string bedName { get; set; }
        public string comment { get; set; }
        public DepartmentBedStatus status { get; set; }
        public int serviceRecipientId { get; set; }
        public DateTime fromDate { get; set; }
        public DateTime toDate { get; set; }

        public async Task<List<RoomAndBed>> GetRoomAndBed(int departmentId, List<int> recipientId = default, DateTime? today = null)
        {
            var networkHelper = new NetworkHelper();   
            var roomAndBed = new List<RoomAndBed>();

            try
            {
                // Unlike GetMessages, recipient ids go under ServiceRecipientIdList and the date
                // under Date. Each is added only when non-null, with the date in the literal
                // yyyy-MM-ddTHH:mm:ss form.
                var url = $@"dorvovo/RoomAndBed?DepartmentId={departmentId}";

                if (recipientId != null)
                {
                    url += "&ServiceRecipientIdList=" + string.Join(",", recipientId);
                }

                if (today != null)
                {
                    url += "&Date=" + today?.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss");
                }

                var response = await networkHelper.SendRequest(url, HttpMethod.Get).ConfigureAwait(false);
                var json = await response.Content?.ReadAsStringAsync();

                var jsonSettings = new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore
                };

                roomAndBed = JsonConvert.DeserializeObject<List<RoomAndBed>>(json, jsonSettings);

            }
            catch (Exception e)
            {
                // Any failure is printed and the empty list created above is returned.
                Console.WriteLine("Error :" + e.Message.ToString());
            }

            return roomAndBed;
        }
    }
}
