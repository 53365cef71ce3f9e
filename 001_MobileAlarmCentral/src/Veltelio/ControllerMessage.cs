/*
 * Represents one message exchanged with a controller: its frame type, its text and, when present,
 * a parsed header. ControllerMessageHeader splits the raw header text and extracts the operation
 * id, which ToString uses to label log lines.
 */
using System;
using static Veltelio.ControllerClient;

namespace Veltelio
{
    public class ControllerMessage
    {
        /// <summary>
        /// Type of a normal message (frame begun with 0x01); 5 is an error and 6 a debug message.
        /// </summary>
        public const byte Received = 1;

        public ControllerMessage(byte type, string value, string headers)
        {
            Type = type;
            // Trailing whitespace such as line endings is removed; value must not be null, or
            // TrimEnd throws.
            Value = value.TrimEnd();
            if (headers != null)
                Header = new ControllerMessageHeader(headers);
        }

        /// <summary>
        /// Selects the "&gt;&gt;" arrow when true and "&lt;&lt;" otherwise in the formatted output.
        /// </summary>
        public bool isOut { get; set; }

        public byte Type { get; set; }

        public string Value { get; set; }

        public ControllerMessageHeader Header { get; set; }

        public override string ToString()
        {
            if(Header != null)
                return $"{Value} ({Header?.ToString()})";
            return Value;
        }

        /// <summary>
        /// Without a header only the value is returned. Pretty print shows the time of day, the
        /// arrow and the value, while the long form adds the date, the operation id and the client
        /// hash from the event args.
        /// </summary>
        public string ToString(DebugMessageFromClientEventArgs e, bool isPrettyPrint = false)
        {
            if (Header != null)
            {
                if (isPrettyPrint)
                {
                    return @$"{e.TimeStampUtc.ToString("HH:mm:ss.fff")}{(isOut ? " >> " : " << ")}{Value}";
                }
                else
                {
                    return @$"{e.TimeStampUtc.ToString("yyyy-MM-dd HH:mm:ss.fff")} [OID:{Header.OperationId} {e.ClientHash}] {(isOut ? ">> " : "<< ")}{Value}";
                }
            }
            return Value;
        }
    }

    public class ControllerMessageHeader
    {
        public String[] Headers { get; set; }
        public String OperationId { get; set; }
        public ControllerMessageHeader(String headers)
        {
            // Entries are separated by the BEL character, and each is "key value". For the two
            // entries "oid abc" and "x y", OperationId becomes "abc". Entries without a space are
            // skipped, and a later oid entry overwrites an earlier one.
            Headers = headers.Split('\x07');
            foreach (var header in Headers)
            {
                var sep = header.IndexOf(' ');
                if (sep != -1)
                {
                    var key = header.Substring(0, sep);
                    if (key.Equals("oid", StringComparison.OrdinalIgnoreCase))
                    {
                        OperationId = header.Substring(sep + 1).Trim();
                    }
                }
            }
        }

        public override string ToString()
        {
            return $"Operation ID: {OperationId}";
        }

    }

}
