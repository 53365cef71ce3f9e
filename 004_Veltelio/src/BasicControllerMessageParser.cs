/*
 * Dispatches type 1 text lines from a controller to ControllerClient callbacks. ParseMessageAsync
 * first checks two special patterns. It then takes the word before the first space as the
 * operation, or uses the operation and position the caller passes, and switches on it. Command
 * words are split into an id and a parameter and mapped to a CommandType. HueResponseBlock lines
 * are collected across calls in a per-instance buffer until a closing block announces the joined
 * text. The profile-error flag and the Hue buffer live on the instance, so all messages passed to
 * one parser share that state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Text;

namespace Veltelio
{
    public class BasicControllerMessageParser : IMessageParser
    {
        /// <summary>
        /// Set after the first message containing "magic" is reported, so OnProfileError fires once
        /// per parser instance; later such messages go on to the normal dispatch.
        /// </summary>
        protected bool ProfileErrorReported = false;
        /// <summary>
        /// Accumulates HueResponseBlock payloads between a 0000 block and a 9999 block; null until
        /// the first 0000 block arrives.
        /// </summary>
        protected StringBuilder HueResponse;

        /// <summary>
        /// Finalizer that only prints a console line when the collector reclaims the instance.
        /// </summary>
        ~BasicControllerMessageParser()
        {
            Console.WriteLine("BasicControllerMessageParser disposing");
        }

        public IMessageParser BaseMessageParser { get; set; }

        /// <summary>
        /// Tries to convert a string array to an object array with populated with typed values
        /// </summary>
        private static object[] TryParseIt(string[] inputs)
        {
            List<object> objects = new List<object>();

            for (int i = 0; i < inputs.Count(); ++i)
            {
                if (inputs[i].TryParseInvariantDouble(out double doubleValue))
                {
                    objects.Add(doubleValue);
                }
                else if (inputs[i].TryParseInvariantInt(out int intValue))
                {
                    objects.Add(intValue);
                }
                else
                {
                    objects.Add(inputs[i]);
                }
            }

            return objects.ToArray();
        }

        /// <summary>
        /// A negative iPos means the operation is the text before the first space; otherwise iPos
        /// is that space's position and strOperation the operation. The traffic parsers pass -2 to
        /// get the first form.
        /// </summary>
        public virtual async Task ParseMessageAsync(ControllerClient controllerClient, ControllerMessage message, string strOperation, int iPos)
        {
            // Returns control to the caller before any parsing; the rest runs as a continuation.
            await Task.Yield();

            // Only type 1 messages are handled; any other type is ignored.
            if (message.Type == 1)
            {
                // Holds message.Value as is, not upper-cased, so the operation switch below
                // compares case-sensitively.
                string strUpperMessageValue = message.Value;

                // parse message helper when no operation defined, i.e. iPos = -1

                // system messages (as far as we know)
                if (!ProfileErrorReported && message.Value.IndexOf("magic", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    // This test comes first, so until the first report a line containing "magic"
                    // is never treated as a server discovery or an operation.
                    controllerClient.OnProfileError(message);
                    ProfileErrorReported = true;
                }
                else if (strUpperMessageValue.StartsWith("FW=") && strUpperMessageValue.IndexOf("http=", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    // A line starting with "FW=" (case-sensitive) that also contains "http=" in
                    // any case announces a discovered server.
                    controllerClient.OnServerDiscovered(message);
                }
                else
                {
                    // Example: "PONG 123" with iPos -1 gives iSpacePos 4 and operation "PONG". A
                    // line with no space and a negative iPos is dropped without any callback.
                    int iSpacePos = (iPos < 0 ? strUpperMessageValue.IndexOf(' ') : iPos);
                    if (iSpacePos != -1)
                    {
                        string operation = (iPos < 0 ? strUpperMessageValue.Substring(0, iSpacePos) : strOperation);
                        // Ordinal, case-sensitive switch, which is why both "sendlog" and
                        // "SendLog", and "login-to" and "login", are listed; "<connect" and
                        // unknown operations have no effect.
                        switch (operation)
                        {

                            case "<connect":
                                {
                                    break;
                                }
                            case "PONG":
                            {
                                // Passes everything after "PONG " to PingUpdate, e.g. "PONG 123"
                                // gives "123".
                                controllerClient.PingUpdate(message.Value.Substring("PONG ".Length));
                                break;
                            }
                            case "ahc": // acknowledgement of data receipt
                                {
                                    controllerClient.OnConnectionAnnouncement(message);
                                    break;
                                }
                            case "SONOS":
                                {
                                    controllerClient.OnDeviceDiscovery(message, DiscoveredDeviceType.Sonos);
                                    break;
                                }
                            case "HUE":
                                {
                                    controllerClient.OnDeviceDiscovery(message, DiscoveredDeviceType.HueGateway);
                                    break;
                                }
                            case "HueResponseBlock":
                                {
                                    HueResponsePreProcessing(controllerClient, message);
                                    break;
                                }

                            // legacy
                            case "login-to":
                            case "login":
                            {
                                controllerClient.OnLoginResponseAnnouncement(message);
                                break;
                            }

                            case "err:":
                            {
                                controllerClient.OnErrorResponseAnnouncement(message);
                                break;
                            }

                            case "APP":
                                {
                                    controllerClient.OnAppCommandsAnnouncement(message);
                                    break;
                                }
                            case "sendlog":
                            case "SendLog":
                            {
                                OnSendlogProcessing(controllerClient, message);
                                break;
                            }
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
                                    // Example: "ShowMessage abc hello world" has iSpacePos 11, so
                                    // the id is "abc" and the parameter, after the space at 15, is
                                    // "hello world". "GetStatus 7" gives id "7" and, with no
                                    // further space, an empty parameter.
                                    string id = ExtractIdInCommand(strUpperMessageValue, iSpacePos);
                                    string inCommandParameter = ExtractParameterInCommand(strUpperMessageValue, strUpperMessageValue.IndexOf(' ', iSpacePos + 1));
                                    if (operation.Equals("UpdateProject", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // The client is cleaned before the UpdateProject command
                                        // is raised, so handlers of that command get the cleaned
                                        // client.
                                        controllerClient.CleanClientAfterRehash();
                                    }
                                    OnCommandProcessing(controllerClient, message, operation, id, inCommandParameter);
                                    break;
                                }
                            default:
                            { 
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the word after the space at fromPosition, up to the next space, or the rest of
        /// the line if there is none.
        /// </summary>
        private string ExtractIdInCommand(string value, int fromPosition)
        {
            var idEndPosition = -1;
            if ((idEndPosition = value.IndexOf(' ', fromPosition + 1)) != -1)
            {
                return value.Substring(fromPosition + 1, idEndPosition - (fromPosition + 1));
            }

            return value.Substring(fromPosition + 1);
        }

        /// <summary>
        /// fromPosition is the space after the id. -1 means there is no parameter and gives an
        /// empty string; otherwise the result is everything after that space, spaces included.
        /// </summary>
        private string ExtractParameterInCommand(string value, int fromPosition)
        {
            if (fromPosition == -1)
            {
                return string.Empty;
            }

            return value.Substring(fromPosition + 1);
        }

        /// <summary>
        /// Maps the operation to a CommandType and raises OnCommandReceived with the id and
        /// parameter; some commands are dropped before mapping and raise no event.
        /// </summary>
        private void OnCommandProcessing(ControllerClient controllerClient, ControllerMessage message, string operation, string id, string inCommandParameter)
        {
            CommandType? commandType = default;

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
                    // A SendFatalLog whose id is "*" is dropped without reply.
                    if (id.Equals("*", StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }
                    commandType = CommandType.SendFatalLog;
                    break;
                case "DebugLog":
                    // DebugLog needs a parameter; without one the client sends an echoall notice
                    // back and no command is raised.
                    if (string.IsNullOrEmpty(inCommandParameter))
                    {
                        controllerClient.WriteMessage("echoall \"DebugLog could not be completed as it missing value\"");
                        return;
                    }
                    commandType = CommandType.DebugLog;
                    break;
                case "ShowMessage":
                    commandType = CommandType.ShowMessage;
                    break;
                case "LogState":
                    // A LogState with id "*" is dropped, the same as SendFatalLog.
                    if (id.Equals("*", StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }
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

            // Every operation the caller passes here is mapped above, so this is null only after
            // one of the early returns has been skipped.
            if (commandType.HasValue)
            {
                controllerClient.OnCommandReceived(message, commandType.Value, id, inCommandParameter);
            }
        }

        /// <summary>
        /// Forwards sendlog messages in either spelling to the client unchanged.
        /// </summary>
        private void OnSendlogProcessing(ControllerClient controllerClient, ControllerMessage message)
        {
            controllerClient.OnSendlog(message);
        }

        /// <summary>
        /// Reassembles a Hue response sent in numbered blocks. Example: "HueResponseBlock 0000 ab",
        /// then "HueResponseBlock 0001 cd", then "HueResponseBlock 9999" announce "HueResponse
        /// abcd".
        /// </summary>
        private void HueResponsePreProcessing(ControllerClient controllerClient, ControllerMessage message)
        {
            // 22 characters. Every data block, whatever its number, has its payload cut after this
            // many characters, so block numbers need four digits.
            var length = "HueResponseBlock 0000 ".Length ;

            // The 0000 and 9999 tests come before the general HueResponseBlock test, which would
            // otherwise match them too.
            if (message.Value.IndexOf("HueResponseBlock 0000 ", StringComparison.OrdinalIgnoreCase) != -1)
            {
                if (HueResponse == null)
                {
                    HueResponse = new StringBuilder();
                }
                HueResponse.Clear(); // assumed never initialized HueResponse, but just in case one forgets to send the last "9999" signal
                HueResponse.Append(message.Value.Substring(length, message.Value.Length - length));
            }
            else if (message.Value.IndexOf("HueResponseBlock 9999", StringComparison.OrdinalIgnoreCase) != -1)
            {
                // A closing block without an earlier 0000 block announces nothing. Otherwise each
                // listed two-character sequence is replaced by the single letter it stands for
                // before the text goes out.
                if (HueResponse == null)
                {
                    return;
                }
                // hot fix for character handling in .Net Standard 2.0 version
                HueResponse.Replace("Ã¸", "ø");
                HueResponse.Replace("Ã˜", "Ø");
                HueResponse.Replace("Ã…", "Å");
                HueResponse.Replace("Ã¥", "å");
                HueResponse.Replace("Ã†", "Æ");
                HueResponse.Replace("Ã¦", "æ");

                // The joined text goes out as a new type 1 message with empty headers, so its
                // header has no operation id. The buffer is not cleared here; the next 0000 block
                // resets it.
                controllerClient.OnHueResponseAnnouncement(new ControllerMessage((byte)1, "HueResponse " + HueResponse?.ToString(), ""));
            }
            else if (message.Value.IndexOf("HueResponseBlock ", StringComparison.OrdinalIgnoreCase) != -1)
            {
                // A middle block that arrives before any 0000 block finds HueResponse null and is
                // dropped.
                HueResponse?.Append(message.Value.Substring(length, message.Value.Length - length));
            }
        }
    }
}
