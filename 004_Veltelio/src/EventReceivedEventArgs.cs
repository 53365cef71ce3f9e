/*
 * Event data with a timestamp, subject and text, raised by TrafficServerClient.OnEventReceived for
 * DB:EVENT and nudge lines.
 */
using System;

namespace Veltelio
{
    public class EventReceivedEventArgs
    {
        public EventReceivedEventArgs(DateTime timestamp, string subject, string text)
        {
            Timestamp = timestamp;
            Subject = subject;
            Text = text;
        }

        public DateTime Timestamp { get; protected set; }
        public string Subject { get; protected set; }
        public string Text { get; protected set; }
    }
}
