/*
 * Listens to a MultiplexingControllerClient's connection-state, announcement, login, app-command
 * and debug-message events. It turns them into calls on an optional state delegate and log entries
 * in an optional repository. The constructor attaches all handlers and Unsubscribe detaches them;
 * until then the client's events keep this monitor reachable and delivering. It also runs
 * controller discovery for a limited time and repoints the primary client's host when the
 * discovered address of the project's controller differs. Protected virtual On methods let a
 * subclass intercept each delegate notification.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Veltelio.UnityWebService.Client;

namespace Veltelio
{
    public class ConnectionStateMonitor : IConnectionStateMonitor
    {
        #region Private fields
        private MultiplexingControllerClient _client;
        /// <summary>
        /// Optional; every use goes through a null-conditional call, so without a repository
        /// nothing is logged or uploaded.
        /// </summary>
        private IConnectionStateRepository _repo;
        /// <summary>
        /// Optional receiver of the connection notifications; when it is null, the notifications
        /// are dropped.
        /// </summary>
        private IConnectionStateDelegate _stateDelegate;
        #endregion

        #region Ctr
        ~ConnectionStateMonitor()
        {
        }

        public ConnectionStateMonitor(MultiplexingControllerClient client,
            IConnectionStateDelegate stateDelegate = null,
            IConnectionStateRepository repo = null)
        {
            _client = client;
            _stateDelegate = stateDelegate;
            _repo = repo;
            _client.ConnectionStateChanged += OnConnectionStateChanged;
            _client.ConnectionAnnouncement += OnConnectionAnnouncement;
            _client.LoginResponse += OnLoginResponse;
            _client.AppCommandsResponse += OnAppCommandsResponse;
            // Debug-message handling goes through its own subscribe method so that it can later be
            // switched off and on separately from the other events.
            SubscribeToDebugMessages();
        }
        #endregion

        #region Public methods

        public void Unsubscribe()
        {
            _client.ConnectionStateChanged -= OnConnectionStateChanged;
            _client.ConnectionAnnouncement -= OnConnectionAnnouncement;
            _client.LoginResponse -= OnLoginResponse;
            _client.AppCommandsResponse -= OnAppCommandsResponse;
            UnsubscribeFromDebugMessages();
        }

        public void UploadDebugMessages()
        {
            _repo?.UploadMessages();
        }

        public void SubscribeToDebugMessages()
        {
            // Removing before adding keeps the handler from being attached twice on repeated
            // calls; removing a handler that is not attached has no effect.
            _client.DebugMessageFromClientResponse -= OnDebugMessageFromClient;
            _client.DebugMessageFromClientResponse += OnDebugMessageFromClient;
        }

        public void UnsubscribeFromDebugMessages()
        {
            _client.DebugMessageFromClientResponse -= OnDebugMessageFromClient;
        }

        private void OnDebugMessageFromClient(object sender, ControllerClient.DebugMessageFromClientEventArgs e)
        {
            // Each debug message from the client is stored under the Cmd category, separate from
            // the Socket entries logged for state changes.
            _repo?.AddMessage(e.ControllerMessage.ToString(e, false), DebugOptions.Cmd);
        }

        #endregion

        #region Protected methods
        protected virtual void OnClientStateChanged()
        {
            _stateDelegate?.OnClientStateChanged();
        }

        protected virtual void OnInvalidToken()
        {
            _stateDelegate?.OnInvalidToken();
        }

        protected virtual void OnConnected()
        {
            _stateDelegate?.OnConnected();
        }

        protected virtual void OnAppCommands(ControllerClient.AppCommandsEventArgs e)
        {
            _stateDelegate?.OnAppCommands(e);
        }

        private void OnAppCommandsResponse(object sender, ControllerClient.AppCommandsEventArgs e)
        {
            OnAppCommands(e);
        }
        #endregion

        #region Private methods

        private void OnLoginResponse(object sender, ControllerClient.LoginResponseEventArgs e)
        {
            // The 17 characters before the separator that precedes "invalid-token" are taken as a
            // MAC address, so the marker must start at index 18 or later. For example, a marker at
            // index 30 gives the substring from index 12 through 28.
            var index = e.ControllerMessage.Value.IndexOf("invalid-token", StringComparison.CurrentCultureIgnoreCase);
            if (index >= 18)
            {
                // Without loaded project controllers, invalid-token responses are ignored, because
                // there is nothing to match the MAC against.
                if (ProjectData.Global.Project?.ProjectControllers != null)
                {
                    var mac = e.ControllerMessage.Value.Substring(index - 18, 17);
                    // Check it's actually my controller
                    if (ProjectData.Global.Project.ProjectControllers.Any(p => p.MacAddress.Equals(mac, StringComparison.OrdinalIgnoreCase)))
                    {
                        OnInvalidToken();
                    }
                }
            }
        }

        private void OnConnectionStateChanged(object sender, ControllerClient.ControllerClientConnectionState from, ControllerClient.ControllerClientConnectionState to, Exception e)
        {
            var csender = (ControllerClient)sender;
            // The switch reads the multiplexer's overall last state, not the sender's. OnConnected
            // fires only when that overall state is a connected one and the reporting client
            // itself is Connected.
            switch (_client.ConnectionLastState)
            {
                case MultiplexingClientConnectionState.None:
                case MultiplexingClientConnectionState.NotConnected:
                case MultiplexingClientConnectionState.Connecting:
                    // Ignore these failure states!
                    break;
                case MultiplexingClientConnectionState.ConnectedLocal:
                case MultiplexingClientConnectionState.ConnectedRemote:
                case MultiplexingClientConnectionState.ConnectedRemoteNoAhc:
                    if (csender.ConnectionState == ControllerClient.ControllerClientConnectionState.Connected)
                    {
                        OnConnected();
                    }
                    break;
                default:
                    break;
            }
            // Runs for every transition, including the ignored states, and then logs the sender's
            // host with its from and to states and any exception text.
            OnClientStateChanged();
            _repo?.AddMessage(csender?.Host + " " + from.ToString() + " -> " + to.ToString() + (e != null ? "; Exception: " + e?.ToString() : ""), DebugOptions.Socket);
        }

        /// <summary>
        /// The timeout is in seconds; when it elapses, the token callback stops discovery. The
        /// awaited task finishes when SpuxDiscoveryStart returns on the thread pool, which can be
        /// before the timeout.
        /// </summary>
        public async Task SpuxDiscoveryAsync(int timeout = 15)
        {
            var source = new System.Threading.CancellationTokenSource();
            source.CancelAfter(TimeSpan.FromSeconds(timeout)); //wait until the necessary information has been collected
            var taskCompletionSource = new TaskCompletionSource<bool>();

            source.Token.Register(() =>
            {
                // The same completion callback is passed to both start and stop.
                ControllerDiscovery.Global.SpuxDiscoveryStop(DiscoveryCompletion);
            });

            var houseruleInternTask = Task.Factory.StartNew(() =>
            {
                ControllerDiscovery.Global.SpuxDiscoveryStart(_repo, DiscoveryCompletion);
            });
            await Task.WhenAny(houseruleInternTask, taskCompletionSource.Task);
        }

        /// <summary>
        /// Finds the discovered controller whose serial number matches the project's controller,
        /// ignoring case. If its address differs from the primary client's host, the host is
        /// replaced. Any exception is logged through the traffic server's logger and not rethrown.
        /// </summary>
        private void DiscoveryCompletion()
        {
            try
            {
                // Check if the discovered ip changed, and get the primary connection to remap it through primaryClient
                if (ProjectData.Global.Project?.Controller != null)
                {
                    // Remapping needs both a known local IP for the project controller and a
                    // primary client; otherwise nothing changes.
                    if (ProjectData.Global.Project?.Controller.LocalIp != null && _client.PrimaryControllerClient != null)
                    {
                        var controller = ProjectData.Global.Project?.Controller;
                        if (_client.PrimaryControllerClient == null)
                        {
                            return;
                        }
                        var currentIp = _client.PrimaryControllerClient.Value.Host;
                        // When no serial number matches, FirstOrDefault yields the default pair,
                        // whose Value is null, so the check below leaves the host alone.
                        var ipDetails = ControllerDiscovery.DiscoveredControllers.FirstOrDefault(s => s.Value.SerialNumber.Equals(controller.SerialNumber, StringComparison.OrdinalIgnoreCase));
                        if (ipDetails.Value != null && !ipDetails.Value.IpAddress.Equals(currentIp, StringComparison.OrdinalIgnoreCase))
                        {
                            _client.PrimaryControllerClient.Value.Host = ipDetails.Value.IpAddress;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                _client?.TrafficServerClient?.Value?.ControllerLogger?.LogError(ex.Message);
            }
        }

        private void OnConnectionAnnouncement(object sender, ControllerClient.ConnectionAnnouncementEventArgs e)
        {
            // Only NotConnected and ConnectedRemote trigger a state-change notification; every
            // other state returns without calling the delegate.
            switch (_client.ConnectionLastState)
            {
                case MultiplexingClientConnectionState.None:
                case MultiplexingClientConnectionState.Connecting:
                    return;
                case MultiplexingClientConnectionState.ConnectedLocal:
                case MultiplexingClientConnectionState.ConnectedRemoteNoAhc:
                    return;
                case MultiplexingClientConnectionState.NotConnected:
                case MultiplexingClientConnectionState.ConnectedRemote:
                    OnClientStateChanged();
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
