/*
 * Presents two controller connections as one IControllerClient: a traffic server client and an
 * optional primary controller client. Both children share one ControllerObjectsRepository. Its
 * outgoing commands go through WriteMessageAsync, which picks the primary client when it is
 * connected and the traffic server otherwise. Child events are hooked when a client is stored in a
 * Boxer and are re-raised with this instance as sender. Connection changes notify the repository,
 * re-arm the one-shot profile error report and derive ConnectionLastState, which every instance
 * reports through one static event.
 */
using Veltelio.ControllerLogger;
using Veltelio.Util;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace Veltelio
{
    public class MultiplexingControllerClient : IControllerClient
    {
        private readonly ControllerObjectsRepository _objectsRepository;
        /// <summary>
        /// Set by the first profile error so that later ones are not re-raised. It is cleared again
        /// whenever the combined connection state stops being Connected.
        /// </summary>
        private bool _profileErrorReported;
        /// <summary>
        /// Counts connection-state events in which both children are connecting or reconnecting. It
        /// decides when Connecting is downgraded to NotConnected.
        /// </summary>
        private int _reconnectToDisconnectCounter;
        private MultiplexingClientConnectionState _connectionLastState;
        public IControllerLogger ControllerLogger;
        public Boxer<TrafficServerClient> TrafficServerClient;
        public Boxer<ControllerClient> PrimaryControllerClient;

        /// <summary>
        /// Starts true, so a remote-only connection is reported as ConnectedRemoteNoAhc until an
        /// "ahc connected" announcement arrives.
        /// </summary>
        public bool IsAhcDisconnected { get; set; } = true;

        #region MultiplexingClient class functions

        public MultiplexingControllerClient(
        TrafficServerClient trafficServerClient,
        ControllerClient primaryControllerClient = null,
        bool isReadOnly = false,
        bool isSendCmdToControllerOnly = false,
        IControllerLogger controllerLogger = null)
        {
            if (controllerLogger == null)
            {
                ControllerLogger = new ControllerLoggerImplementation();
                ControllerLogger.LogInfo(GetType().Name + "Client started with internal Logger");
            }
            else
            {
                ControllerLogger = controllerLogger;
                ControllerLogger.LogInfo(GetType().Name + " started with external Logger");
            }

            this.IsReadOnly = isReadOnly;
            this.IsSendCmdToControllerOnly = isSendCmdToControllerOnly;

            // For a non-null client, the setter marks it as not the controller, gives it the
            // shared repository, hooks every forwarding handler and turns on queue flushing on
            // reconnect.
            TrafficServerClient = new Boxer<TrafficServerClient>(getter: value => value, setter: value =>
            {
                if (value != null)
                {
                    value.IsController = false;
                    value.Objects = _objectsRepository;
                    value.ConnectionStateChanged += TrafficServerClientConnectionStateChanged;
                    value.ProfileError += OnProfileError;
                    value.ConnectionAnnouncement += OnConnectionAnnouncement;
                    value.DeviceDiscovery += OnDeviceDiscovery;
                    value.HueResponseAnnouncement += OnHueResponseAnnouncement;
                    value.LoginResponseAnnouncement += OnLoginResponseAnnouncement;
                    value.ErrorResponseAnnouncement += OnErrorResponseAnnouncement;
                    // Only the traffic server client has DebugMessageFromClient hooked; the
                    // primary client setter below does not subscribe to it.
                    value.DebugMessageFromClient += OnDebugMessageFromClient;
                    value.AppCommandsAnnouncement += OnAppCommandsAnnouncement;
                    value.FlushQueueOnReconnect = true;
                }
                return value;
            });

            PrimaryControllerClient = new Boxer<ControllerClient>(getter: value => value, setter: value =>
            {
                if (value != null)
                {
                    value.IsController = true;
                    value.Objects = _objectsRepository;
                    value.ConnectionStateChanged += PrimaryControllerClientConnectionStateChanged;
                    value.ProfileError += OnProfileError;
                    value.ConnectionAnnouncement += OnConnectionAnnouncement;
                    value.DeviceDiscovery += OnDeviceDiscovery;
                    value.HueResponseAnnouncement += OnHueResponseAnnouncement;
                    value.LoginResponseAnnouncement += OnLoginResponseAnnouncement;
                    value.ErrorResponseAnnouncement += OnErrorResponseAnnouncement;
                    value.AppCommandsAnnouncement += OnAppCommandsAnnouncement;
                    value.FlushQueueOnReconnect = true;
                }
                return value;
            });

            // The repository's write callback goes through WriteMessageAsync, so object commands
            // follow the same primary-or-traffic routing. IsReadOnly is passed as a bool value, so
            // changing the property later does not reach the repository.
            _objectsRepository = new ControllerObjectsRepository(async s =>
            {
                await WriteMessageAsync(s);
            }, this.IsReadOnly);

            // Any rehash of the global project data drops every repository subscription.
            ProjectData.Global.Rehashing += (sender, args) =>
            {
                _objectsRepository.UnsubscribeAll();
            };

            // The clients are assigned only after _objectsRepository exists, because the setters
            // copy that field into each child's Objects. Assigning earlier would hand the children
            // null.
            this.TrafficServerClient.Value = trafficServerClient;
            if (primaryControllerClient != null)
            {
                this.PrimaryControllerClient.Value = primaryControllerClient;
            }
        }

        public event ControllerClient.ControllerClientConnectionStateChangedEventHandler ConnectionStateChanged;

        public event AlarmEventHandler AlarmTriggered;
        public event AlarmEventHandler AlarmCancelled;
        public event AlarmEventHandler AlarmCountdownAborted;
        public event AlarmEventHandler AlarmCountdown;

        public event ControllerClient.ProfileErrorEventHandler ProfileError;
        public event ControllerClient.ConnectionAnnouncementEventHandler ConnectionAnnouncement;
        public event ControllerClient.DeviceDiscoveryEventHandler DeviceDiscovery;
        public event ControllerClient.HueResponseEventHandler HueResponse;
        public event ControllerClient.LoginResponseEventHandler LoginResponse;
        public event ControllerClient.ErrorResponseEventHandler ErrorResponse;
        public event ControllerClient.DebugMessageFromClientEventHandler DebugMessageFromClientResponse;
        public event ControllerClient.AppCommandsEventHandler AppCommandsResponse;

        public bool IsReadOnly { get; set; }
        public bool IsSendCmdToControllerOnly { set; get; }

        /// <summary>
        /// Static, so subscribers hear ConnectionLastState changes from every
        /// MultiplexingControllerClient instance, and the sender tells them apart.
        /// </summary>
        public static event ConnectionLastStateEventHandler ConnectionLastStateChange;
        public class ConnectionLastStateEventArgs : EventArgs
        {
            public ConnectionLastStateEventArgs(MultiplexingClientConnectionState connectionState)
            {
                ConnectionState = connectionState;
            }

            public MultiplexingClientConnectionState ConnectionState { get; protected set; }
        }
        public delegate void ConnectionLastStateEventHandler(object sender, ConnectionLastStateEventArgs e);

        /// <summary>
        /// The setter raises ConnectionLastStateChange on every assignment, even when the value
        /// does not change.
        /// </summary>
        public MultiplexingClientConnectionState ConnectionLastState
        {
            get
            {
                return _connectionLastState;
            }
            set
            {
                _connectionLastState = value;
                ConnectionLastStateChange?.Invoke(this, new ConnectionLastStateEventArgs(_connectionLastState));
            }
        }

        /// <summary>
        /// Chooses the client used for objects. If the Boxer itself is null, the traffic server is
        /// used. Otherwise a connected primary wins, then a connected traffic server. If neither is
        /// connected, the primary's value is returned, which is null when no primary was given.
        /// </summary>
        public ControllerClient ActiveControllerClientForObjects
        {
            get
            {
                if (PrimaryControllerClient == null)
                {
                    return TrafficServerClient.Value;
                }
                else if (PrimaryControllerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Connected)
                {
                    return PrimaryControllerClient.Value;
                }
                else if (TrafficServerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Connected)
                {
                    return TrafficServerClient.Value;
                }
                else
                {
                    return PrimaryControllerClient.Value;
                }
            }
        }

        /// <summary>
        /// With only one child present, that child's state is used, and Disconnected if neither
        /// exists. With both present, the state with the larger underlying enum value wins, so the
        /// result depends on how ControllerClientConnectionState is numbered.
        /// </summary>
        public ControllerClient.ControllerClientConnectionState ConnectionState
        {
            get
            {
                if (PrimaryControllerClient == null || PrimaryControllerClient?.Value == null)
                {
                    return TrafficServerClient?.Value?.ConnectionState ?? ControllerClient.ControllerClientConnectionState.Disconnected;
                }
                else if (TrafficServerClient == null || TrafficServerClient?.Value == null)
                {
                    return PrimaryControllerClient?.Value?.ConnectionState ?? ControllerClient.ControllerClientConnectionState.Disconnected;
                }
                else
                {
                    return (ControllerClient.ControllerClientConnectionState)Math.Max((int)TrafficServerClient?.Value?.ConnectionState, (int)PrimaryControllerClient?.Value?.ConnectionState);
                }
            }
        }      

        public void Connect()
        {
        }

        public void Disconnect()
        {
            TrafficServerClient.Value?.Disconnect();
            PrimaryControllerClient.Value?.Disconnect();
        }

        public void Reconnect()
        {
            TrafficServerClient.Value?.Reconnect();
            PrimaryControllerClient.Value?.Reconnect();
        }

        public void RegisterObject(ControllerObject obj)
        {
            _objectsRepository.RegisterObject(obj);
        }

        /// <summary>
        /// A null object is ignored and nothing is registered.
        /// </summary>
        public async Task RegisterAndSubscribeToObjectAsync(ControllerObject obj, bool isUseStatus = false)
        {
            if (obj == null)
            {
                return;
            }
            await _objectsRepository.RegisterAndSubscribeToObjectAsync(obj, isUseStatus);

        }

        public async Task RegisterAndSubscribeToObjectsAsync(IEnumerable<ControllerObject> objects)
        {
            await _objectsRepository.RegisterAndSubscribeToObjectsAsync(objects);
        }

        public void UnsubscribeAll()
        {
            _objectsRepository.UnsubscribeAll();
        }

        /// <summary>
        /// Task.Yield returns control to the caller before the write happens. The primary gets the
        /// message when it is connected, or whenever IsSendCmdToControllerOnly is set, even while
        /// it is disconnected. In that mode, if no primary client exists, the null-conditional call
        /// makes the write a no-op instead of falling back to the traffic server.
        /// </summary>
        public async Task WriteMessageAsync(string message)
        {
            await Task.Yield();
            if (PrimaryControllerClient != null && (PrimaryControllerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Connected || IsSendCmdToControllerOnly))
            {
                PrimaryControllerClient?.Value?.WriteMessage(message);
            }
            else
            {
                TrafficServerClient?.Value?.WriteMessage(message);
            }
        }

        /// <summary>
        /// Always sends through the traffic server, whatever state the primary is in.
        /// </summary>
        public async Task WriteMessageTSAsync(string message)
        {
            await Task.Yield();
            TrafficServerClient?.Value?.WriteMessage(message);
        }

        /// <summary>
        /// Unlike WriteMessageAsync, the batch path chooses the primary only when it is connected.
        /// IsSendCmdToControllerOnly is not consulted here.
        /// </summary>
        public async Task WriteMessagesAsync(IEnumerable<string> messages)
        {
            await Task.Yield();
            if (PrimaryControllerClient != null && (PrimaryControllerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Connected))
            {
                PrimaryControllerClient?.Value?.WriteMessages(messages);
            }
            else
            {
                TrafficServerClient?.Value?.WriteMessages(messages);
            }
        }

        #endregion

        #region Helper functions to access ControllerObjectsRepository

        /// <summary>
        /// These helpers forward to the shared repository. Its writes then come back through
        /// WriteMessageAsync for routing.
        /// </summary>
        public async Task InvokeAsync(ControllerAction action, params object[] arguments)
        {
            await _objectsRepository.InvokeAsync(action, arguments).ConfigureAwait(false);
        }

        public async Task InvokeStateAsync(ControllerAction action, int state)
        {
            await _objectsRepository.InvokeStateAsync(action, state).ConfigureAwait(false);
        }
               
        public async Task SetThermostatSchedulerSlotAsync(ThermostatSchedulerSlot slot, ThermostatModusType type, WeekDays weekDays, TimeSpan timeAfterMidnight, bool isOccupied)
        {
            await _objectsRepository.SetThermostatSchedulerSlotAsync(slot, type, weekDays, timeAfterMidnight, isOccupied).ConfigureAwait(false);
        }

        public async Task SetLightSchedulerSlotAsync(LightSchedulerSlot slot, RoomLightModusType type, WeekDays weekDays, TimeSpan timeAfterMidnight, bool isOccupied)
        {
            await _objectsRepository.SetLightSchedulerSlotAsync(slot, type, weekDays, timeAfterMidnight, isOccupied).ConfigureAwait(false);
        }
        public async Task SetUniversalSchedulerSlotAsync(UniversalSchedulerSlot slot, IModusType type, WeekDays weekDays, TimeSpan timeAfterMidnight, bool isOccupied)
        {
            await _objectsRepository.SetUniversalSchedulerSlotAsync(slot, type, weekDays, timeAfterMidnight, isOccupied).ConfigureAwait(false);
        }

        public async Task SetEnableAsync(ControllerObject obj, bool value)
        {
            await _objectsRepository.SetEnableAsync(obj, value).ConfigureAwait(false);
        }

        public async Task SetEnableSonosDiscoveryAsync(bool value)
        {
            await _objectsRepository.SetEnableSonosDiscoveryAsync(value).ConfigureAwait(false);
        }

        public async Task ShowSonosModulesAsync()
        {
            await _objectsRepository.ShowSonosModulesAsync().ConfigureAwait(false);
        }

        #endregion

        #region Initialize child ControllerClients methods

        public void InitializePrimaryController()
        {
            // Connects to the project's public IP, or to the local IP when the public one is null
            // or whitespace, on port 10023 with code page 1252. Assigning through the Boxer hooks
            // the new client's events.
            PrimaryControllerClient.Value = new ControllerClient(string.IsNullOrWhiteSpace(ProjectData.Global.Project.Controller.PublicIp) ? ProjectData.Global.Project.Controller.LocalIp : ProjectData.Global.Project.Controller.PublicIp, new[] { 10023 }, Encoding.GetEncoding(1252), false, ControllerLogger);
        }

        private void OnProfileError(object sender, ControllerClient.ProfileErrorEventArgs e)
        {
            // Only the first profile error is forwarded. The connection-state handlers re-arm it
            // once the combined state is no longer Connected.
            if (_profileErrorReported)
            {
                return;
            }

            _profileErrorReported = true;
            ProfileError?.Invoke(this, e);
        }

        private void OnConnectionAnnouncement(object sender, ControllerClient.ConnectionAnnouncementEventArgs e)
        {
            SetIsAhcDisconnected(this, e);
            ConnectionAnnouncement?.Invoke(this, e);
        }

        /// <summary>
        /// A case-insensitive "ahc connected" message clears IsAhcDisconnected and upgrades
        /// ConnectedRemoteNoAhc to ConnectedRemote, leaving other states alone. Any other
        /// announcement text sets IsAhcDisconnected and forces NotConnected.
        /// </summary>
        private void SetIsAhcDisconnected(object sender, ControllerClient.ConnectionAnnouncementEventArgs e)
        {
            MultiplexingControllerClient client = (MultiplexingControllerClient)sender;

            if (e.ControllerMessage.Value.Equals("ahc connected", StringComparison.CurrentCultureIgnoreCase))
            {
                IsAhcDisconnected = false;

                if (ConnectionLastState == MultiplexingClientConnectionState.ConnectedRemoteNoAhc)
                {
                    ConnectionLastState = MultiplexingClientConnectionState.ConnectedRemote;
                }
            }
            else
            {
                IsAhcDisconnected = true;
                ConnectionLastState = MultiplexingClientConnectionState.NotConnected;
            }
        }

        private void OnDeviceDiscovery(object sender, ControllerClient.DeviceDiscoveryEventArgs e)
        {
            DeviceDiscovery?.Invoke(this, e);
        }

        private void OnAppCommandsAnnouncement(object sender, ControllerClient.AppCommandsEventArgs e)
        {
            AppCommandsResponse?.Invoke(this, e);
        }

        private void OnHueResponseAnnouncement(object sender, ControllerClient.HueResponseEventArgs e)
        {
            HueResponse?.Invoke(this, e);
        }

        private void OnLoginResponseAnnouncement(object sender, ControllerClient.LoginResponseEventArgs e)
        {
            LoginResponse?.Invoke(this, e);
        }

        private void OnErrorResponseAnnouncement(object sender, ControllerClient.ErrorResponseEventArgs e)
        {
            ErrorResponse?.Invoke(this, e);
        }

        private void OnDebugMessageFromClient(object sender, ControllerClient.DebugMessageFromClientEventArgs e)
        {
            DebugMessageFromClientResponse?.Invoke(this, e);
        }

        #endregion

        #region ConnectionStateChanged functions

        private void PrimaryControllerClientConnectionStateChanged(object sender, ControllerClient.ControllerClientConnectionState from, ControllerClient.ControllerClientConnectionState to, Exception e)
        {
            // The repository receives this child's new state, not the combined one. The profile
            // error flag, by contrast, is reset based on the combined ConnectionState.
            _objectsRepository.OnConnectionStateChanged(to);

            if (ConnectionState != ControllerClient.ControllerClientConnectionState.Connected)
            {
                _profileErrorReported = false;
            }

            OnConnectionStateChanged(sender, from, to, e);
        }

        private void TrafficServerClientConnectionStateChanged(object sender, ControllerClient.ControllerClientConnectionState from, ControllerClient.ControllerClientConnectionState to, Exception e)
        {
            _objectsRepository.OnConnectionStateChanged(to);

            if (ConnectionState != ControllerClient.ControllerClientConnectionState.Connected)
            {
                _profileErrorReported = false;
            }

            OnConnectionStateChanged(sender, from, to, e);
        }

        protected virtual void OnConnectionStateChanged(object sender, ControllerClient.ControllerClientConnectionState from, ControllerClient.ControllerClientConnectionState to, Exception e)
        {
            // The last state is derived before the event fires, so subscribers already see the
            // updated ConnectionLastState. The event passes the child client as sender, not this
            // instance.
            SetLastStateChanged(sender, from, to, e);
            ConnectionStateChanged?.Invoke(sender, from, to, e);
        }

        /// <summary>
        /// The sender is cast to ControllerClient, so it must be one of the child clients. If the
        /// sender is now connected, a connected primary gives ConnectedLocal; otherwise a connected
        /// traffic server gives a remote state chosen by IsAhcDisconnected. Both of these reset the
        /// counter. Combinations that match no branch, such as one child disconnected and the other
        /// connecting, leave ConnectionLastState unchanged.
        /// </summary>
        private void SetLastStateChanged(object sender, ControllerClient.ControllerClientConnectionState from, ControllerClient.ControllerClientConnectionState to, Exception e)
        {
            if (((ControllerClient)sender).ConnectionState == ControllerClient.ControllerClientConnectionState.Connected)
            {
                if (PrimaryControllerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Connected)
                {
                    ConnectionLastState = MultiplexingClientConnectionState.ConnectedLocal;
                }
                else if (TrafficServerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Connected)
                {
                    ConnectionLastState = (IsAhcDisconnected == true) ? MultiplexingClientConnectionState.ConnectedRemoteNoAhc : MultiplexingClientConnectionState.ConnectedRemote;
                }

                _reconnectToDisconnectCounter = 0;
            }
            else if ((PrimaryControllerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Connecting || PrimaryControllerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Reconnecting)
               && (TrafficServerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Connecting || TrafficServerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Reconnecting))
            {
                // The first event in a row reports Connecting. From the second on, Connecting is
                // set and then immediately replaced by NotConnected, raising two events. Once the
                // counter passes 30 it resets to 0, so the next event reports Connecting again.
                // Example: counter 1 gives Connecting, counter 2 gives NotConnected, and counter
                // 31 gives NotConnected and wraps to 0.
                ConnectionLastState = MultiplexingClientConnectionState.Connecting;
                _reconnectToDisconnectCounter++;
                if (_reconnectToDisconnectCounter > 1)
                {
                    ConnectionLastState = MultiplexingClientConnectionState.NotConnected;
                }
                if (_reconnectToDisconnectCounter > 30)
                {
                    _reconnectToDisconnectCounter = 0;
                }
            }
            else if ((PrimaryControllerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Connecting || PrimaryControllerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Reconnecting)
                  && TrafficServerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Connected)
            {
                // The primary is still trying but the traffic server is up, so the state is
                // reported as remote.
                ConnectionLastState = (IsAhcDisconnected == true) ?  MultiplexingClientConnectionState.ConnectedRemoteNoAhc : MultiplexingClientConnectionState.ConnectedRemote;
                _reconnectToDisconnectCounter = 0;
            }
            else if (PrimaryControllerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Disconnected && TrafficServerClient?.Value?.ConnectionState == ControllerClient.ControllerClientConnectionState.Disconnected)
            {
                ConnectionLastState = MultiplexingClientConnectionState.NotConnected;
                _reconnectToDisconnectCounter = 0;
            }
        }

        #endregion
    }
}
