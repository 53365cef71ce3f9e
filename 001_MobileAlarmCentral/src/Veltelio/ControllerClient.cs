/*
 * Keeps a TCP connection to Host open, optionally over TLS, on one of several ports, and exchanges
 * byte-framed text messages over it. The constructor calls Start, whose background loop connects,
 * reconnects after failures or after OnConnectionProblem, and raises ConnectionStateChanged.
 * Reaching Connected starts a ping timer and a reader loop that parses frames with
 * ReadMessageAsync and hands them to the optional IMessageParser; the public On* methods raise the
 * typed events for whoever calls them. Outgoing text goes through WriteMessage, which splits it
 * into parts, queues them and drains the queue from one stored send task. Every connect, write and
 * close of the stream takes _streamSemaphore first; Disconnect ends the loop and Dispose also
 * closes the socket at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Veltelio.ControllerLogger;
using Veltelio.Util;
using Veltelio.Util.OperationContext;

namespace Veltelio
{
    public class ControllerClient : IDisposable
    {
        /// <summary>
        /// Used as both the first delay and the repeat interval once StartPinging runs; StopPinging
        /// only disables the timer, it does not destroy it.
        /// </summary>
        protected static readonly TimeSpan PingPeriod = TimeSpan.FromSeconds(30);
        /// <summary>
        /// ReadMessageAsync treats these bytes as frame openers. A 7 that is the first opener of a
        /// frame starts the header, and any later opener, 7 included, starts the body and becomes
        /// the message type; byte 2, which is not listed here, ends a frame.
        /// </summary>
        public static byte[] StartReadBytes = {
            1, 5, 6, 7
        };
        /// <summary>
        /// Holds outgoing parts that are waiting to be written, and is always locked before use. A
        /// part is dequeued only after its write succeeded, so a failed part stays at the head for
        /// the next try.
        /// </summary>
        private readonly Queue<MessageTask> _messageQueue = new Queue<MessageTask>();
        /// <summary>
        /// Holds the single drain loop that WriteMessage installs the first time it runs; later
        /// writes and each reconnect only call Poke on it.
        /// </summary>
        private readonly DoubleAsyncTask _sendMessages = new DoubleAsyncTask();
        private Timer _pingTimer;
        /// <summary>
        /// Id sent in the latest ping. PingUpdate accepts a reply only when it carries this exact
        /// value, so replies to older pings are ignored.
        /// </summary>
        internal Guid PingGuid;
        internal DateTime PingGuidTime;
        internal DateTime PongGuidTime;
        /// <summary>
        /// Longest text, in chars, that is sent as one part; GetMessageTaskParts splits anything
        /// longer.
        /// </summary>
        private const int MaxMessageLength = 3700;
        /// <summary>
        /// Pause after a failed connect attempt before the loop tries again.
        /// </summary>
        private static readonly TimeSpan ReconnectDelay = TimeSpan.FromSeconds(1);
        /// <summary>
        /// When set, every frame begins with a header section that carries the part's operation id.
        /// </summary>
        protected bool SendHeaders = false;
        /// <summary>
        /// True after the last connect sequence succeeded. While false, the next attempt advances
        /// _portIndex after using it, so ports rotate only while connecting keeps failing.
        /// </summary>
        private bool _portOk = true;
        /// <summary>
        /// Single-slot lock around _tcpClient and _stream for connecting, writing and closing.
        /// SemaphoreSlim is not reentrant, so code that already holds it must pass hasLock to
        /// WriteMessageToServer.
        /// </summary>
        private readonly SemaphoreSlim _streamSemaphore = new SemaphoreSlim(1);
        private readonly int[] _port;
        private int _portIndex;
        private readonly bool _useTls;
        
        private IMessageParser _messageParser;

        public string Host { get; set; }
        public IControllerLogger ControllerLogger { get; protected set; }
        public string ClientHash { get; set; }
        public bool IsController { get; set; }
        public ControllerClientConnectionState ConnectionState { get; private set; }
        /// <summary>
        /// When set, messages queued while offline are dropped as soon as a new connection is made
        /// instead of being sent.
        /// </summary>
        public bool FlushQueueOnReconnect { private get; set; }
        /// <summary>
        /// Sent as the first frame on every new connection, after any TLS setup; null sends
        /// nothing.
        /// </summary>
        public string Handshake { private get; set; }
        public bool IgnoreSslPolicyErrors { get; set; }
        private TcpClient _tcpClient;
        private Stream _stream;
        /// <summary>
        /// Set by OnConnectionProblem. The connect loop reads it once and clears it, and only a
        /// positive value produces the Reconnecting state and a wait.
        /// </summary>
        private TimeSpan? _customReconnectDelay;
        /// <summary>
        /// Keeps the Start loop running. It is volatile because Disconnect writes it from a
        /// different thread than the background loop that reads it.
        /// </summary>
        private volatile bool _shouldBeConnected = false;
        public bool IsAllowLatestFuncUpdates { get; set; }
        /// <summary>
        /// Initial is the default value, so ConnectionState reads Initial until the first
        /// transition.
        /// </summary>
        public enum ControllerClientConnectionState
        {
            Initial,
            Disconnected,
            Connecting,
            Reconnecting,
            Connected,
        }

        public delegate void ControllerClientConnectionStateChangedEventHandler(object sender, ControllerClientConnectionState from, ControllerClientConnectionState to, Exception e);
        public event ControllerClientConnectionStateChangedEventHandler ConnectionStateChanged;

        /// <summary>
        /// ConnectionState is updated before the event fires, so handlers, including the class's
        /// own ControllerClient_ConnectionStateChanged, already see the new state. from can equal
        /// to when the same state is reported twice.
        /// </summary>
        private void OnConnectionStateChanged(ControllerClientConnectionState to, Exception e = null)
        {
            var from = ConnectionState;
            ConnectionState = to;
            ControllerLogger?.LogInfo($"OnConnectionStateChanged: {GetType().FullName} -- {from} -> {to}");
            ConnectionStateChanged?.Invoke(this, from, to, e);
        }

        protected Encoding Encoding;
        private SingleByteReader _reader;

       
        /// <summary>
        /// TimeStampUtc is taken when the args are built, which in the reader loop is right after a
        /// frame has been read.
        /// </summary>
        public class DebugMessageFromClientEventArgs : EventArgs
        {
            public DebugMessageFromClientEventArgs(ControllerMessage controllerMessage, string clientHash)
            {
                ControllerMessage = controllerMessage;
                ClientHash = clientHash;

                TimeStampUtc = DateTime.UtcNow;
            }

            public ControllerMessage ControllerMessage { get; protected set; }
            public string ClientHash { get; protected set; }
            public DateTime TimeStampUtc { get; }
        }

        public delegate void DebugMessageFromClientEventHandler(object sender, DebugMessageFromClientEventArgs e);
        public event DebugMessageFromClientEventHandler DebugMessageFromClient;

        private void OnDebugMessageFromClient(ControllerMessage message, string clientHash)
        {
            DebugMessageFromClient?.Invoke(this, new DebugMessageFromClientEventArgs(message, clientHash));
        }

        public class ProfileErrorEventArgs : EventArgs
        {
            public ProfileErrorEventArgs(ControllerMessage controllerMessage)
            {
                ControllerMessage = controllerMessage;
            }

            public ControllerMessage ControllerMessage { get; protected set; }
        }

        public delegate void ProfileErrorEventHandler(object sender, ProfileErrorEventArgs e);
        public event ProfileErrorEventHandler ProfileError;

        /// <summary>
        /// Public and synchronous: handlers run on the calling thread before this returns. The
        /// other On* methods below work the same way.
        /// </summary>
        public void OnProfileError(ControllerMessage message)
        {
            ProfileError?.Invoke(this, new ProfileErrorEventArgs(message));
        }

        public class ConnectionAnnouncementEventArgs : EventArgs
        {
            public ConnectionAnnouncementEventArgs(ControllerMessage controllerMessage)
            {
                ControllerMessage = controllerMessage;
            }

            public ControllerMessage ControllerMessage { get; protected set; }
        }

        public delegate void ConnectionAnnouncementEventHandler(object sender, ConnectionAnnouncementEventArgs e);
        public event ConnectionAnnouncementEventHandler ConnectionAnnouncement;

        public void OnConnectionAnnouncement(ControllerMessage message)
        {
            ConnectionAnnouncement?.Invoke(this, new ConnectionAnnouncementEventArgs(message));
        }

        public class HueResponseEventArgs : EventArgs
        {
            public HueResponseEventArgs(ControllerMessage controllerMessage)
            {
                ControllerMessage = controllerMessage;
            }

            public ControllerMessage ControllerMessage { get; protected set; }
        }

        public delegate void HueResponseEventHandler(object sender, HueResponseEventArgs e);
        public event HueResponseEventHandler HueResponseAnnouncement;

        public void OnHueResponseAnnouncement(ControllerMessage message)
        {
            HueResponseAnnouncement?.Invoke(this, new HueResponseEventArgs(message));
        }

        public class DeviceDiscoveryEventArgs : EventArgs
        {
            public DeviceDiscoveryEventArgs(ControllerMessage controllerMessage, DiscoveredDeviceType discoveredDeviceType)
            {
                ControllerMessage = controllerMessage;
                DiscoveredDeviceType = discoveredDeviceType;
            }

            public ControllerMessage ControllerMessage { get; protected set; }
            public DiscoveredDeviceType DiscoveredDeviceType { get; protected set; }
        }

        public delegate void DeviceDiscoveryEventHandler(object sender, DeviceDiscoveryEventArgs e);
        public event DeviceDiscoveryEventHandler DeviceDiscovery;

        public void OnDeviceDiscovery(ControllerMessage message, DiscoveredDeviceType discoveredDeviceType)
        {
            DeviceDiscovery?.Invoke(this, new DeviceDiscoveryEventArgs(message, discoveredDeviceType));
        }

        public class LoginResponseEventArgs : EventArgs
        {
            public LoginResponseEventArgs(ControllerMessage controllerMessage)
            {
                ControllerMessage = controllerMessage;
            }

            public ControllerMessage ControllerMessage { get; protected set; }
        }

        public delegate void LoginResponseEventHandler(object sender, LoginResponseEventArgs e);
        public event LoginResponseEventHandler LoginResponseAnnouncement;

        public void OnLoginResponseAnnouncement(ControllerMessage message)
        {
            LoginResponseAnnouncement?.Invoke(this, new LoginResponseEventArgs(message));
        }

        /// <summary>
        /// Reuses the login response handler and args types, so subscribers receive the message as
        /// a LoginResponseEventArgs.
        /// </summary>
        public event LoginResponseEventHandler ServerDiscovered;

        public void OnServerDiscovered(ControllerMessage message)
        {
            ServerDiscovered?.Invoke(this, new LoginResponseEventArgs(message));
        }

        public class ErrorResponseEventArgs : EventArgs
        {
            public ErrorResponseEventArgs(ControllerMessage controllerMessage)
            {
                ControllerMessage = controllerMessage;
            }

            public ControllerMessage ControllerMessage { get; protected set; }
        }

        public delegate void ErrorResponseEventHandler(object sender, ErrorResponseEventArgs e);
        public event ErrorResponseEventHandler ErrorResponseAnnouncement;

        public void OnErrorResponseAnnouncement(ControllerMessage message)
        {
            ErrorResponseAnnouncement?.Invoke(this, new ErrorResponseEventArgs(message));
        }

        public class AppCommandsEventArgs : EventArgs
        {
            public AppCommandsEventArgs(ControllerMessage controllerMessage)
            {
                ControllerMessage = controllerMessage;
            }

            public ControllerMessage ControllerMessage { get; protected set; }
        }

        public delegate void AppCommandsEventHandler(object sender, AppCommandsEventArgs e);
        public event AppCommandsEventHandler AppCommandsAnnouncement;

        public void OnAppCommandsAnnouncement(ControllerMessage message)
        {
            AppCommandsAnnouncement?.Invoke(this, new AppCommandsEventArgs(message));
        }

        public class SendlogEventArgs : EventArgs
        {
            public SendlogEventArgs(ControllerMessage controllerMessage)
            {
                ControllerMessage = controllerMessage;
            }

            public ControllerMessage ControllerMessage { get; protected set; }
        }

        public delegate void SendlogEventHandler(object sender, SendlogEventArgs e);
        public event SendlogEventHandler Sendlog;

        public void OnSendlog(ControllerMessage message)
        {
            Sendlog?.Invoke(this, new SendlogEventArgs(message));
        }

        public class CommandEventArgs : EventArgs
        {
            public CommandEventArgs(ControllerMessage controllerMessage, CommandType commandType, string id, string parameter)
            {
                ControllerMessage = controllerMessage;
                CommandType = commandType;
                this.Id = id;
                this.Parameter = parameter;
            }
            public ControllerMessage ControllerMessage { get; protected set; }
            public CommandType CommandType { get; protected set; }
            public string Id { get; protected set; }
            public string Parameter { get; protected set; }
        }

        public delegate void CommandEventHandler(object sender, CommandEventArgs e);
        public event CommandEventHandler CommandReceived;

        public void OnCommandReceived(ControllerMessage message, CommandType commandType, string id, string parameter)
        {
            CommandReceived?.Invoke(this, new CommandEventArgs(message, commandType, id, parameter));
        }

        public delegate void PingReplyHandler(TimeSpan latency);
        /// <summary>
        /// Raised by PingUpdate with the time between sending a ping and receiving its matching
        /// reply.
        /// </summary>
        protected event PingReplyHandler PingReply;

        /// <summary>
        /// Embeds PingGuid so that PingUpdate can match the reply to this ping.
        /// </summary>
        protected virtual string GetPingMessage()
        {
            return "echo PONG " + PingGuid;
        }

        protected virtual void StopPinging()
        {
            _pingTimer?.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Creates the timer once and reuses it across reconnects. Each call restarts the period,
        /// so the first ping follows 30 seconds after connecting.
        /// </summary>
        protected virtual void StartPinging()
        {
            if (_pingTimer == null)
                _pingTimer = new Timer(state =>
                {
                    // The new id and send time are stored before the write, so a reply to this
                    // ping can be timed and a reply to an earlier one no longer matches.
                    PingGuid = Guid.NewGuid();
                    PingGuidTime = DateTime.UtcNow;

                    // Goes through the normal queue, so a ping waits behind pending messages and
                    // that wait is counted in the measured latency.
                    WriteMessage(GetPingMessage());
                });
            _pingTimer.Change(PingPeriod, PingPeriod);
        }

        /// <summary>
        /// Reads bytes until a whole frame has arrived and splits it into header and body. Bytes
        /// before the first opener are dropped, and byte 2 ends the frame. For example, 7 'o' 'i'
        /// 'd' 1 'h' 'i' 2 gives type 1, header "oid" and body "hi", which is what
        /// WriteMessageToServer sends with SendHeaders on. A frame with no header section decodes
        /// the header as an empty string.
        /// </summary>
        private static async Task<ControllerMessage> ReadMessageAsync(SingleByteReader reader, Encoding encoding)
        {
            var headerBytes = new SingleByteBuilder();
            var messageBytes = new SingleByteBuilder();
            // Kept as the type when a frame has a header section but no body opener.
            byte messageType = 7;

            var current = headerBytes;
            var skipToMessageBegin = true;

            while (true)
            {
                var b = await reader.Read();

                if (skipToMessageBegin)
                    if (!StartReadBytes.Contains(b))
                        continue;

                if (skipToMessageBegin && b == 7)
                    skipToMessageBegin = false;
                else if (StartReadBytes.Contains(b))
                {
                    current = messageBytes;
                    messageType = b;
                    skipToMessageBegin = false;
                }
                else
                {
                    // The end byte counts only after a frame has begun; before that it is skipped
                    // like every other non-opener byte.
                    if (2 == b)
                        return new ControllerMessage(messageType,
                            encoding.GetString(messageBytes.ToArray()), encoding.GetString(headerBytes.ToArray()));

                    current.AddByte(b);
                }
            }
        }

        public void WriteMessages(IEnumerable<string> messages)
        {
            foreach (var message in messages)
                WriteMessage(message);
        }

        /// <summary>
        /// Queues the parts under the lock, then makes sure the drain loop exists and pokes it. The
        /// loop peeks instead of dequeuing, so a part leaves the queue only after
        /// WriteMessageToServer succeeds. While offline, the loop reports the head part as failed
        /// and stops, leaving everything queued for the poke that Start makes after reconnecting.
        /// </summary>
        public void WriteMessage(string message)
        {
            IEnumerable<MessageTask> messageTasks = GetMessageTaskParts(message);
            lock (_messageQueue)
            {
                foreach (var messageTask in messageTasks)
                    _messageQueue.Enqueue(messageTask);
            }


            if (!_sendMessages.HasTask)
            {
                Func<MessageTask> peekMessage = () => { lock (_messageQueue) { return _messageQueue.Count == 0 ? null : _messageQueue.Peek(); } };
                _sendMessages.SetTask(async () =>
                {
                    MessageTask nextMessage;
                    while ((nextMessage = peekMessage()) != null)
                    {
                        // Leaves the loop instead of waiting, so only a later Poke restarts
                        // sending.
                        if (ConnectionState != ControllerClientConnectionState.Connected)
                        {
                            FailedToSendMessage?.Invoke(this, nextMessage.Message, nextMessage.OperationId, true);
                            return;
                        }

                        try
                        {
                            await WriteMessageToServer(nextMessage);
                            // The count is checked because FlushQueueOnReconnect can empty the
                            // queue between the peek and this dequeue.
                            lock (_messageQueue)
                            {
                                if (_messageQueue.Count != 0)
                                    _messageQueue.Dequeue();
                            }

                            // Raised with isFailed left false after a successful write, so
                            // subscribers learn the outcome of every part through this one event.
                            FailedToSendMessage?.Invoke(this, nextMessage.Message, nextMessage.OperationId);
                        }
                        catch (Exception e)
                        {
                            // Hands the failure to OnConnectionProblem, which reports
                            // Disconnected, sets a 5 second reconnect delay and closes the socket.
                            // The next pass of the loop then sees the state and stops.
                            await this.OnConnectionProblem(null, e);
                            FailedToSendMessage?.Invoke(this, nextMessage.Message, nextMessage.OperationId, true);
                            await Task.Delay(TimeSpan.FromSeconds(1));
                        }
                    }
                });
            }
            _sendMessages.Poke();
        }

        /// <summary>
        /// Splits text into parts of at most MaxMessageLength chars. A single part is sent
        /// unchanged. Several parts each get a prefix with their number, the total and a shared
        /// GUID, so 8000 chars become parts of 3700, 3700 and 600 labelled Messagepart 1/3 to 3/3.
        /// An empty message yields no parts and so queues nothing.
        /// </summary>
        private static IEnumerable<MessageTask> GetMessageTaskParts(string message)
        {
            var parts = new List<string>();
            string buffer = "";
            var count = 0;

            foreach (var c in message)
            {
                if (count < MaxMessageLength)
                {
                    buffer += c;
                    count++;
                }
                else
                {
                    // The char that overflows the full part starts the next one, which is why
                    // count restarts at 1.
                    parts.Add(buffer);
                    buffer = c.ToString();
                    count = 1;
                }
            }

            if (count > 0)
                parts.Add(buffer);


            if (parts.Count == 1)
                return parts.Select(x => new MessageTask(x)).ToList();


            var list = new List<MessageTask>();
            var partCount = parts.Count;
            var guid = Guid.NewGuid().ToString();
            for (var i = 0; i < partCount; i++)
                list.Add(new MessageTask($"Messagepart {i + 1}/{partCount} {guid} {parts[i]}"));
            return list;
        }

        /// <summary>
        /// isFailed is true when the part was not written, either because the client was offline or
        /// because the write threw.
        /// </summary>
        public delegate void FailedToSendMessageHandler(object sender, string message, string operationId, bool isFailed = false);
        public event FailedToSendMessageHandler FailedToSendMessage;

        /// <summary>
        /// Builds the frame from an optional header section (7 plus "oid &lt;id&gt;"), then 1, the
        /// message bytes and the end byte 2, all in the current Encoding. It takes _streamSemaphore
        /// unless the caller already holds it, and releases only a lock it took itself.
        /// </summary>
        private async Task WriteMessageToServer(MessageTask task, bool hasLock = false)
        {
            var bytes = new ByteBuilder();

            if (SendHeaders)
            {
                bytes.AddByte(7);
                bytes.AddReference(Encoding.GetBytes("oid " + task.OperationId));
            }

            bytes.AddByte(1);
            bytes.AddReference(Encoding.GetBytes(task.Message));
            bytes.AddByte(2);

            if (!hasLock)
            {
                await _streamSemaphore.WaitAsync();
            }

            try
            {
                if (_stream.CanWrite)
                {
                    await _stream.WriteAsync(bytes.ToArray(), 0, bytes.Length).ConfigureAwait(false);
                    await _stream.FlushAsync();
                    return;
                }

                // A stream that refuses writes is turned into an exception so the caller's failure
                // path runs.
                throw new IOException("Cannot write to stream");
            }
            catch (Exception e)
            {
                this.ControllerLogger?.LogError(e.ToString());
                // Rethrown after logging so that the drain loop or the connect loop sees the
                // failure.
                throw;
            }
            finally
            {
                if (!hasLock)
                {
                    _streamSemaphore.Release();
                }
            }
        }

        /// <summary>
        /// Pairs one queued part with the OperationContext.OperationId in effect when the part is
        /// built, so the caller's operation id travels with it into the header.
        /// </summary>
        private class MessageTask
        {
            public readonly string Message;
            public readonly string OperationId;

            public MessageTask(string message)
            {
                Message = message;
                OperationId = OperationContext.OperationId;
            }
        }

        /// <summary>
        /// Connecting starts before this returns, because the last step calls Start. Ports are
        /// tried from the first entry of the array.
        /// </summary>
        public ControllerClient(string host, int[] ports, Encoding encoding, bool useTls, IControllerLogger logger = null, IMessageParser messageParser = null)
        {
            Host = host;
            _port = ports;
            Encoding = encoding;
            _useTls = useTls;
            _messageParser = messageParser;

            if (logger == null)
            {
                ControllerLogger = new ControllerLoggerImplementation();
                ControllerLogger.LogInfo(GetType().Name + "Client started with internal Logger");
            }
            else
            {
                ControllerLogger = logger;
                ControllerLogger.LogInfo(GetType().Name + " started with external Logger");
            }

            // Removing the handler before adding it keeps it from being attached twice.
            this.ConnectionStateChanged -= this.ControllerClient_ConnectionStateChanged;
            this.ConnectionStateChanged += this.ControllerClient_ConnectionStateChanged;

            // The prefix tells TrafficServerClient instances apart from other clients in debug
            // events and log lines.
            ClientHash = (this is TrafficServerClient ? "TS:" : "CT:") + GetHashCode().ToString();

            // Start is virtual, so an override runs before any derived constructor body has run.
            Start();
        }

        public void CleanClientAfterRehash()
        {

        }

        /// <summary>
        /// Reacts to the class's own state changes. Disconnected stops pings, and Connected starts
        /// pings and a background reader on the stream current at that moment; other states change
        /// nothing here.
        /// </summary>
        private void ControllerClient_ConnectionStateChanged(object sender, ControllerClientConnectionState from, ControllerClientConnectionState to, Exception e)
        {
            switch (to)
            {
                case ControllerClientConnectionState.Disconnected:
                    {
                        StopPinging();
                        break;
                    }
                case ControllerClientConnectionState.Connected:
                    {
                        StartPinging();

                        // Captured so the reader keeps using this connection's stream even after a
                        // later connect replaces _stream.
                        var stream = _stream;
                        AsyncHelper.RunBackgroundTask(async () =>
                        {
                            try
                            {
                                _reader = new SingleByteReader(stream);
                                // Loops while the stream is readable. An IOException, such as one
                                // from a closed socket, ends this reader, while any other error
                                // only skips the current frame.
                                while (stream != null && stream.CanRead)
                                    try
                                    {
                                        var controllerMessage = await ReadMessageAsync(_reader, Encoding);

                                        // Makes the frame's operation id the ambient one for the
                                        // debug event and the parser.
                                        using (new DisposableOperationId(controllerMessage.Header.OperationId))
                                        {
                                            OnDebugMessageFromClient(controllerMessage, ClientHash);

                                            if (_messageParser != null)
                                            {
                                                await _messageParser.ParseMessageAsync(this, controllerMessage, String.Empty, -2);
                                            }
                                        }
                                    }
                                    catch (IOException io)
                                    {
                                        this.ControllerLogger?.LogDebug(
                                            "ControllerClient ReadMessageAsync -------- " + io.Message);
                                        return;
                                    }
                                    catch (Exception ee)
                                    {
                                        this.ControllerLogger?.LogDebug(
                                            "ControllerClient ReadMessageAsync [IMPORTANT] -------- " + ee.Message);
                                        continue;
                                    }
                            }
                            catch (Exception e)
                            {
                                this.ControllerLogger?.LogError(
                                    "ControllerClient ReadMessageAsync2 -------- " + e.Message);
                            }
                        }, false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Called with the id text taken from a ping reply. A value that does not parse, or does
        /// not match the latest PingGuid, is ignored; otherwise a ping sent at t and answered at t
        /// plus 120 ms reports a latency of 120 ms.
        /// </summary>
        public void PingUpdate(string strGuid)
        {
            Guid guid;
            if (Guid.TryParse(strGuid, out guid) && guid == PingGuid)
            {
                PongGuidTime = DateTime.UtcNow;
                var latency = PongGuidTime - PingGuidTime;
                PingReply?.Invoke(latency);
            }
        }

        public void SetEncoding(Encoding encoding)
        {
            Encoding = encoding;
        }

        /// <summary>
        /// Returns false for Disconnected, Connecting and Reconnecting, and true only for Initial
        /// or Connected.
        /// </summary>
        public static bool ShouldReportDisconnect(ControllerClientConnectionState oldState)
        {
            return oldState == ControllerClientConnectionState.Initial || oldState == ControllerClientConnectionState.Connected;
        }

        /// <summary>
        /// Runs the connect loop in the background until Disconnect clears _shouldBeConnected.
        /// Every second it checks the socket. When the socket is gone, it waits out any delay left
        /// by OnConnectionProblem, then under _streamSemaphore closes the old client, connects with
        /// a 20 second timeout, waits for one frame, optionally wraps the stream in TLS, sends
        /// Handshake, optionally flushes the queue, reports Connected and pokes the send loop. On
        /// exit it reports Disconnected and closes everything under the semaphore.
        /// </summary>
        protected virtual void Start()
        {
            _shouldBeConnected = true;

            var cleanup = new Action(() =>
            {
                NoExceptions.Run(() => _tcpClient?.Close());
                NoExceptions.Run(() => _stream?.Close());
                NoExceptions.Run(() => _stream?.Dispose());
            });

            AsyncHelper.RunBackgroundTask(async () =>
            {
                while (_shouldBeConnected)
                {
                    using (new DisposableOperationId())
                    {
                        if (_tcpClient == null || !_tcpClient.SafeIsConnected())
                        {
                            var reconnectDelay = _customReconnectDelay;
                            _customReconnectDelay = null;

                            if (reconnectDelay.HasValue)
                            {
                                if (reconnectDelay.Value > TimeSpan.Zero)
                                {
                                    OnConnectionStateChanged(ControllerClientConnectionState.Reconnecting,
                                        null);
                                    await Task.Delay(reconnectDelay.Value);
                                }
                            }

                            OnConnectionStateChanged(ControllerClientConnectionState.Connecting);

                            await _streamSemaphore.WaitAsync();

                            try
                            {
                                if (_tcpClient != null)
                                {
                                    cleanup();
                                }

                                // With ports {A, B} and repeated failures, attempts go A, A, B, A,
                                // B, because the first retry reuses index 0 before advancing.
                                // After a success, the next attempt takes the port at the current
                                // index without advancing it.
                                var port = !_portOk ? _port[_portIndex++] : _port[_portIndex];
                                if (_portIndex == _port.Length) _portIndex = 0;

                                // Cleared before trying and set again only after the whole
                                // sequence succeeds, so any exception below counts as a port
                                // failure.
                                _portOk = false;

                                _tcpClient = TryConnect(Host, port, 20000);
                                _stream = _tcpClient.GetStream();

                                // Waits for one complete frame from the server on the plain stream
                                // and discards it, before TLS or the handshake begin.
                                await ReadMessageAsync(new SingleByteReader(_stream), Encoding);

                                if (_useTls)
                                {
                                    // With IgnoreSslPolicyErrors set, any server certificate is
                                    // accepted; otherwise validation uses the process-wide
                                    // ServicePointManager callback.
                                    var sslStream = new SslStream(_stream, false, IgnoreSslPolicyErrors
                                        ? (sender, certificate, chain, errors) => true : ServicePointManager.ServerCertificateValidationCallback);
                                    _stream = sslStream;

                                    await sslStream.AuthenticateAsClientAsync(Host);
                                }

                                if (Handshake != null)
                                    await WriteMessageToServer(new MessageTask(Handshake), true);

                                if (FlushQueueOnReconnect)
                                    lock (_messageQueue)
                                        _messageQueue.Clear();

                                OnConnectionStateChanged(ControllerClientConnectionState.Connected);
                                // Restarts a drain loop that stopped while offline; no loop exists
                                // until the first WriteMessage.
                                if (_sendMessages.HasTask)
                                {
                                    _sendMessages.Poke();
                                }

                                _portOk = true;
                            }
                            catch (Exception e)
                            {
                                // Reports the failure with its exception. continue skips the one
                                // second pause at the end of the loop, since ReconnectDelay has
                                // already waited, and finally still releases the semaphore.
                                OnConnectionStateChanged(ControllerClientConnectionState.Reconnecting, e);
                                await Task.Delay(ReconnectDelay);

                                cleanup();

                                continue;
                            }
                            finally
                            {
                                _streamSemaphore.Release();
                            }
                        }
                    }

                    // Polling interval for noticing a lost socket or a cleared _shouldBeConnected.
                    await Task.Delay(TimeSpan.FromSeconds(1));
                }

                // Reached only after Disconnect. The final close happens under the semaphore so it
                // cannot overlap a write.
                OnConnectionStateChanged(ControllerClientConnectionState.Disconnected, null);

                await _streamSemaphore.WaitAsync();

                try
                {
                    cleanup();
                }
                finally
                {
                    _streamSemaphore.Release();
                }
            }, false);
        }

        /// <summary>
        /// Waits on the Begin handle to give the connect a timeout. On a timeout or a failing
        /// EndConnect, the client is closed before the exception leaves, so only a connected
        /// TcpClient is ever returned.
        /// </summary>
        public static TcpClient TryConnect(string serverIp, int port, int timeoutMSec)
        {
            var tcpClient = new TcpClient();

            var asyncResult = tcpClient.BeginConnect(serverIp, port, null, null);

            if (asyncResult.AsyncWaitHandle.WaitOne(timeoutMSec, false))
            {
                try
                {
                    tcpClient.EndConnect(asyncResult);
                    return tcpClient;
                }
                catch
                {
                    tcpClient.Close();
                    throw;
                }
            }
            tcpClient.Close();
            throw new TimeoutException("Socket TimeOut");
        }

        /// <summary>
        /// Records the retry delay, 5 seconds when none is given, reports Disconnected, which also
        /// stops pings, and closes the socket. The Start loop then notices the lost connection and
        /// applies the delay before reconnecting.
        /// </summary>
        public async Task OnConnectionProblem(TimeSpan? delayBeforeRetry, Exception e = null)
        {
            await _streamSemaphore.WaitAsync();

            try
            {
                var reconnectDelay = delayBeforeRetry ?? TimeSpan.FromSeconds(5);
                _customReconnectDelay = reconnectDelay;

                OnConnectionStateChanged(ControllerClientConnectionState.Disconnected, e);


                NoExceptions.Run(() => _tcpClient?.Close());
            }
            finally
            {
                _streamSemaphore.Release();
            }
        }

        /// <summary>
        /// Closes the socket and stream without touching _shouldBeConnected, so the Start loop
        /// reconnects on its next check. Being async void, it cannot be awaited and its errors
        /// cannot be caught by callers.
        /// </summary>
        public async void Reconnect()
        {
            await _streamSemaphore.WaitAsync();

            try
            {
                NoExceptions.Run(() => _tcpClient?.Close());
                NoExceptions.Run(() => _stream?.Close());
                NoExceptions.Run(() => _stream?.Dispose());
            }
            finally
            {
                _streamSemaphore.Release();
            }
        }

        /// <summary>
        /// Only clears the flag. The loop notices within about a second, or once a running connect
        /// attempt ends, and then closes the connection.
        /// </summary>
        public virtual void Disconnect()
        {
            _shouldBeConnected = false;
        }

        /// <summary>
        /// Only writes a log line; it releases nothing.
        /// </summary>
        ~ControllerClient()
        {
            this.ControllerLogger?.LogInfo("ControllerClient Disposed - " + ClientHash);
        }

        /// <summary>
        /// Stops the loop and the pings and detaches the state handler, so the loop's final
        /// Disconnected no longer touches the timer. It then closes the socket at once instead of
        /// waiting for the loop.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
            StopPinging();
            this.ConnectionStateChanged -= this.ControllerClient_ConnectionStateChanged;

            Reconnect();
        }
    }
}
