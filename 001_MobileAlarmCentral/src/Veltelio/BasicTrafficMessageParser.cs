/*
 * Handles the text protocol of the traffic server connection: the greeting and unicode handshake,
 * login-to outcomes that schedule a reconnection after a chosen delay, DB:EVENT records decoded
 * into typed fields, and restore completion. Each message is processed inside an operation-id
 * scope taken from its header. Matching is done on an upper-cased copy of the text, while DB:EVENT
 * field values are read from the original text so their case is kept. Anything else is passed to
 * BaseMessageParser with an empty operation and position -2, so that parser splits the text
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Veltelio.Util;
using Veltelio.UnityWebService.Client;

namespace Veltelio
{
    public class BasicTrafficMessageParser : IMessageParser
    {
        /// <summary>
        /// Epochs for event timestamps. The unspecified-kind value is used for plain &lt;t&gt;
        /// fields. The UTC value is used for &lt;t&gt;U fields, which are then converted to local
        /// time.
        /// </summary>
        private static DateTime _nineteenEighty = new DateTime(1980, 1, 1);
        private static DateTime _nineteenEightyUtc = new DateTime(1980, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        ~BasicTrafficMessageParser()
        {
            Console.WriteLine("BasicTrafficMessageParser disposing");
        }

        public IMessageParser BaseMessageParser { get; set; }

        public virtual async Task ParseMessageAsync(ControllerClient controllerClient, ControllerMessage message, string strOperation, int iPos)
        {
            // The header's operation id stays in effect until this scope is disposed at the end of
            // the using block.
            using (new Util.OperationContext.DisposableOperationId(message.Header.OperationId))
            {
                if (message.Type == ControllerMessage.Received)
                {

                    var message2 = message.Value.ToUpperInvariant();

                    // WELCOME is answered by asking for unicode, and the server's "UNICODE ON"
                    // confirmation switches the client to UTF-8. Both cases return without further
                    // parsing.
                    switch (message2)
                    {
                        case "WELCOME":
                            controllerClient.WriteMessage("unicode on");
                            return;
                        case "UNICODE ON":
                            controllerClient.SetEncoding(Encoding.UTF8);
                            return;
                    }


                    if (message2.StartsWith("LOGIN-TO "))
                    {
                        // The expected form is "LOGIN-TO <controller> <STATUS> [details]", already
                        // upper-cased. Example: "login-to abc offline 120" gives
                        // ["ABC","OFFLINE","120"], which is reported as offline since now minus
                        // 120 seconds, with a retry after one minute.
                        var answer = message2.Substring("LOGIN-TO ".Length).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        // A status word is required. Statuses not listed below do nothing.
                        if (answer.Length > 1)
                        {
                            switch (answer[1])
                            {
                                case "OFFLINE":
                                    // Without a third word, the seconds stay 0 and the reported
                                    // time is now.
                                    int secondsOffline = 0;
                                    if (answer.Length > 2)
                                    {
                                        answer[2].TryParseInvariantInt(out secondsOffline);
                                    }

                                    await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1),
                                        new Exception("Controller " + answer[0] + " offline since " + DateTime.UtcNow.AddSeconds(-secondsOffline).ToMilitaryDateTime(true)));

                                    break;
                                case "GOTO":
                                    // GOTO replaces the host with the third word, which is
                                    // upper-cased like the rest, and retries after one second.
                                    var address = answer[2];
                                    controllerClient.Host = address;
                                    await controllerClient.OnConnectionProblem(TimeSpan.FromSeconds(1), null);
                                    break;
                                case "BAD-KARMA":
                                    await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1), null);
                                    break;
                                case "INVALID-TOKEN":
                                    // An invalid token waits ten minutes. The other statuses wait
                                    // one minute.
                                    await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(10), null);
                                    break;
                                case "UNKNOWN":
                                    await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1), null);
                                    break;
                                case "INSUFFICIENT-ACCESS":
                                    await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1), null);
                                    break;
                                case "SUBSCRIPTION-EXPIRED":
                                    // Subscription expiry is signalled globally with the
                                    // controller name before the retry is scheduled.
                                    var ssErrArgs = new SubscriptionExpiredEventArgs(true, answer[0]);                                    
                                    ProjectData.Global.SignalSubscriptionExpired(ssErrArgs);                                    
                                    await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1), null);
                                    break;
                                case "INVALID-CREDENTIALS":
                                    await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1), null);
                                    break;
                                case "NOT-AN-ADMIN":
                                    await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1), null);
                                    break;
                                case "FAILED":
                                    // Joins the remaining words into the exception message, so
                                    // "LOGIN-TO X FAILED NO ROUTE" gives "NO ROUTE".
                                    var reason = string.Join(" ", answer.Skip(2));
                                    await controllerClient.OnConnectionProblem(TimeSpan.FromMinutes(1), new Exception(reason));
                                    break;
                            }
                        }
                    }
                    else if (message2.StartsWith("DB:EVENT,", StringComparison.Ordinal))
                    {
                        // Fields are comma-separated. A quoted field becomes a string, an unquoted
                        // <t> or <t>U field becomes a DateTime or null, and any other unquoted
                        // field becomes null, so each field keeps its position. Example:
                        // "DB:EVENT,<t>100,'a','b'" yields [1980-01-01 00:01:40, "a", "b"].
                        var packs = new List<object>();

                        int i = "DB:EVENT,".Length;

                        while (i < message.Value.Length)
                        {
                            if (message.Value[i] == '\'')
                            {
                                int j;
                                // A quoted field ends only at a quote followed by a comma or by
                                // the end of the text, so quotes inside the field are kept.
                                // Afterwards i jumps past the closing quote and its comma.
                                for (j = ++i; j < message.Value.Length; j++)
                                {
                                    if (message.Value[j] == '\''
                                        && (j + 1 >= message.Value.Length || message.Value[j + 1] == ','))
                                    {
                                        break;
                                    }
                                }
                                packs.Add(message.Value.Substring(i, j - i));
                                i = j + 2;
                            }
                            else
                            {
                                int j = message.Value.IndexOf(',', i);
                                // Without a further comma, the field runs to the end of the text.
                                string raw = message.Value.Substring(i, (j != -1 ? j : message.Value.Length) - i);
                                if (raw.StartsWith("<t>"))
                                {
                                    double seconds;
                                    if (raw.Length > 3 && raw[3] == 'U')
                                    {
                                        // Surrounding quotes are trimmed and the number is parsed
                                        // invariantly, so "<t>U'60'" means 60 seconds after 1980
                                        // UTC.
                                        if (double.TryParse(raw.Substring(4).Trim('\''), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                                        {
                                            packs.Add(_nineteenEightyUtc.AddSeconds(seconds).ToLocalTime());
                                        }
                                        else
                                        {
                                            packs.Add(null);
                                        }
                                    }
                                    else
                                    {
                                        if (double.TryParse(raw.Substring(3).Trim('\''), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                                        {
                                            packs.Add(_nineteenEighty.AddSeconds(seconds));
                                        }
                                        else
                                        {
                                            packs.Add(null);
                                        }
                                    }
                                }
                                else
                                {
                                    packs.Add(null);
                                }
                                // The last field has no trailing comma, which ends the loop.
                                if (j == -1) break;
                                i = j + 1;
                            }
                        }

                        // Only the first three fields are used, and they must be a timestamp
                        // followed by two strings. Any other shape drops the record.
                        if (packs.Count >= 3 && packs[0] is DateTime && packs[1] is string && packs[2] is string)
                        {
                            var tsm = (TrafficServerClient)controllerClient;
                            if (tsm != null) tsm.OnEventReceived((DateTime)packs[0], (string)packs[1], (string)packs[2]);
                        }
                    }
                    else if( message2.StartsWith( "RESTORED_FINISHED", StringComparison.Ordinal ))
                    {
                        // Restore completion starts a background profile reload with argument 0,
                        // which is not awaited.
                        Util.AsyncHelper.RunBackgroundTask(() => { ProjectData.Global.NewProfileAsync(message, 0).ConfigureAwait(false); }, true);
                    }
                    else if (BaseMessageParser != null)
                    {
                        // Position -2 with an empty operation makes the next parser derive the
                        // operation from the text itself.
                        await BaseMessageParser.ParseMessageAsync(controllerClient, message, string.Empty, -2).ConfigureAwait(false);
                    }
                }
            }
        }



    }

}
