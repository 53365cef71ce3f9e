using System;
using SQLite;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A trace telemetry request kept as JSON until it has been sent to the server; each entry is
    /// deleted by its id once sent.
    /// </summary>
    public class LogEntry
    {
        [PrimaryKey]
        public Guid Id { get; set; }

        public string Content { get; set; }
    }
}
