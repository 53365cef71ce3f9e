using System.Collections.Generic;

namespace MobileAlarmCentral
{
    /// <summary>
    /// The JSON of a traffic server's "NudgeEventChangedNotification" message: the push that an
    /// event changed, with the notification's text and sound and the event's properties.
    /// </summary>
    public class NudgeEventChangedNotification
    {
        public string NotificationId { get; set; }

        public string Message { get; set; }

        public string Sound { get; set; }

        public Dictionary<string, object> Properties { get; set; } = new Dictionary<string, object>();
    }
}
