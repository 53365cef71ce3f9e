/*
 * Represents a message about a service recipient in a department, plus calls to page through
 * messages and to create one. GetMessages builds a GET query from the department, paging values
 * and optional filters, then deserializes the reply. SendMessage serializes its arguments as a
 * JSON body, sends it with PUT, and reads the returned message back. Both go through NetworkHelper
 * and turn exceptions into a printed line and a default result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;

namespace MobileAlarmCentral
{
    public class Message 
    {
        public int id { get; set; }
        public int serviceRecipientId { get; set; }
        public string epjId { get; set; }
        public int departmentId { get; set; }
        public string messageText { get; set; }
        public DateTime date { get; set; }
        public DateTime createdDate { get; set; }

        /// <summary>
        /// Formats date as day/month/year with two-digit day and month and a four-digit year. The /
        /// is the culture's date separator, and Substring keeps the first 10 characters.
        /// </summary>
        public string dateToDisplay
        {
            get
            {
                return string.Format("{0:dd/MM/yyyy}", date).Substring(0,10).ToString();
            }
        }


        /// <summary>
        /// recipientId, tomorrow and yesterday add ServiceRecipientIds, ToDate and FromDate only
        /// when they are non-null; an empty recipient list still adds the key with no value. With
        /// the defaults, the query asks for page 0 with 20 items.
        /// </summary>
        public async Task<List<Message>> GetMessages(int departmentId, List<int> recipientId = default, DateTime? tomorrow = null, DateTime? yesterday = null, int itemsPerPage = 20, int pageNumber = 0)
        {
            var networkHelper = new NetworkHelper();   
            var messages = new List<Message>();

            try
            {
                var url = $@"Dorvovo/Message?DepartmentId={departmentId}";
                url += $"&ItemsPerPage={itemsPerPage}";
                url += $"&PageNumber={pageNumber}";
                
                if (recipientId != null)
                {
                    url += "&ServiceRecipientIds=" + string.Join(",", recipientId);
                }
                if (tomorrow != null)
                {
                    // Quoted separators are emitted literally, giving a fixed yyyy-MM-ddTHH:mm:ss
                    // form with no time zone, whatever the culture.
                    url += "&ToDate=" + tomorrow?.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss");
                }
                if (yesterday != null)
                {
                    url += "&FromDate=" + yesterday?.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss");
                }


                // ConfigureAwait(false) lets the rest of this method run off the caller's
                // synchronization context; the caller's own await is unaffected.
                var response = await networkHelper.SendRequest(url, HttpMethod.Get).ConfigureAwait(false);
                var json = await response.Content?.ReadAsStringAsync();

                var jsonSettings = new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore
                };

                messages = JsonConvert.DeserializeObject<List<Message>>(json, jsonSettings);

            }
            catch (Exception e)
            {
                Console.WriteLine("Error :" + e.Message.ToString());
            }

            return messages;
        }

        /// <summary>
        /// Dates are sent as strings exactly as given, and the anonymous object uses Message's
        /// property names, so the body has this class's JSON shape. No settings are passed to the
        /// serializer, so empty strings and zeros are all sent. On any exception a new Message with
        /// default values is returned.
        /// </summary>
        public async Task<Message> SendMessage(int id = 0, int serviceRecipientId = 0, string epjId = "", int departmentId = 0, string messageText = "", string date = "", string createdDate = "")
        {
            var message = new
            {
                id = id,
                serviceRecipientId = serviceRecipientId,
                epjId = epjId,
                departmentId = departmentId,
                messageText = messageText,
                date = date,
                createdDate = createdDate
            };


            
            var body = Newtonsoft.Json.JsonConvert.SerializeObject(message);

            var content = new StringContent(body,Encoding.UTF8,"application/json");

            var networkHelper = new NetworkHelper();
            var _message = new Message();

            try
            {
                var response = await networkHelper.SendRequest("Dorvovo/Message", HttpMethod.Put, content);
                var json = await response.Content?.ReadAsStringAsync();

                var jsonSettings = new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore
                };

                _message = JsonConvert.DeserializeObject<Message>(json, jsonSettings);

            }
            catch (Exception e)
            {
                Console.WriteLine("Error :" + e.Message.ToString());
            }

            return _message;
        }


    }
}
