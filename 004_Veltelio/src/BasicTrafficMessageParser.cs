/*
 * Parses type 1 text lines from a traffic server for a ControllerClient and passes on what it does
 * not recognise. BasicTrafficMessageParser handles three kinds of line: the greeting exchange that
 * switches the client to UTF-8, login status lines that report a connection problem with a delay,
 * and DB:EVENT lines that it splits into typed fields and raises as events.
 * PocketTrafficMessageParser checks its own prefixes first and then defers to the base traffic
 * parser. So a line can travel from the Pocket parser to the basic traffic parser and then to
 * BaseMessageParser. Each stage runs inside a DisposableOperationId scope built from the header's
 * operation id.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Text;
using Veltelio.Util;
using Veltelio.Util.OperationContext;

namespace Veltelio
{
    public class BasicTrafficMessageParser : IMessageParser
    {
        /// <summary>
        /// Base for "&lt;t&gt;" timestamps: seconds are added with no time-zone conversion, giving
        /// an Unspecified-kind DateTime.
        /// </summary>
        private static DateTime _nineteenEighty = new DateTime(1980, 01, 01);
        /// <summary>
        /// Base for "&lt;t&gt;U" timestamps: seconds are added as UTC and the result is then
        /// converted to local time.
        /// </summary>
        private static DateTime _nineteenEightyUtc = new DateTime(1980, 01, 01, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Finalizer that only prints a console line when the instance is collected.
        /// </summary>
        ~BasicTrafficMessageParser()
        {
            Console.WriteLine("BasicTrafficMessageParser disposing");
        }

        public IMessageParser BaseMessageParser { get; set; }

        public virtual async Task ParseMessageAsync(ControllerClient controllerClient, ControllerMessage message, string strOperation, int iPos)
        {
            // The scope is disposed when parsing ends, including on the early returns below.
            using (new DisposableOperationId(message.Header.OperationId))
            {
                if (message.Type == 1)
                {
                    // Keywords are matched on an upper-cased copy, so they match in any case. The
                    // original Value is kept for the DB:EVENT fields and for the base parser.
                    string upperMessageValue = message.Value.ToUpperInvariant();

                    // On WELCOME the client asks for "unicode on". It switches to UTF-8 only when
                    // a "UNICODE ON" line arrives, so lines before that are read in the encoding
                    // it had before.
                    switch (upperMessageValue)
                    {
                        case "WELCOME":
                            {
                                controllerClient.WriteMessage("unicode on");
                                return;
                            }
                        case "UNICODE ON":
                            {
                                controllerClient.SetEncoding(Encoding.UTF8);
                                return;
                            }
                    }

                    if (upperMessageValue.StartsWith("LOGIN-TO "))
                    {
                        // Example: "login-to c1 offline 120" gives the items "C1", "OFFLINE" and
                        // "120". Item 0 names the controller and item 1 selects the case, all
                        // upper-cased.
                        var messageItems = upperMessageValue.Substring("LOGIN-TO ".Length).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        // Lines with fewer than two items, or an unknown status word, do nothing.
                        if (1 < messageItems.Length)
                        {
                            switch (messageItems[1])
                            {
                                case "OFFLINE":
                                    {
                                        int iOffline = 0;
                                        // The offline duration in seconds is optional; a missing
                                        // or non-numeric value leaves it at 0. With 120 the
                                        // exception says the controller has been offline since two
                                        // minutes before now.
                                        if (2 < messageItems.Length)
                                        {
                                            messageItems[2].TryParseInvariantInt(out iOffline);
                                        }
                                        // Each status passes a fixed TimeSpan to
                                        // OnConnectionProblem: one minute for most, one second for
                                        // GOTO and ten minutes for INVALID-TOKEN.
                                        await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1),
                                            new Exception(string.Concat("Controller ", messageItems[0], " offline since ", DateTime.UtcNow.AddSeconds(-iOffline).ToMilitaryDateTime())));
                                        break;
                                    }
                                case "GOTO":
                                    {
                                        // GOTO sets the client's Host to item 2, upper-cased,
                                        // before reporting a problem with a one-second delay.
                                        var newHost = messageItems[2];
                                        controllerClient.Host = newHost;
                                        await controllerClient.OnConnectionProblem(TimeSpan.FromSeconds(1), null);
                                        break;
                                    }
                                case "BAD-KARMA":
                                    {
                                        await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1), null);
                                        break;
                                    }
                                case "INVALID-TOKEN":
                                    {
                                        await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(10), null);
                                        break;
                                    }
                                case "UNKNOWN":
                                    {
                                        await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1), null);
                                        break;
                                    }
                                case "INSUFFICIENT-ACCESS":
                                    {
                                        await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1), null);
                                        break;
                                    }
                                case "INVALID-CREDENTIALS":
                                    {
                                        await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1), null);
                                        break;
                                    }
                                case "NOT-AN-ADMIN":
                                    {
                                        await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1), null);
                                        break;
                                    }
                                case "FAILED":
                                    {
                                        // The remaining items are joined with single spaces to
                                        // form the exception text, so it is upper-case and runs of
                                        // spaces collapse to one.
                                        var message2 = string.Join(" ", messageItems.Skip(2));
                                        await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1), new Exception(message2));
                                        break;
                                    }
                            }
                        }
                    }
                    // @"^DB:EVENT,'(2020-03-27T07:07:32,ZoneModified,'(5187),)',<t>'1498464815.537552',<t>U'1498464815.537552',<i>'4',UnityEnums.ClientType.Touch,<i>'2'), 2020-03-27T07:07:32
                    else if (upperMessageValue.StartsWith("DB:EVENT,", StringComparison.Ordinal))
                    {
                        // Each field becomes one entry: its text for a quoted field, a DateTime
                        // (or null if the number does not parse) for a "<t>" field, and null for
                        // any other unquoted field.
                        var items = new List<object>();

                        int index = "DB:EVENT,".Length;

                        // Scans the original Value from just after "DB:EVENT,"; each pass consumes
                        // one field and the comma after it.
                        while (index < message.Value.Length)
                        {
                            if (message.Value[index] == '\'')
                            {
                                int iEquiv = ++index;
                                for (; iEquiv < message.Value.Length; ++iEquiv)
                                {
                                    // A quoted field ends at the first quote followed by a comma
                                    // or by the end of the line, so quotes and commas inside are
                                    // kept: "'a,b'c'," yields "a,b'c".
                                    if (message.Value[iEquiv] == '\'' && (iEquiv + 1 >= message.Value.Length || message.Value[iEquiv + 1] == ','))
                                    {
                                        break;
                                    }
                                }

                                items.Add(message.Value.Substring(index, iEquiv - index));

                                // Skips the closing quote and its comma; past the end, the while
                                // loop stops.
                                index = iEquiv + 2;
                            }
                            else
                            {
                                int pos = message.Value.IndexOf(',', index);
                                var item = message.Value.Substring(index, (pos != -1 ? pos : message.Value.Length) - index);
                                // Example: "<t>'90'" becomes the _nineteenEighty base plus 90
                                // seconds, and "<t>U'90'" becomes the UTC base plus 90 seconds,
                                // shown in local time.
                                if (item.StartsWith("<t>"))
                                {
                                    if (3 < item.Length && item[3] == 'U')
                                    {
                                        if (double.TryParse(item.Substring(4).Trim('\''), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double seconds))
                                        {
                                            items.Add(_nineteenEightyUtc.AddSeconds(seconds).ToLocalTime());
                                        }
                                        else
                                        {
                                            items.Add(null);
                                        }
                                    }
                                    else
                                    {
                                        if (double.TryParse(item.Substring(3).Trim('\''), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double seconds))
                                        {
                                            items.Add(_nineteenEighty.AddSeconds(seconds));
                                        }
                                        else
                                        {
                                            items.Add(null);
                                        }
                                    }
                                }
                                else
                                {
                                    // An unquoted field that is not a timestamp is kept only as
                                    // null, so a string field reaches the event only if it is
                                    // quoted.
                                    items.Add(null);
                                }

                                // No comma left means this was the last field.
                                if (pos == -1)
                                {
                                    break;
                                }

                                index = pos + 1;
                            }
                        }

                        // The event is raised only when the first three fields are a parsed
                        // timestamp and two quoted strings; any extra fields are ignored.
                        if (3 <= items.Count && items[0] is DateTime && items[1] is string && items[2] is string)
                        {
                            (controllerClient as TrafficServerClient).OnEventReceived((DateTime)items[0], (string)items[1], (string)items[2]);
                        }
                    }
                    else if (BaseMessageParser != null)
                    {
                        // With -2 the base parser finds the operation itself from the first space,
                        // the same as with any negative position.
                        await BaseMessageParser.ParseMessageAsync(controllerClient, message, string.Empty, -2).ConfigureAwait(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds handling for alarm, zone-change and nudge lines before falling back to
    /// BasicTrafficMessageParser.
    /// </summary>
    public class PocketTrafficMessageParser : BasicTrafficMessageParser
    {
        /// <summary>
        /// Matched as a prefix in any case. A match raises EventReceived stamped with the local
        /// time, with this name plus the header's operation id as the subject and the original line
        /// as the text.
        /// </summary>
        public static readonly string NudgeEvent = "NudgeEventChangedNotification";

        public PocketTrafficMessageParser()
            : base()
        {
        }

        ~PocketTrafficMessageParser()
        {
            Console.WriteLine("PocketTrafficMessageParser disposing");
        }

        public override async Task ParseMessageAsync(ControllerClient controllerClient, ControllerMessage message, string strOperation, int iPos)
        {
            using (new DisposableOperationId(message.Header.OperationId))
            {
                if (message.Type == 1)
                {
                    // When a logger is set, every type 1 message is logged at debug level with the
                    // client hash before matching.
                    controllerClient.ControllerLogger?.LogDebug($"[{controllerClient.ClientHash}] <<<<< {message.Value}");

                    string upperMessageValue = message.Value.ToUpperInvariant();

                    if (upperMessageValue.StartsWith("ZONE_MODIFIED", StringComparison.Ordinal))
                    {
                        var zoneModified = upperMessageValue.Split(new char[] { ' ' });

                        var zoneId = Guid.Empty;
                        Guid.TryParse(zoneModified[1], out zoneId);
                        DateTime.TryParse(zoneModified[2], out var timeStamp);
                        int.TryParse(zoneModified[3], out var modificationType);
                    }
                    else if (upperMessageValue.StartsWith("ALARM ", StringComparison.Ordinal))
                    {
                        // get all key/values
                        var data = message.Value.Substring("ALARM ".Length).Split(new char[] { ' ' }).Where(p => !string.IsNullOrWhiteSpace(p)).ToList();
                        // Splits the original text after "ALARM " on spaces and drops empty
                        // tokens; with fewer than four tokens, parsing ends and nothing is raised.
                        if (data.Count < 4)
                        {
                            return;
                        }

                        // Example: "ALARM 2 <guid> 5 1" raises an alarm with GuidType 2, alarm
                        // code 5 and state 1. Casting an int to an enum does not check that the
                        // value is defined. If any token fails to parse, the line is dropped.
                        if (data[0].TryParseInvariantInt(out int guidTypeCode) &&
                            Guid.TryParse(data[1], out Guid guid) &&
                            data[2].TryParseInvariantInt(out int alarmCode) &&
                            data[3].TryParseInvariantInt(out int statusCode))
                        {
                            (controllerClient as TrafficServerClient).OnAlarmReceived(
                                (GuidType)guidTypeCode, guid,
                                (TrafficServerClientLib.TrafficServer.UnityEnums.AlarmTypeCodes)alarmCode,
                                (TrafficServerClientLib.TrafficServer.UnityEnums.AlarmStateCodes)statusCode);
                        }

                    }
                    else if (upperMessageValue.StartsWith(NudgeEvent.ToUpper(), StringComparison.Ordinal))
                    {
                        (controllerClient as TrafficServerClient).OnEventReceived(DateTime.Now, $"{NudgeEvent} {message.Header.OperationId}", message.Value);
                    }
                    else
                    {
                        // Lines no prefix here matched go to the base traffic parser, which does
                        // not read the operation and position arguments.
                        await base.ParseMessageAsync(controllerClient, message, string.Empty, -2).ConfigureAwait(false);
                    }
                }
            }
        }
    }
}
