using System;

namespace Veltelio
{
    public class ControllerMessage
    {
        public ControllerMessage(byte type, string value, string headers)
        {
            Type = type;
            // feedbacks commonly send the values like 1\n to say "on" or "active". So cut immediately out of consequence
            Value = value.TrimEnd(new char[0]); 
            // Header stays null without headers, and callers reading Header.OperationId then
            // throw.
            if (headers != null)
            {
                Header = new ControllerMessageHeader(headers);
            }
        }

        public bool isOut { get; set;  }
        public byte Type { get; set; }
        public string Value { get; set; }
        public ControllerMessageHeader Header { get; set; }

        public override string ToString()
        {
            if (Header != null)
            {
                return $"{Value} ({Header?.ToString()})";
            }

            return Value;
        }

        /// <param name="isPrettyPrint">When pretty print is required, we don't care so much about the openid or client hash. Just quickly skim through the output</param>
        public string ToString(ControllerClient.DebugMessageFromClientEventArgs e, bool isPrettyPrint = false)
        {
            if (Header != null)
            {
                // all messages NOT relating to a command from client is going to have an oid. One exception is the temporary
                // legacy idle mode traffic and seems reboot commands from touch panel, which does not provide oid

                // Tasks and threads change context between parsing messages. So to ensure Logging doesn't 
                // sometimes become out of sequence due to asynchronous operations, as the LogTimeStamp is especially made
                // to reflect this often forgotten nuance
                if (isPrettyPrint)
                {
                    // Pretty output keeps only time, direction and value; ">>" marks outgoing,
                    // "<<" incoming.
                    return  e.TimeStampUtc.ToString("HH:mm:ss.fff") + (isOut ? " >> " : " << ") + Value;
                }
                return e.TimeStampUtc.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [OID:" + Header.OperationId + " " + e.ClientHash + "] " + (isOut ? ">> " : "<< ") + Value;
            }

            return Value;
        }
    }
}
