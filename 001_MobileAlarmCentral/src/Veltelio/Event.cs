/*
 * Simple record of a timestamped event with a subject and text.
 */
using System;

namespace Veltelio
{
    public class Event
    {
        public DateTime Timestamp { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
    }
}
