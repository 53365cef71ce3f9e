/*
 * Dispatches received controller messages to ControllerClient callbacks, choosing the handler from
 * the leading word of the text or from an operation the caller has already split off. Before any
 * word is examined, a message containing "magic" is reported once per parser instance as a profile
 * error, and a line starting "FW=" that contains "http=" is treated as server discovery.
 * Administrative commands are cut into operation, id and trailing parameter, then mapped to a
 * CommandType before reaching OnCommandReceived. Hue responses arrive as numbered blocks that are
 * collected in a StringBuilder kept between calls and announced as one message when the closing
 * block arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Veltelio.UnityWebService.Client;

namespace Veltelio
{
    public class BasicControllerMessageParser : IMessageParser
    {
        /// <summary>
        /// Set after the first profile error, so later messages containing "magic" are no longer
        /// caught here and go on to the normal dispatch below.
        /// </summary>
        protected bool ProfileErrorReported;
        /// <summary>
        /// Holds Hue block payloads across calls. It is created lazily by the first block 0000 and
        /// then lives as long as the parser.
        /// </summary>
        protected StringBuilder HueResponse;


        /// <summary>
        /// The finalizer only writes a console line and releases nothing.
        /// </summary>
        ~BasicControllerMessageParser()
        {
            Console.WriteLine("BasicControllerMessageParser disposing");
        }

        public IMessageParser BaseMessageParser { get; set; }

        /// <summary>
        /// Tries double first, then int, and keeps the string otherwise, so input that parses as a
        /// double, such as "5", becomes a double. The int branch is reached only for text that
        /// fails double parsing. The result has the same length and order as the input.
        /// </summary>
        private static object[] TryParseIt(string[] inputs)
        {
            double doubleValue;
            int intValue;
            var values = new List<object>();
            for (int index = 0; index < inputs.Length; index++)
            {
                if (inputs[index].TryParseInvariantDouble(out doubleValue))
                {
                    values.Add(doubleValue);
                }
                else if (inputs[index].TryParseInvariantInt(out intValue))
                {
                    values.Add(intValue);
                }
                else
                {
                    values.Add(inputs[index]);
                }
            }
            return values.ToArray();
        }

        public async virtual Task ParseMessageAsync(ControllerClient controllerClient, ControllerMessage message, string strOperation, int iPos)
        {
            // Makes the rest of the method run asynchronously, so the caller gets a Task back
            // before any handler runs.
            await Task.Yield();
                        
            // Messages of any other type are ignored.
            if (message.Type == ControllerMessage.Received)
            {
                var controllerCmd = message.Value;

                // The match is case-insensitive and is tested before every other rule until the
                // first report has been made.
                if (!ProfileErrorReported && message.Value.IndexOf("magic", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    controllerClient.OnProfileError(message);
                    ProfileErrorReported = true;
                }
                else if (controllerCmd.StartsWith("FW=") && controllerCmd.IndexOf("http=", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    controllerClient.OnServerDiscovered(message);
                }
                else
                {
                    // When iPos is negative, the operation is the text before the first space.
                    // Otherwise the caller has already split the text: iPos marks the separator
                    // and strOperation is the operation. Example: "PONG 1234" with iPos -1 gives
                    // index 4 and op "PONG". Text with no space and a negative iPos gets index -1
                    // and goes to the restored_finished check.
                    int index = (iPos<0) ? controllerCmd.IndexOf(' ') : iPos;

                    if (index != -1)
                    {
                        var op = (iPos<0) ? controllerCmd.Substring(0, index) : strOperation;

                        switch (op)
                        {
                            // Matched so that this reply does nothing.
                            case "<connect":
                                
                                break;
                            case "PONG":
                                // Passes everything after "PONG ", so "PONG 1234" hands over
                                // "1234".
                                controllerClient.PingUpdate(message.Value.Substring("PONG ".Length));
                                break;
                            case "ahc":
                                controllerClient.OnConnectionAnnouncement(message);
                                break;
                            case "SONOS":
                                controllerClient.OnDeviceDiscovery(message, DiscoveredDeviceType.Sonos);
                                break;
                            case "HUE":
                                controllerClient.OnDeviceDiscovery(message, DiscoveredDeviceType.HueGateway);
                                break;
                            case "HueResponseBlock":
                                HueResponsePreProcessing(controllerClient, message);
                                break;
                            case "login-to":
                            case "login":
                                controllerClient.OnLoginResponseAnnouncement(message);
                                break;
                            // The operation word includes the colon, so only text starting "err: "
                            // matches.
                            case "err:":
                                controllerClient.OnErrorResponseAnnouncement(message);
                                break;
                            case "new_profile":
                                // Profile creation runs as a background task that keeps the
                                // current operation id. The parser does not wait for it to finish.
                                Util.AsyncHelper.RunBackgroundTask(async () => { await ProjectData.Global.NewProfileAsync(message, 5); }, true);
                                break;


                            case "APP":
                                controllerClient.OnAppCommandsAnnouncement(message);
                                break;
                            case "sendlog":
                            case "SendLog":
                                OnSendlogProcessing(controllerClient, message);
                                break;


                            // These commands take the form "op id [parameter]". Example:
                            // "ShowMessage 7 hello there" has its space at 11, giving id "7" and
                            // parameter "hello there". "GetStatus 7" gives id "7" and an empty
                            // parameter, because no space follows the id.
                            case "UpdateProject":
                            case "UpdatePanelInfo":
                            case "UpdateZoneInfo":
                            case "QuitApp":
                            case "SendFatalLog":
                            case "DebugLog":
                            case "ShowMessage":
                            case "LogState":
                            case "WriteLogLine":
                            case "GetStatus":
                            case "UpdateSoftware":
                                {
                                    var id = ExtractIdInCommand(controllerCmd, index);
                                    var paramInCommand = ExtractParameterInCommand(controllerCmd, controllerCmd.IndexOf(' ', index + 1));
                                    // UpdateProject resets client state before the command is
                                    // delivered.
                                    if (op.Equals("UpdateProject", StringComparison.OrdinalIgnoreCase))
                                    {
                                        controllerClient.CleanClientAfterRehash();
                                    }
                                    OnCommandProcessing(controllerClient, message, op, id, paramInCommand);
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Text without a space acts only when it contains "restored_finished".
                        // That starts a background profile reload with argument 0, which is not
                        // awaited.
                        if (message.Value.IndexOf("restored_finished", StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            Util.AsyncHelper.RunBackgroundTask(() => {
                                ProjectData.Global.NewProfileAsync(message, 0).ConfigureAwait(false);
                            }, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the word that starts just after the separator at fromPosition and ends at the
        /// next space, or the rest of the string when no space follows. Example: ("ShowMessage 7
        /// x", 11) returns "7".
        /// </summary>
        private string ExtractIdInCommand(string value, int fromPosition)
        {
            int decPointPos = -1;
            if ((decPointPos = value.IndexOf(' ', fromPosition + 1)) != -1)
            {
                return value.Substring(fromPosition + 1, decPointPos - (fromPosition + 1));
            }
            
            return value.Substring(fromPosition + 1);
        }

        /// <summary>
        /// Returns everything after fromPosition, or an empty string when the caller found no
        /// second space (-1).
        /// </summary>
        private string ExtractParameterInCommand(string value, int fromPosition)
        {
            if (fromPosition == -1) { return string.Empty; }
            return value.Substring(fromPosition + 1);
        }

        /// <summary>
        /// Maps the operation to a CommandType and forwards it. An unlisted operation leaves the
        /// type null, so nothing is sent. Some cases return early without dispatching.
        /// </summary>
        private void OnCommandProcessing(ControllerClient controllerClient, ControllerMessage message, string operation, string id, string inCommandParameter)
        {
            CommandType? commandType = null;
            switch (operation)
            {
                case "UpdateProject":
                    commandType = CommandType.UpdateProject;
                    break;
                case "UpdatePanelInfo":
                    commandType = CommandType.UpdatePanelInfo;
                    break;

                case "UpdateZoneInfo":
                    commandType = CommandType.UpdateZoneInfo;
                    break;

                case "QuitApp":
                    commandType = CommandType.QuitApp;
                    break;

                case "SendFatalLog":
                    // SendFatalLog and LogState addressed to id "*" are dropped without a reply.
                    if (id.Equals("*", StringComparison.OrdinalIgnoreCase)) { return; }
                    commandType = CommandType.SendFatalLog;
                    break;

                case "DebugLog":
                    // A DebugLog without a parameter is not dispatched. Instead, an echoall notice
                    // is written back to the controller.
                    if (string.IsNullOrEmpty(inCommandParameter)) {
                        controllerClient.WriteMessage("echoall \"DebugLog could not be completed as it missing value\"");
                        return;
                    }
                    commandType = CommandType.DebugLog;
                    break;

                case "ShowMessage":
                    commandType = CommandType.ShowMessage;
                    break;

                case "LogState":
                    if (id.Equals("*", StringComparison.OrdinalIgnoreCase)) { return; }
                    commandType = CommandType.LogState;
                    break;

                case "WriteLogLine":
                    commandType = CommandType.WriteLogLine;
                    break;

                case "GetStatus":
                    commandType = CommandType.GetStatus;
                    break;

                case "UpdateSoftware":
                    commandType = CommandType.UpdateSoftware;
                    break;

            }

            if (commandType != null) controllerClient.OnCommandReceived(message, (CommandType)commandType, id, inCommandParameter);
        }


        private void OnSendlogProcessing(ControllerClient controllerClient, ControllerMessage message)
        {
            controllerClient.OnSendlog(message);
        }

        /// <summary>
        /// Block 0000 starts a new response and clears any earlier partial text, block 9999 ends
        /// it, and any other block appends to it. Each payload starts after the 22 characters of
        /// "HueResponseBlock 0000 ", so "HueResponseBlock 0001 abc" appends "abc". The block
        /// markers are searched anywhere in the text, not only at its start.
        /// </summary>
        private void HueResponsePreProcessing(ControllerClient controllerClient, ControllerMessage message)
        {
            int start = "HueResponseBlock 0000 ".Length;
            if (message.Value.IndexOf("HueResponseBlock 0000 ", StringComparison.OrdinalIgnoreCase) != -1)
            {
                if (HueResponse == null)
                    HueResponse = new StringBuilder();
                HueResponse.Clear();
                HueResponse.Append(message.Value.Substring(start, message.Value.Length - start));
            }
            else
            {
                if (message.Value.IndexOf("HueResponseBlock 9999", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    // A closing block with no earlier opening block is ignored.
                    if (HueResponse == null) return;
                    // Each listed character pair is replaced by the single letter shown before the
                    // text is announced.
                    HueResponse.Replace("Ã¸", "ø");
                    HueResponse.Replace("Ã˜", "Ø");
                    HueResponse.Replace("Ã…", "Å");
                    HueResponse.Replace("Ã¥", "å");
                    HueResponse.Replace("Ã†", "Æ");
                    HueResponse.Replace("Ã¦", "æ");
                    // The text is announced as a new Received message prefixed "HueResponse ". The
                    // buffer is not cleared here, so it keeps its text until the next block 0000.
                    controllerClient.OnHueResponseAnnouncement(new ControllerMessage(ControllerMessage.Received, "HueResponse " + HueResponse?.ToString(), ""));
                }
                else
                {
                    if (message.Value.IndexOf("HueResponseBlock ", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        // Middle blocks that arrive before any block 0000 are dropped, because the
                        // buffer is still null.
                        HueResponse?.Append(message.Value.Substring(start, message.Value.Length - start));
                    }
                }
            }
        }

    }
}
