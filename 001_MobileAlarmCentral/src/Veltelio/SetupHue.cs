/*
 * Sets up Hue bridges through the controller connection, sending text "hue_request" commands
 * addressed by the first known gateway's UUID. Device-discovery messages from the client add or
 * update gateways. Hue responses are re-raised only once a gateway exists. Callers classify each
 * response with ParseResponse and pass its payload to ParseScenes or ParseGroups, which fill the
 * lists and then link scenes to Room groups once both are present. Setting a non-empty UserId
 * requests scenes and groups when a gateway is known and no scenes are loaded yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Newtonsoft.Json;

namespace Veltelio
{
    public class SetupHue
    {
        private MultiplexingControllerClient _client;
        private string _userId;

        public SetupHue(MultiplexingControllerClient client)
        {
            // Assigned through the property before _client and the lists exist; because it is
            // empty, the setter sends no request.
            UserId = string.Empty;
            _client = client;
            _client.DeviceDiscovery += OnDeviceDiscovery;
            _client.HueResponse += OnHueResponseMsg;
            HueGateways = new List<HueGateway>();
            HueScenes = new List<HueScene>();
            HueGroups = new List<HueGroup>();
        }

        public bool IsFiredOnce { get; set; }

        public List<HueGateway> HueGateways { get; set; }

        public List<HueScene> HueScenes { get; set; }

        /// <summary>
        /// Scenes count only while a gateway is also known, so clearing the gateways makes
        /// HasScenes false even if scenes remain.
        /// </summary>
        public bool HasScenes => HueGateways?.Count > 0 && HueScenes?.Count > 0;

        public List<HueGroup> HueGroups { get; set; }

        public bool HasGroups => HueGateways?.Count > 0 && HueGroups?.Count > 0;

        public bool HasScenesAndGroups => HasScenes && HasGroups;

        /// <summary>
        /// Clearing UserId sends no request, since the value is empty. Deinit then detaches both
        /// handlers, so no discovery or response events arrive until UpdateClient is called.
        /// HasArrangedGroups is left unchanged.
        /// </summary>
        internal void Clear()
        {
            HueGateways?.Clear();
            HueScenes?.Clear();
            HueGroups?.Clear();
            UserId = string.Empty;
            Deinit();
        }

        public bool HasGateways => HueGateways?.Count > 0;

        public string UserId
        {
            get { return _userId;  }
            set
            {
                _userId = value;
                // A non-empty id starts a scene and group fetch via TryGetHueScenes.
                if (HasUserId())
                {
                    TryGetHueScenes();
                }
            }
        }

        /// <summary>
        /// Becomes true after the first run that links scenes to rooms; nothing in this class sets
        /// it back to false.
        /// </summary>
        public bool HasArrangedGroups { get; private set; }

        public event HueEventHandler HueDiscovery;
        private void OnHueDiscovery()
        {
            HueDiscovery?.Invoke(this);
        }

        public event HueResponseEventHandler HueResponse;
        private void OnHueResponse(ControllerClient.HueResponseEventArgs e)
        {
            HueResponse?.Invoke(this, e);
        }


        public void UpdateClient(MultiplexingControllerClient client)
        {
            // Detaching from the old client first keeps events from both connections from reaching
            // this object; the gateway, scene and group lists are kept.
            Deinit();
            _client = client;
            _client.DeviceDiscovery += OnDeviceDiscovery;
            _client.HueResponse += OnHueResponseMsg;
        }

        public void Deinit()
        {
            if (_client != null)
            {
                _client.DeviceDiscovery -= OnDeviceDiscovery;
                _client.HueResponse -= OnHueResponseMsg;
            }
        }

        public void RegisterNewUser()
        {
            try
            {
                // The device name is the fixed prefix followed by the 32 hex digits of a new GUID
                // with its hyphens removed.
                var userName = $"Veltelio:{System.Guid.NewGuid().ToString().Replace("-", "")}";
                HueCreateNewUser(userName).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public void GetHueScenes()
        {
            try
            {
                // Sends the scene request and then the group request without waiting for either,
                // so their responses may arrive in either order.
                GetHueScenes(UserId).ConfigureAwait(false);
                GetHueGroups(UserId).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }


        public void RecallHueScene(string sceneId, string groupId = null)
        {
            // Without a user id, the bridge cannot authorize the call, so the recall is silently
            // skipped.
            if (!HasUserId())
            {
                return;
            }
            try
            {
                RecallHueScene(UserId, sceneId, groupId).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Classifies a raw controller message by checking markers in a fixed order, and the first
        /// match wins. The order is: link-button error, new username, Room groups, then scenes.
        /// Anything else, including a message without "HueResponse ", gives SomethingWrong with an
        /// empty string.
        /// </summary>
        public static Tuple<HueParseResult, string> ParseResponse(string controllerMessage)
        {
            // Error
            var error = new Tuple<HueParseResult, string>(HueParseResult.SomethingWrong, string.Empty);
            // Removing every backslash turns escaped quotes into plain ones, so the quoted markers
            // below can match.
            var message = controllerMessage.Replace("\\", "");

            var index = message.IndexOf("HueResponse ", StringComparison.OrdinalIgnoreCase);
            if (index == -1)
            {
                return error;
            }

            string searchItem = "\"error\":{\"type\":101";
            index = message.IndexOf(searchItem, StringComparison.OrdinalIgnoreCase);
            if (index != -1)
            {
                // Press the link button and upload new UserId.
                return new Tuple<HueParseResult, string>(HueParseResult.PressLinkButton, string.Empty);
            }

            // New user id
            searchItem = "\"success\":{\"username\":\"";
            index = message.IndexOf(searchItem, StringComparison.OrdinalIgnoreCase);
            if (index != -1)
            {
                var start = index + searchItem.Length;
                // The search for the closing quote starts five characters into the id. In
                // `"username":"abcdefgh"`, start points at a, the quote after h ends it, and the
                // id is abcdefgh.
                var end = message.IndexOf("\"", start + 5, StringComparison.OrdinalIgnoreCase);
                if (end == -1)
                {
                    return error;
                }
                var length = end - start;
                var id = message.Substring(start, length);
                return new Tuple<HueParseResult, string>(HueParseResult.SuccessUserId, id);
            }


            // Hue Groups
            searchItem = "\"type\":\"Room\"";
            // Groups are tested before scenes, so a message that contains any Room group is
            // returned as groups even if it also has an "owner" key.
            index = message.IndexOf(searchItem, StringComparison.OrdinalIgnoreCase);
            if (index != -1)
            {
                // The payload runs from the first brace to the end of the message, so text after
                // the JSON stays in it.
                var start = message.IndexOf("{", StringComparison.OrdinalIgnoreCase);
                if (start == -1)
                {
                    return error;
                }
                var length = message.Length - start;
                var scenes = message.Substring(start, length);
                return new Tuple<HueParseResult, string>(HueParseResult.SuccessGroups, scenes);
            }

            // Hue Scenes
            searchItem = "\"owner\":";
            index = message.IndexOf(searchItem, StringComparison.OrdinalIgnoreCase);
            if (index != -1)
            {
                var start = message.IndexOf("{", StringComparison.OrdinalIgnoreCase);
                if (start == -1)
                {
                    return error;
                }
                var length = message.Length - start;
                var scenes = message.Substring(start, length);
                return new Tuple<HueParseResult, string>(HueParseResult.SuccessScenes, scenes);
            }


            return error;
        }


        public void ParseScenes(string jsonScenes)
        {
            try
            {
                // The JSON is a map from id to object; each key is copied into SceneId. A scene
                // whose id is already present is skipped, so its earlier data is kept. Parse
                // errors are printed and the lists stay as they were.
                var scenes = JsonConvert.DeserializeObject<Dictionary<string, HueScene>>(jsonScenes);
                foreach (var scene in scenes)
                {
                    scene.Value.SceneId = scene.Key;
                    if (!HueScenes.Any(h => h.SceneId == scene.Key))
                    {
                        HueScenes.Add(scene.Value);
                    }
                }
                // Linking runs after every parse but only does anything once both scenes and
                // groups are loaded.
                TryToArrangeScenesByZones();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public void ParseGroups(string jsonGroups)
        {
            try
            {
                var groups = JsonConvert.DeserializeObject<Dictionary<string, HueGroup>>(jsonGroups);
                foreach(var grp in groups)
                {
                    // Groups follow the same rule as scenes: the key becomes GroupId, and an id
                    // already in the list keeps its first entry.
                    grp.Value.GroupId = grp.Key;
                    if (!HueGroups.Any(h => h.GroupId == grp.Key))
                    {
                        HueGroups.Add(grp.Value);
                    }
                }
                TryToArrangeScenesByZones();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public List<HueScene> GetScenesForZoneName(string name)
        {
            // Returns null until gateways, scenes and groups are all present, and also when no
            // Room group has that name.
            if (!HasScenesAndGroups)
            {
                return null;
            }
            var zone = GetZoneByName(name);
            if (zone == null)
            {
                return null;
            }
            return zone.Scenes;
        }

        public string GetZoneIdForZoneName(string name)
        {
            if (!HasScenesAndGroups)
            {
                return null;
            }
            var zone = GetZoneByName(name);
            if (zone == null)
            {
                return null;
            }
            return zone.GroupId;
        }

        public async Task ShowHueModulesAsync()
        {
            await _client?.WriteMessageAsync("d_hue");
        }

        public async Task HueCreateNewUser(string userName)
        {
            // build hue message
            var uuid = HueGateways.FirstOrDefault().Uuid;
            // Builds a quoted JSON body with escaped inner quotes, for example
            // "{\"devicetype\":\"Veltelio:abc\"}".
            var name = $"\"{{\\\"devicetype\\\":\\\"{userName}\\\"}}\"";
            // The command is method, gateway UUID, API path and the quoted, escaped JSON body, for
            // example POST with path "api/" for user creation.
            var message = $"hue_request POST {uuid} api/ {name}";
            await _client?.WriteMessageAsync(message);
        }

        public async Task GetHueScenes(string userId)
        {
            // build hue message
            var uuid = HueGateways.FirstOrDefault().Uuid;
            // GET requests carry an empty quoted body, written as two quote characters.
            var message = $"hue_request GET {uuid} api/{userId}/scenes \"\"";
            await _client?.WriteMessageAsync(message);
        }

        public async Task GetHueGroups(string userId)
        {
            // build hue message
            var uuid = HueGateways.FirstOrDefault().Uuid;
            var message = $"hue_request GET {uuid} api/{userId}/groups \"\"";
            await _client?.WriteMessageAsync(message);
        }

        public async Task RecallHueScene(string userId, string sceneId, string groupId = null)
        {
            if (string.IsNullOrEmpty(groupId))
            {
                groupId = "0"; // Zero is entire bridge
            }
            // build hue message
            var uuid = HueGateways.FirstOrDefault().Uuid;
            // For a scene id s1 this builds "{\"scene\":\"s1\"}" with the outer quotes, matching
            // the body format used for user creation.
            var properties = $"\"{{\\\"scene\\\":\\\"{sceneId}\\\"}}\"";
            // With no group given, the path becomes groups/0/action, so the scene is recalled on
            // the whole bridge.
            var message = $"hue_request PUT {uuid} api/{userId}/groups/{groupId}/action {properties}";
            await _client?.WriteMessageAsync(message);
        }

        #region Private Methods
        private void OnHueResponseMsg(object sender, ControllerClient.HueResponseEventArgs e)
        {
            // Responses are dropped until at least one gateway has been discovered.
            if(HueGateways.Count > 0)
                OnHueResponse(e);
        }

        private void OnDeviceDiscovery(object sender, ControllerClient.DeviceDiscoveryEventArgs e)
        {
            var fullMessage = e.ControllerMessage.Value;
            // Other device types return at once; each Hue discovery message raises HueDiscovery
            // after the gateway list is updated.
            if (e.DiscoveredDeviceType == DiscoveredDeviceType.HueGateway)
            {
                AddOrUpdate(fullMessage);
            }
            else
            {
                return;
            }
            if (HueGateways.Count > 0)
            {
                OnHueDiscovery();
            }
        }

        private HueGroup GetZoneByName(string zoneName)
        {
            // Name and type are compared ignoring case; if two rooms share a name, the first one
            // in the list is used.
            return HueGroups.Where(g => g.Name.Equals(zoneName, StringComparison.OrdinalIgnoreCase) && g.Type.Equals("Room", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
        }

        private void TryToArrangeScenesByZones() // Currently only for sorting rooms into its scenes list, not zones.
        {
            if (!HasScenes || !HasGroups)
            {
                return;
            }

            // Only Room groups get scenes. A scene belongs to a room when they share at least one
            // light, so one scene can appear in several rooms. Scene lights 1 and 2 match room
            // lights 2 and 3 but not room lights 4.
            var groups = HueGroups.Where(g => g.Type.Equals("Room", StringComparison.OrdinalIgnoreCase)).ToList();
            for (int i = 0; i < groups.Count(); i++)
            {
                // Each run replaces the room's Scenes list instead of adding to it, so repeated
                // parses do not create duplicates.
                groups[i].Scenes = HueScenes.Where(s => s.Lights.Intersect(groups[i].Lights).Any()).ToList();
            }

            HasArrangedGroups = true;
        }

        private void TryGetHueScenes()
        {
            // Once scenes are loaded, changing UserId does not fetch them again.
            if (HasGateways && !HasScenes)
            {
                HueSetupGetScenesAsync();
            }
        }

        private bool HasUserId()
        {
            if (string.IsNullOrEmpty(UserId))
            {
                return false;
            }
            return true;
        }

        private void HueSetupGetScenesAsync()
        {
            if (!HasGateways)
            {
                return;
            }
            if (!HasUserId())
            {
                return;
            }
            GetHueScenes();
        }

        private void AddOrUpdate(string raw)
        {
            // Scans space-separated tokens for "HUE", ignoring case; the next two tokens must be
            // key=value pairs giving the IP and then the UUID. For "HUE ip=a uuid=b" a gateway
            // with IP a and UUID b is added, or the IP of an existing b is updated.
            var parts = raw.Split(' ').ToList();
            var count = parts.Count();
            for (int i = 0; i < count; i++)
            {
                if (parts[i].Equals("HUE", StringComparison.CurrentCultureIgnoreCase))
                {
                    // A "HUE" token needs two more tokens after it; otherwise it is skipped.
                    if (i + 2 >= count)
                        continue;
                    var partIp = parts[i + 1].Split('=');
                    var partUuid = parts[i + 2].Split('=');
                    // A pair that contains no '=' or more than one is not split into two parts,
                    // and then the entry is ignored.
                    if (partIp.Count() == 2 && partUuid.Count() == 2)
                    {
                        var index = HueGateways.FindIndex(p => p.Uuid == partUuid[1]);
                        if (index >= 0)
                        {
                            HueGateways[index].IP = partIp[1];
                        }
                        else
                        {
                            HueGateways.Add(new HueGateway() { IP = partIp[1], Uuid = partUuid[1] });
                        }
                    }
                    // Together with the loop's own increment, this moves four tokens ahead, so for
                    // "HUE" at index 0 the next token checked is at index 4.
                    i += 3;
                }
            }
        }

        /// <summary>
        /// Handler signatures for the two events raised by this class; the sender is always this
        /// SetupHue instance.
        /// </summary>
        public delegate void HueEventHandler(object sender);
        public delegate void HueResponseEventHandler(object sender, ControllerClient.HueResponseEventArgs e);




        #endregion
    }
}
