// Stands in for the server's REST API under /api/v1 that the app's generated REST client and Token call.
using System.Text;
using System.Text.Json.Nodes;
using static StubServer.Dorvovo;

namespace StubServer;

/// <summary>
/// Answers the app's REST calls from an in-memory Store: Map registers every route under /api/v1,
/// and each handler turns the Store's users, sites, zones, devices, alarms and client sessions into
/// anonymous objects for the app to read. A handler that needs a body reads it first with
/// BodyAsync, which gives null for JSON that does not parse. Only then does it call Auth, or
/// AppOrAuth, which also accepts an application key and then passes a null session. These find the
/// session from the Authorization header, or answer 401 when there is none. Otherwise they run the
/// handler under store.Sync, so no two requests change the Store at once. ToResult turns the
/// handler's value into a response: null becomes 204, an IResult is returned as it is, and a
/// JsonNode or any other object is sent as JSON.
/// </summary>
public static class Api
{
    private const string Self = "self";

    public static void Map(WebApplication app, Store store)
    {
        var v1 = app.MapGroup("/api/v1");
        MapTokens(v1, store);
        MapServer(v1, store);
        MapUsers(v1, store);
        MapSites(v1, store);
        MapZones(v1, store);
        MapDevices(v1, store);
        MapEvents(v1, store);
        MapClients(v1, store);
        MapCalls(v1, store);
    }

    // ---------------------------------------------------------------- authentication

    /// <summary>The session of "Authorization: Token base64(id:secret)" (or Bearer with the same value).</summary>
    public static Session SessionOf(HttpRequest request, Store store)
    {
        var header = request.Headers.Authorization.ToString();
        var space = header.IndexOf(' ');
        if (space < 0) return null;
        var scheme = header.Substring(0, space);
        if (!scheme.Equals("Token", StringComparison.OrdinalIgnoreCase) && !scheme.Equals("Bearer", StringComparison.OrdinalIgnoreCase))
            return null;
        try
        {
            var text = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(space + 1).Trim()));
            var colon = text.IndexOf(':');
            return colon > 0 && Guid.TryParse(text.Substring(0, colon), out var id) ? store.FindSession(id, text.Substring(colon + 1)) : null;
        }
        catch (FormatException)
        {
            return null;
        }
    }

    /// <summary>"application base64(key)" with a key the data file lists.</summary>
    private static bool IsApplication(HttpRequest request, Store store)
    {
        var header = request.Headers.Authorization.ToString();
        if (!header.StartsWith("application ", StringComparison.OrdinalIgnoreCase)) return false;
        try
        {
            var key = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(12).Trim()));
            return store.Data.Server.ApplicationKeys.Contains(key);
        }
        catch (FormatException)
        {
            return false;
        }
    }

    /// <summary>Runs the handler for a signed-in caller under the store lock; 401 otherwise.</summary>
    private static IResult Auth(HttpRequest request, Store store, Func<Session, object> handler)
    {
        var session = SessionOf(request, store);
        if (session == null) return Results.Unauthorized();
        lock (store.Sync)
            return ToResult(handler(session));
    }

    /// <summary>As Auth, but also lets an application key through (session is then null).</summary>
    private static IResult AppOrAuth(HttpRequest request, Store store, Func<Session, object> handler)
    {
        var session = SessionOf(request, store);
        if (session == null && !IsApplication(request, store)) return Results.Unauthorized();
        lock (store.Sync)
            return ToResult(handler(session));
    }

    private static IResult ToResult(object value) => value switch
    {
        null => Results.NoContent(),
        IResult r => r,
        JsonNode n => Results.Content(n.ToJsonString(Store.Json), "application/json"),
        _ => Results.Json(value),
    };

    private static IResult NotFound() => Results.NotFound();
    private static IResult Forbidden() => Results.StatusCode(403);
    private static IResult Ok() => Results.Ok();

    private static async Task<JsonNode> BodyAsync(HttpRequest request)
    {
        try { return await JsonNode.ParseAsync(request.Body); }
        catch (System.Text.Json.JsonException) { return null; }
    }

    private static string Q(HttpRequest request, string name) => request.Query[name].FirstOrDefault();

    private static int QInt(HttpRequest request, string name, int fallback) => int.TryParse(Q(request, name), out var i) ? i : fallback;

    private static User UserOf(Store store, Session session, string id)
    {
        if (id == Self) return store.FindUser(session.UserId);
        return Guid.TryParse(id, out var g) ? store.FindUser(g) : store.Data.Users.FirstOrDefault(u => u.Username == id);
    }

    private static Site SiteOf(Store store, Session session, string id) =>
        id == Self ? store.SessionSite(session) : Guid.TryParse(id, out var g) ? store.FindSite(g) : store.Data.Sites.FirstOrDefault(s => s.Code == id);

    private static bool SharesSite(User a, User b) => a.UserId == b.UserId || a.Sites.Any(x => b.Sites.Any(y => y.SiteId == x.SiteId));

    // ---------------------------------------------------------------- tokens and server

    private static void MapTokens(RouteGroupBuilder v1, Store store)
    {
        v1.MapPost("/tokens", async (HttpRequest request) =>
        {
            var header = request.Headers.Authorization.ToString();
            if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return Results.Unauthorized();
            var body = await BodyAsync(request) as JsonObject;
            var session = store.SignIn(header.Substring(6).Trim(), Str(body, "ClientType") ?? "Unknown");
            if (session == null) return Results.Unauthorized();
            lock (store.Sync)
            {
                session.ClientVersion = Str(body, "ClientVersion");
                session.DeviceId = Str(body, "DeviceId");
                session.DeviceName = Str(body, "DeviceName");
                session.DeviceModel = Str(body, "DeviceModel");
                session.DeviceOs = Str(body, "DeviceOsVersion") ?? Str(body, "DeviceOS");
            }
            store.SaveSessions();
            return Results.Json(new { TokenId = session.TokenId, TokenSecret = session.Secret });
        });

        v1.MapDelete("/tokens/{tokenId}", (HttpRequest request, string tokenId) => Auth(request, store, session =>
        {
            var target = tokenId == Self ? session : store.Sessions.FirstOrDefault(s => s.TokenId.ToString() == tokenId);
            if (target == null) return NotFound();
            if (target.UserId != session.UserId) return Forbidden();
            store.Sessions.Remove(target);
            store.SaveSessions();
            return Ok();
        }));

        v1.MapGet("/tokens/oidc/providers", (HttpRequest request) => AppOrAuth(request, store, _ =>
        {
            var clientType = Q(request, "clientType");
            return store.Data.Server.OidcProviders
                .Where(p => clientType == null || p.ClientTypes.Count == 0 || p.ClientTypes.Contains(clientType, StringComparer.OrdinalIgnoreCase))
                .Select(p => new { p.ProviderName, p.DisplayName, p.LogoUri }).ToList();
        }));

        v1.MapPost("/tokens/oidc/login", async (HttpRequest request) =>
        {
            var body = await BodyAsync(request) as JsonObject;
            return AppOrAuth(request, store, _ =>
            {
                var provider = store.Data.Server.OidcProviders.FirstOrDefault(p => string.Equals(p.ProviderName, Str(body, "ProviderName"), StringComparison.OrdinalIgnoreCase));
                var redirect = Str(body, "RedirectUri");
                if (provider == null || string.IsNullOrEmpty(redirect)) return Results.BadRequest();
                var pending = new PendingSignIn
                {
                    State = Guid.NewGuid().ToString("N"),
                    RedirectUri = redirect,
                    ProviderName = provider.ProviderName,
                    ClientType = Str(body, "ClientType"),
                    DeviceName = Str(body, "DeviceName"),
                    DeviceId = Str(body, "HardwareDeviceId"),
                };
                store.PendingSignIns[pending.State] = pending;
                return new
                {
                    StartAuthorizeUrl = $"https://{request.Host}/stub/oidc/authorize?state={pending.State}"
                        + (string.IsNullOrEmpty(provider.User) ? "" : "&user=" + Uri.EscapeDataString(provider.User)),
                    State = pending.State,
                };
            });
        });

        v1.MapPost("/tokens/oidc/logout", async (HttpRequest request) =>
        {
            var body = await BodyAsync(request) as JsonObject;
            return AppOrAuth(request, store, session =>
            {
                if (session != null) store.Sessions.Remove(session);
                store.SaveSessions();
                var state = Guid.NewGuid().ToString("N");
                var redirect = Str(body, "RedirectUri") ?? "";
                var url = $"https://{request.Host}/stub/oidc/logout?state={state}&redirect_uri={Uri.EscapeDataString(redirect)}";
                return new { StartLogoutUrl = url, StartAuthorizeUrl = url, State = state };
            });
        });
    }

    private static void MapServer(RouteGroupBuilder v1, Store store)
    {
        v1.MapGet("/server/version", (HttpRequest request) => AppOrAuth(request, store, _ =>
            new { store.Data.Server.MajorVersion, store.Data.Server.MinorVersion, Version = $"{store.Data.Server.MajorVersion}.{store.Data.Server.MinorVersion}" }));

        v1.MapGet("/server/trafficserver", (HttpRequest request) => Auth(request, store, _ =>
            new { HostAddress = TrafficServers(store).FirstOrDefault(t => t.Active)?.HostAddress }));

        v1.MapGet("/trafficservers", (HttpRequest request) => Auth(request, store, _ =>
            new { TrafficServers = TrafficServers(store).Select(t => new { t.HostAddress, t.Active, Port = store.TrafficPort }).ToList() }));

        v1.MapGet("/server/documentation/{what}", (HttpRequest request, string what) => AppOrAuth(request, store, _ =>
        {
            if (!store.Data.Server.Documentation.TryGetValue(what, out var texts)) return NotFound();
            var language = Q(request, "language") ?? "en";
            return Results.Json(texts.TryGetValue(language, out var text) ? text : texts.Values.FirstOrDefault());
        }));
    }

    private static IEnumerable<TrafficServerItem> TrafficServers(Store store) =>
        store.Data.TrafficServers.Select(t => new TrafficServerItem { HostAddress = string.IsNullOrEmpty(t.HostAddress) ? store.Host : t.HostAddress, Active = t.Active });

    // ---------------------------------------------------------------- users

    private static void MapUsers(RouteGroupBuilder v1, Store store)
    {
        v1.MapGet("/users/{userId}", (HttpRequest request, string userId) => Auth(request, store, session =>
        {
            var me = store.FindUser(session.UserId);
            var user = UserOf(store, session, userId);
            if (user == null || !SharesSite(me, user)) return NotFound();
            return UserDetails(store, user);
        }));

        v1.MapGet("/users/self/mysite", (HttpRequest request) => Auth(request, store, session => MySite(store, session)));

        v1.MapGet("/users/{userId}/sites/{siteId}", (HttpRequest request, string userId, string siteId) => Auth(request, store, session =>
        {
            var user = UserOf(store, session, userId);
            var site = SiteOf(store, session, siteId);
            if (user == null || site == null || !user.Sites.Any(m => m.SiteId == site.SiteId)) return NotFound();
            var groups = site.Groups.Where(g => user.Sites.First(m => m.SiteId == site.SiteId).Groups.Contains(g.GroupId)).ToList();
            return new
            {
                site.SiteId,
                site.Name,
                site.Code,
                Groups = groups.Select(GroupDto).ToList(),
                Zones = store.Data.Zones.Where(z => z.SiteId == site.SiteId && z.Residents.Contains(user.UserId)).Select(z => ZoneInfo(z)).ToList(),
                Access = Access(groups),
            };
        }));

        v1.MapGet("/users/{userId}/sites/{siteId}/actions", (HttpRequest request, string userId, string siteId) => Auth(request, store, session =>
        {
            var user = UserOf(store, session, userId);
            if (user == null) return NotFound();
            return new { UserId = user.UserId, CallOptions = CallOptions(store, user.UserId) };
        }));

        v1.MapGet("/users/{userId}/sites/{siteId}/indoorposition", (HttpRequest request, string userId, string siteId) => Auth(request, store, session =>
        {
            var user = UserOf(store, session, userId);
            if (user == null) return NotFound();
            var devices = store.Data.Devices.Where(d => d.EquippedByUserId == user.UserId).ToList();
            var positions = devices.Where(d => d.PositionZoneId != null).Select(d => IndoorPosition(store, d.Name, d.PositionZoneId.Value, d.PositionTimestampUtc)).ToList();
            if (user.PositionZoneId != null)
                positions.Add(IndoorPosition(store, user.Name, user.PositionZoneId.Value, user.PositionTimestampUtc));
            return new { UserId = user.UserId, DevicesAvailableForPositioning = devices.Count > 0 || user.PositionZoneId != null, IndoorPositions = positions, NewTrackingPositionAvailableIn = (string)null };
        }));

        v1.MapGet("/users/{userId}/availability", (HttpRequest request, string userId) => Auth(request, store, session =>
        {
            var user = UserOf(store, session, userId);
            return user == null ? NotFound() : Availability(user);
        }));

        v1.MapPut("/users/{userId}/availability", async (HttpRequest request, string userId) =>
        {
            var body = await BodyAsync(request) as JsonObject;
            return Auth(request, store, session =>
            {
                var user = UserOf(store, session, userId);
                if (user == null) return NotFound();
                if (user.UserId != session.UserId) return Forbidden();
                user.Availability = Enums.Name(Enums.Availability, Get(body, "Availability")) ?? "Available";
                user.AvailableFromUtc = Date(body, "FromUtc");
                user.AvailableToUtc = Date(body, "ToUtc");
                return Availability(user);
            });
        });

        v1.MapGet("/users/{userId}/residents/{residentId}/calloptions", (HttpRequest request, string userId, Guid residentId) => Auth(request, store, _ =>
            CallOptions(store, residentId).Concat(store.Data.Zones.Where(z => z.Residents.Contains(residentId)).SelectMany(z => CallOptions(store, z.ZoneId))).ToList()));

        v1.MapGet("/users/{userId}/residents/{residentId}/relatives", (HttpRequest request, string userId, Guid residentId) => Auth(request, store, _ =>
        {
            var resident = store.FindUser(residentId);
            if (resident == null) return NotFound();
            return resident.Relatives.Select(r => new { r.UserId, Name = store.FindUser(r.UserId)?.Name, r.Relation, Availability = store.FindUser(r.UserId) is { } u ? Availability(u) : null, NotificationRule = r.Rule }).ToList();
        }));

        v1.MapGet("/users/{userId}/residents/{residentId}/notificationrule", (HttpRequest request, string userId, Guid residentId) => Auth(request, store, session =>
        {
            var relative = UserOf(store, session, userId);
            var link = store.FindUser(residentId)?.Relatives.FirstOrDefault(r => r.UserId == relative?.UserId);
            return link == null ? NotFound() : new { Rule = link.Rule };
        }));

        v1.MapPut("/users/{userId}/residents/{residentId}/notificationrule", async (HttpRequest request, string userId, Guid residentId) =>
        {
            var body = await BodyAsync(request) as JsonObject;
            return Auth(request, store, session =>
            {
                var relative = UserOf(store, session, userId);
                var link = store.FindUser(residentId)?.Relatives.FirstOrDefault(r => r.UserId == relative?.UserId);
                if (link == null) return NotFound();
                link.Rule = Str(body, "Rule") ?? body?.ToJsonString();
                return Ok();
            });
        });

        v1.MapGet("/sites/{siteId}/employees", (HttpRequest request, string siteId) => Auth(request, store, session =>
        {
            var site = SiteOf(store, session, siteId);
            if (site == null) return NotFound();
            var clientTypes = request.Query.Where(q => q.Key.Contains("clienttype", StringComparison.OrdinalIgnoreCase)).SelectMany(q => q.Value).SelectMany(v => v.Split(',')).Where(v => v != "").ToList();
            var employees = store.Data.Users.Where(u => u.Kind == "Employee" && u.Sites.Any(m => m.SiteId == site.SiteId))
                .Where(u => clientTypes.Count == 0 || store.Sessions.Any(s => s.UserId == u.UserId && clientTypes.Contains(s.ClientType, StringComparer.OrdinalIgnoreCase)))
                .Where(u => Matches(u.Name, request))
                .OrderBy(u => u.Name)
                .Select(u => new
                {
                    u.UserId,
                    u.Name,
                    u.PhoneNumber,
                    u.EmailAddress,
                    ClientSessions = store.Sessions.Where(s => s.UserId == u.UserId).Select(s => new
                    {
                        s.ClientId,
                        SiteId = s.SiteId ?? Guid.Empty,
                        s.ClientType,
                        s.DeviceName,
                        ActiveUserGroup = store.SessionGroups(s).Select(GroupDto).FirstOrDefault(),
                    }).ToList(),
                    SiteAccessRights = new { PrimaryZone = store.Data.Zones.Where(z => z.SiteId == site.SiteId && z.PresentUsers.Contains(u.UserId)).Select(z => ZoneInfo(z)).FirstOrDefault() },
                });
            return Page(employees, request);
        }));

        v1.MapGet("/sites/{siteId}/residents", (HttpRequest request, string siteId) => Auth(request, store, session =>
        {
            var site = SiteOf(store, session, siteId);
            if (site == null) return NotFound();
            var residents = store.Data.Users.Where(u => u.Kind == "Resident" && u.Sites.Any(m => m.SiteId == site.SiteId))
                .Where(u => Matches(u.Name, request))
                .OrderBy(u => u.Name)
                .Select(u => new
                {
                    u.UserId,
                    u.Name,
                    u.PhoneNumber,
                    PrimaryZone = store.Data.Zones.Where(z => z.Residents.Contains(u.UserId)).Select(z => ZoneInfo(z)).FirstOrDefault(),
                });
            return Page(residents, request);
        }));

        // Profile updates: address, phone number, name, e-mail and password of the signed-in user.
        v1.MapPut("/users/{userId}/address", async (HttpRequest request, string userId) =>
        {
            var body = await BodyAsync(request) as JsonObject;
            return Auth(request, store, session => SelfOnly(store, session, userId, u => u.BillingAddress = new Address
            {
                AddressLine1 = Str(body, "AddressLine1"), AddressLine2 = Str(body, "AddressLine2"),
                PostalCode = Str(body, "PostalCode"), PostalArea = Str(body, "PostalArea"), Country = Str(body, "Country"),
            }));
        });
        foreach (var (path, set) in new (string, Action<User, string>)[]
        {
            ("phonenumber", (u, v) => u.PhoneNumber = v), ("name", (u, v) => u.Name = v), ("email", (u, v) => u.EmailAddress = v),
        })
        {
            v1.MapPut("/users/{userId}/" + path, async (HttpRequest request, string userId) =>
            {
                var body = await BodyAsync(request);
                var value = body is JsonValue jv ? jv.ToString() : body is JsonObject o ? o.Select(p => p.Value?.ToString()).FirstOrDefault() : null;
                return Auth(request, store, session => SelfOnly(store, session, userId, u => set(u, value)));
            });
        }
        v1.MapPut("/users/{userId}/password", async (HttpRequest request, string userId) =>
        {
            var body = await BodyAsync(request);
            // The raw call sends a one-element array, the generated one an object.
            var change = body as JsonObject ?? (body as JsonArray)?.FirstOrDefault() as JsonObject;
            return Auth(request, store, session =>
            {
                var user = UserOf(store, session, userId);
                if (user == null || user.UserId != session.UserId) return Forbidden();
                if (Str(change, "OldPassword") != user.Password || string.IsNullOrEmpty(Str(change, "NewPassword"))) return Results.BadRequest();
                user.Password = Str(change, "NewPassword");
                return Ok();
            });
        });
    }

    private static object SelfOnly(Store store, Session session, string userId, Action<User> change)
    {
        var user = UserOf(store, session, userId);
        if (user == null || user.UserId != session.UserId) return Forbidden();
        change(user);
        return Ok();
    }

    private static bool Matches(string name, HttpRequest request)
    {
        var term = request.Query.Where(q => q.Key.Contains("search", StringComparison.OrdinalIgnoreCase)).Select(q => q.Value.FirstOrDefault()).FirstOrDefault();
        return string.IsNullOrWhiteSpace(term) || (name ?? "").Contains(term.Trim(), StringComparison.OrdinalIgnoreCase);
    }

    private static object Page<T>(IEnumerable<T> items, HttpRequest request)
    {
        var all = items.ToList();
        var size = QInt(request, "pageSize", 0);
        var number = Math.Max(1, QInt(request, "pageNumber", 1));
        var page = size > 0 ? all.Skip((number - 1) * size).Take(size).ToList() : all;
        return new { Items = page, TotalCount = all.Count, PageNumber = number, PageSize = size > 0 ? size : all.Count };
    }

    private static object UserDetails(Store store, User user)
    {
        var residences = store.Data.Zones.Where(z => z.Residents.Contains(user.UserId)).ToList();
        return new
        {
            user.UserId,
            user.Name,
            user.Username,
            user.EmailAddress,
            user.LanguageCode,
            user.PhoneNumber,
            user.BillingAddress,
            Residences = residences.Select(z => new { z.ZoneId, z.SiteId, z.Name }).ToList(),
            Relatives = user.Relatives.Select(r => store.FindUser(r.UserId) is { } u
                ? new { u.UserId, u.Name, Email = u.EmailAddress, Phone = u.PhoneNumber, r.Relation, SiteId = u.Sites.FirstOrDefault()?.SiteId }
                : null).Where(r => r != null).ToList(),
            Epjs = user.EpjIds.Select(e => new { EpjId = e }).ToList(),
            Sites = user.Sites.Select(m => store.FindSite(m.SiteId)).Where(s => s != null).Select(s => new
            {
                s.SiteId,
                s.Code,
                s.Name,
                s.UseGroupLogin,
                Groups = s.Groups.Where(g => user.Sites.First(m => m.SiteId == s.SiteId).Groups.Contains(g.GroupId)).Select(GroupDto).ToList(),
            }).ToList(),
            Groups = user.Sites.SelectMany(m => store.FindSite(m.SiteId)?.Groups.Where(g => m.Groups.Contains(g.GroupId)) ?? Enumerable.Empty<Group>()).Select(GroupDto).ToList(),
            EquippedDevices = store.Data.Devices.Where(d => d.EquippedByUserId == user.UserId)
                .Select(d => new { d.DeviceId, d.Name, IsAssignedFromApp = d.EquippedFromApp }).ToList(),
            ProfileImageSmall = (string)null,
        };
    }

    private static object GroupDto(Group g) => new { g.GroupId, g.Name, SiteRole = Enums.N(Enums.SiteRole, g.SiteRole), g.IsExpired };

    private static object Access(List<Group> groups) => new
    {
        ResidentAccess = new { CanLocalize = groups.Any(g => g.CanLocalize) },
        EmployeeAccess = new { CanLocalize = groups.Any(g => g.CanLocalize), CanList = groups.Any(g => g.CanList), CanEquipTrackers = groups.Any(g => g.CanEquipTrackers) },
    };

    private static object MySite(Store store, Session session)
    {
        var site = store.SessionSite(session);
        if (site == null) return NotFound();
        var groups = store.SessionGroups(session);
        var primary = store.Data.Zones.FirstOrDefault(z => z.SiteId == site.SiteId && z.PresentUsers.Contains(session.UserId))
                      ?? store.Data.Zones.FirstOrDefault(z => z.SiteId == site.SiteId && z.ParentZoneId == null);
        return new
        {
            site.SiteId,
            SiteName = site.Name,
            site.Code,
            PrimaryZone = primary == null ? null : ZoneInfo(primary),
            Access = Access(groups),
            Reporting = new { ReportGeoPosition = groups.Any(g => g.ReportGeoPosition) },
        };
    }

    private static object Availability(User user)
    {
        var now = DateTime.UtcNow;
        var away = user.Availability != "Available" && (user.AvailableToUtc == null || user.AvailableToUtc > now) && (user.AvailableFromUtc == null || user.AvailableFromUtc <= now);
        return new
        {
            user.UserId,
            IsCurrentlyAvailable = !away,
            AvailabilitySettings = new { Availability = Enums.N(Enums.Availability, user.Availability), FromUtc = user.AvailableFromUtc, ToUtc = user.AvailableToUtc },
        };
    }

    private static List<object> CallOptions(Store store, Guid ownerId) =>
        store.Data.CallOptions.Where(c => c.OwnerId == ownerId).Select(c => (object)new
        {
            c.Name,
            Categories = Enums.N(Enums.CallCategory, c.Categories),
            Transport = Enums.N(Enums.AudioVideoTransport, c.Transport),
            Type = Enums.N(Enums.CallConnectType, c.Type),
            c.Number,
            TargetId = c.TargetId ?? c.OwnerId,
            c.TargetCanSendAudio,
            c.TargetCanSendVideo,
        }).ToList();

    private static object IndoorPosition(Store store, string deviceName, Guid zoneId, DateTime? time) => new
    {
        DeviceName = deviceName,
        TimestampUtc = time ?? DateTime.UtcNow,
        ZoneInfo = ZoneChain(store, store.FindZone(zoneId)).Select(z => ZoneInfo(z)).ToList(),
    };

    // ---------------------------------------------------------------- sites and zones

    private static void MapSites(RouteGroupBuilder v1, Store store)
    {
        v1.MapGet("/sites/{siteId}", (HttpRequest request, string siteId) => Auth(request, store, session =>
        {
            var site = SiteOf(store, session, siteId);
            return site == null ? NotFound() : new { site.SiteId, site.Code, site.Name, site.Address };
        }));

        v1.MapGet("/sites/{siteId}/zones", (HttpRequest request, string siteId) => Auth(request, store, session =>
        {
            var site = SiteOf(store, session, siteId);
            if (site == null) return NotFound();
            var types = request.Query.Where(q => q.Key.Contains("type", StringComparison.OrdinalIgnoreCase)).SelectMany(q => q.Value).SelectMany(v => v.Split(',')).Where(v => v != "").ToList();
            var filter = Q(request, "zoneFilter");
            var zones = store.Data.Zones.Where(z => z.SiteId == site.SiteId)
                .Where(z => types.Count == 0 || types.Contains(z.Type, StringComparer.OrdinalIgnoreCase))
                .Where(z => string.IsNullOrEmpty(filter) || (z.Name ?? "").Contains(filter, StringComparison.OrdinalIgnoreCase))
                .Select(z => SiteZone(store, z)).ToList();
            return new { Zones = zones };
        }));

        v1.MapGet("/sites/{siteId}/devices", (HttpRequest request, string siteId) => Auth(request, store, session =>
        {
            var site = SiteOf(store, session, siteId);
            if (site == null) return NotFound();
            var equipment = Q(request, "equipmentFilter");
            var equipped = Q(request, "filterIsEquipped");
            var devices = store.Data.Devices.Where(d => d.SiteId == site.SiteId)
                .Where(d => string.IsNullOrEmpty(equipment) || string.Equals(d.Equipment, equipment, StringComparison.OrdinalIgnoreCase))
                .Where(d => equipped == null || bool.Parse(equipped) == (d.EquippedByUserId != null))
                .Where(d => Matches(d.Name, request))
                .OrderBy(d => d.Name)
                .Select(d => DeviceEntry(store, d)).ToList();
            var size = QInt(request, "pageSize", 0);
            var number = Math.Max(1, QInt(request, "pageNumber", 1));
            return new { Devices = size > 0 ? devices.Skip((number - 1) * size).Take(size).ToList() : devices, TotalCount = devices.Count };
        }));

        v1.MapGet("/sites/{siteId}/journalconfig", (HttpRequest request, string siteId) => Auth(request, store, session =>
        {
            var site = SiteOf(store, session, siteId);
            return site == null ? NotFound() : site.JournalConfig.Select(j => new
            {
                EventType = Enums.N(Enums.AlarmTypeCodes, j.EventType),
                JournalOption = Enums.N(Enums.JournalOption, j.JournalOption),
                JournalCategories = Enums.N(Enums.JournalCategory, j.JournalCategories),
            }).ToList();
        }));

        v1.MapGet("/sites/{siteId}/eventconfig", (HttpRequest request, string siteId) => Auth(request, store, session =>
        {
            var site = SiteOf(store, session, siteId);
            if (site == null) return NotFound();
            return new
            {
                AlarmOpenReasons = site.OpenReasons.Select((r, i) => new { Reason = r, DisplayOrder = i }).ToList(),
                AlarmCloseSolutions = site.CloseSolutions.Select((c, i) => new { Solution = c, DisplayOrder = i }).ToList(),
            };
        }));

        v1.MapGet("/sites/{siteId}/events/history", (HttpRequest request, string siteId) => Auth(request, store, session =>
        {
            var site = SiteOf(store, session, siteId);
            if (site == null) return NotFound();
            var categories = request.Query.Where(q => q.Key.Contains("categor", StringComparison.OrdinalIgnoreCase)).SelectMany(q => q.Value).SelectMany(v => v.Split(',')).Where(v => v != "").ToList();
            var performedBy = request.Query.Where(q => q.Key.Contains("performed", StringComparison.OrdinalIgnoreCase)).Select(q => q.Value.FirstOrDefault()).FirstOrDefault();
            var performer = string.IsNullOrEmpty(performedBy) ? null : UserOf(store, session, performedBy);
            var zone = Q(request, "zone");
            var eventTypes = request.Query["eventTypes"].SelectMany(v => v.Split(',')).Where(v => v != "").ToList();
            var events = store.Data.Events.Where(e => e.SiteId == site.SiteId)
                .Where(e => categories.Count == 0 || categories.Contains(e.Category, StringComparer.OrdinalIgnoreCase) || categories.Contains(e.Category == "Alert" ? "1" : "0"))
                .Where(e => performer == null || e.History.Any(h => h.UserId == performer.UserId) || e.Journals.Any(j => j.CreatedByUserId == performer.UserId))
                .Where(e => eventTypes.Count == 0 || eventTypes.Contains(e.TypeCode, StringComparer.OrdinalIgnoreCase) || eventTypes.Contains(Enums.N(Enums.AlarmTypeCodes, e.TypeCode).ToString()))
                .Where(e => string.IsNullOrEmpty(zone) || e.ZoneId.ToString() == zone || ZoneChain(store, store.FindZone(e.ZoneId)).Any(z => z.ZoneId.ToString() == zone))
                .OrderByDescending(e => e.ChangedUtc)
                .Select(e => HistoricEvent(store, e));
            return Page(events, request);
        }));
    }

    private static void MapZones(RouteGroupBuilder v1, Store store)
    {
        v1.MapGet("/zones/{zoneId:guid}", (HttpRequest request, Guid zoneId) => Auth(request, store, session =>
        {
            var zone = store.FindZone(zoneId);
            if (zone == null) return NotFound();
            var parents = ZoneChain(store, zone).Skip(1).ToList();
            return new
            {
                zone.ZoneId,
                zone.SiteId,
                zone.Name,
                Title = zone.Title ?? zone.Name,
                Type = Enums.N(Enums.ZoneType, zone.Type),
                SubType = Enums.N(Enums.ZoneSubType, zone.SubType),
                zone.Information,
                zone.ParentZoneId,
                zone.Address,
                Parents = parents.Select(z => ZoneInfo(z)).ToList(),
                ParentAddress = zone.Address ?? parents.Select(p => p.Address).FirstOrDefault(a => a != null),
                State = new { zone.CanSetPresent, Present = zone.PresentUsers.Count > 0, PresentUsers = zone.PresentUsers.Select(u => UserRef(store, u)).ToList() },
                Residents = zone.Residents.Select(u => UserRef(store, u)).ToList(),
            };
        }));

        v1.MapGet("/zones/{zoneId:guid}/residents", (HttpRequest request, Guid zoneId) => Auth(request, store, _ =>
        {
            var zone = store.FindZone(zoneId);
            if (zone == null) return NotFound();
            return zone.Residents.Select(id => store.FindUser(id)).Where(u => u != null)
                .Select(u => new { u.UserId, u.Name, u.Username, u.PhoneNumber, Role = "Owner" }).ToList();
        }));

        v1.MapGet("/zones/{zoneId:guid}/calloptions", (HttpRequest request, Guid zoneId) => Auth(request, store, _ =>
            store.FindZone(zoneId) == null ? NotFound() : CallOptions(store, zoneId)));

        v1.MapGet("/zones/{zoneId:guid}/displayinformation", (HttpRequest request, Guid zoneId) => Auth(request, store, _ =>
        {
            var zone = store.FindZone(zoneId);
            return zone == null ? NotFound() : Results.Json(zone.DisplayInformation ?? zone.Information ?? "");
        }));

        v1.MapGet("/zones/{zoneId:guid}/image", (HttpRequest request, Guid zoneId) => Auth(request, store, _ => NotFound()));

        // Marks the signed-in user present in (or gone from) a room.
        v1.MapPut("/zones/{zoneId:guid}/present", async (HttpRequest request, Guid zoneId) =>
        {
            var body = await BodyAsync(request);
            return Auth(request, store, session => SetPresent(store, session, zoneId, Present(body, request)));
        });
        v1.MapPut("/zones/{zoneId:guid}/state", async (HttpRequest request, Guid zoneId) =>
        {
            var body = await BodyAsync(request);
            return Auth(request, store, session => SetPresent(store, session, zoneId, Present(body, request)));
        });
    }

    private static bool Present(JsonNode body, HttpRequest request)
    {
        if (bool.TryParse(Q(request, "present"), out var q)) return q;
        if (body is JsonValue v && v.TryGetValue<bool>(out var b)) return b;
        return Get(body as JsonObject, "Present") is JsonValue p && p.TryGetValue<bool>(out b) && b;
    }

    private static object SetPresent(Store store, Session session, Guid zoneId, bool present)
    {
        var zone = store.FindZone(zoneId);
        if (zone == null) return NotFound();
        if (present && !zone.CanSetPresent) return Results.BadRequest();
        zone.PresentUsers.Remove(session.UserId);
        if (present) zone.PresentUsers.Add(session.UserId);
        var user = store.FindUser(session.UserId);
        if (user != null && present)
        {
            user.PositionZoneId = zone.ZoneId;
            user.PositionTimestampUtc = DateTime.UtcNow;
        }
        return new { zone.CanSetPresent, Present = zone.PresentUsers.Count > 0 };
    }

    private static IEnumerable<Zone> ZoneChain(Store store, Zone zone)
    {
        for (var z = zone; z != null; z = z.ParentZoneId == null ? null : store.FindZone(z.ParentZoneId.Value))
            yield return z;
    }

    private static object ZoneInfo(Zone z) => new { z.ZoneId, z.Name, Title = z.Title ?? z.Name, Type = Enums.N(Enums.ZoneType, z.Type), SubType = Enums.N(Enums.ZoneSubType, z.SubType), z.Information, z.ParentZoneId };

    private static object UserRef(Store store, Guid id) => store.FindUser(id) is { } u ? new { u.UserId, u.Name } : new { UserId = id, Name = (string)null };

    private static object SiteZone(Store store, Zone z) => new
    {
        z.ZoneId,
        z.SiteId,
        z.Name,
        Title = z.Title ?? z.Name,
        Type = Enums.N(Enums.ZoneType, z.Type),
        SubType = Enums.N(Enums.ZoneSubType, z.SubType),
        z.ParentZoneId,
        z.Information,
        Residents = z.Residents.Select(id => store.FindUser(id)).Where(u => u != null).Select(u => new
        {
            u.UserId,
            u.Name,
            EpjInfo = new { EpjId = u.EpjIds.FirstOrDefault() },
        }).ToList(),
        Present = z.PresentUsers.Count > 0,
    };

    // ---------------------------------------------------------------- devices

    private static void MapDevices(RouteGroupBuilder v1, Store store)
    {
        v1.MapGet("/devices/{deviceId:guid}", (HttpRequest request, Guid deviceId) => Auth(request, store, _ =>
        {
            var d = store.FindDevice(deviceId);
            if (d == null) return NotFound();
            var zone = d.PositionZoneId ?? d.ZoneId;
            return new
            {
                d.DeviceId,
                d.Name,
                Type = Enums.N(Enums.DeviceType, d.Type),
                Serial = d.SerialNumber,
                EquippedByUser = d.EquippedByUserId == null ? null : UserRef(store, d.EquippedByUserId.Value),
                Zone = zone == null || store.FindZone(zone.Value) == null ? null : ZoneInfo(store.FindZone(zone.Value)),
            };
        }));

        v1.MapPut("/devices/{deviceId:guid}/users/{userId}", (HttpRequest request, Guid deviceId, string userId) => Auth(request, store, session =>
        {
            var d = store.FindDevice(deviceId);
            var user = UserOf(store, session, userId);
            if (d == null || user == null) return NotFound();
            var allowReassign = bool.TryParse(Q(request, "allowReassign"), out var a) && a;
            if (d.EquippedByUserId != null && d.EquippedByUserId != user.UserId && !allowReassign) return Results.Conflict();
            d.EquippedByUserId = user.UserId;
            d.EquippedFromApp = user.UserId == session.UserId;
            return Ok();
        }));

        v1.MapDelete("/devices/{deviceId:guid}/users/{userId}", (HttpRequest request, Guid deviceId, string userId) => Auth(request, store, session =>
        {
            var d = store.FindDevice(deviceId);
            var user = UserOf(store, session, userId);
            if (d == null || user == null || d.EquippedByUserId != user.UserId) return NotFound();
            d.EquippedByUserId = null;
            d.EquippedFromApp = false;
            return Ok();
        }));

        IResult DevicePosition(HttpRequest request, Guid deviceId) => Auth(request, store, _ =>
        {
            var d = store.FindDevice(deviceId);
            if (d == null) return NotFound();
            var zone = d.PositionZoneId ?? d.ZoneId;
            return new
            {
                d.DeviceId,
                DeviceIndoorPosition = zone == null ? null : IndoorPosition(store, d.Name, zone.Value, d.PositionTimestampUtc),
                NewTrackingPositionAvailableIn = (string)null,
            };
        });
        v1.MapGet("/devices/{deviceId:guid}/indoorposition", DevicePosition);
        v1.MapGet("/devices/{deviceId:guid}/sites/{siteId}/indoorposition", (HttpRequest request, Guid deviceId) => DevicePosition(request, deviceId));
    }

    private static object DeviceEntry(Store store, Device d) => new
    {
        d.DeviceId,
        d.Name,
        Serial = d.SerialNumber,
        Type = Enums.N(Enums.DeviceType, d.Type),
        d.ZoneId,
        EquippedByUsers = d.EquippedByUserId == null ? new List<object>() : new List<object> { UserRef(store, d.EquippedByUserId.Value) },
        AttachedUsers = d.EquippedByUserId == null ? new List<object>() : new List<object> { UserRef(store, d.EquippedByUserId.Value) },
    };

    // ---------------------------------------------------------------- events (alarms)

    private static void MapEvents(RouteGroupBuilder v1, Store store)
    {
        v1.MapGet("/events/active", (HttpRequest request) => Auth(request, store, session =>
        {
            var site = store.SessionSite(session);
            var active = store.Data.Events.Where(e => e.Active && (site == null || e.SiteId == site.SiteId)).OrderBy(e => e.CreatedUtc).ToList();
            return new
            {
                Alarms = active.Where(e => e.Category != "Alert").Select(e => AlarmEntry(store, session, e)).ToList(),
                Alerts = active.Where(e => e.Category == "Alert").Select(e => AlarmEntry(store, session, e)).ToList(),
            };
        }));

        v1.MapGet("/events/{eventId:guid}", (HttpRequest request, Guid eventId) => Auth(request, store, session =>
        {
            var e = store.FindEvent(eventId);
            return e == null ? NotFound() : EventDetails(store, session, e);
        }));

        v1.MapGet("/events/{eventId:guid}/rulesdescription", (HttpRequest request, Guid eventId) => Auth(request, store, _ =>
        {
            var e = store.FindEvent(eventId);
            if (e == null) return NotFound();
            var zone = store.FindZone(e.ZoneId);
            return new { Summary = e.RulesSummary ?? $"{e.TypeCode} in {zone?.Name}: sent to every employee on duty at the site; the first to accept handles it." };
        }));

        v1.MapPut("/events/{eventId:guid}/accepted", async (HttpRequest request, Guid eventId) =>
        {
            var body = await BodyAsync(request);
            return Auth(request, store, session => Accept(store, session, eventId, Accepted(body, request)));
        });

        v1.MapPut("/events/{eventId:guid}", async (HttpRequest request, Guid eventId) =>
        {
            var body = await BodyAsync(request) as JsonObject;
            return Auth(request, store, session => UpdateEvent(store, session, eventId, body));
        });
        v1.MapPatch("/events/{eventId:guid}", async (HttpRequest request, Guid eventId) =>
        {
            var body = await BodyAsync(request) as JsonObject;
            return Auth(request, store, session => UpdateEvent(store, session, eventId, body));
        });

        v1.MapPost("/events/{eventId:guid}/journal", async (HttpRequest request, Guid eventId) =>
        {
            var body = await BodyAsync(request) as JsonObject;
            return Auth(request, store, session =>
            {
                var e = store.FindEvent(eventId);
                if (e == null) return NotFound();
                var residentId = Guid.TryParse(Str(body, "UserId") ?? Str(body, "ResidentUserId"), out var r) ? r : (Guid?)null;
                // An entry about a resident goes to the resident's care record, which needs an EPJ id.
                if (residentId != null && store.FindUser(residentId.Value) is { } resident && resident.EpjIds.Count == 0)
                    return Results.BadRequest(new { Message = "User not connected to EPR" });
                var entry = new JournalEntry
                {
                    JournalId = Guid.NewGuid(),
                    CreatedByUserId = session.UserId,
                    ResidentUserId = residentId,
                    Category = Enums.Name(Enums.JournalCategory, Get(body, "JournalCategory") ?? Get(body, "Category")),
                    Text = Str(body, "Text") ?? Str(body, "Description") ?? Str(body, "Comment"),
                    CreatedTimeUtc = DateTime.UtcNow,
                };
                e.Journals.Add(entry);
                return Results.Json(JournalDto(store, entry));
            });
        });

        v1.MapGet("/events/{eventId:guid}/attachments/{attachmentId}", (HttpRequest request, Guid eventId, string attachmentId) => Auth(request, store, _ =>
        {
            var attachment = store.FindEvent(eventId)?.Attachments.FirstOrDefault(a => a.AttachmentId.ToString() == attachmentId);
            return attachment == null ? NotFound() : Results.Bytes(Convert.FromBase64String(attachment.Content), attachment.ContentType);
        }));

        v1.MapPost("/events/{eventId:guid}/phonecallback", async (HttpRequest request, Guid eventId) =>
        {
            var body = await BodyAsync(request);
            return Auth(request, store, session =>
            {
                var e = store.FindEvent(eventId);
                if (e == null) return NotFound();
                store.Changed(e, null, session.UserId, "phone callback " + body?.ToString());
                return Ok();
            });
        });
    }

    private static bool Accepted(JsonNode body, HttpRequest request)
    {
        if (bool.TryParse(Q(request, "accepted"), out var q)) return q;
        if (body is JsonValue v && v.TryGetValue<bool>(out var b)) return b;
        var o = body as JsonObject;
        foreach (var name in new[] { "Accepted", "IsAccepted", "Accept" })
            if (Get(o, name) is JsonValue p && p.TryGetValue<bool>(out b)) return b;
        return true;
    }

    /// <summary>Accepts (takes) or rejects an alarm for the signed-in user.</summary>
    private static object Accept(Store store, Session session, Guid eventId, bool accept)
    {
        var e = store.FindEvent(eventId);
        if (e == null) return NotFound();
        if (!e.Active) return Results.Conflict();
        if (accept && e.AcceptedByUserId != null && e.AcceptedByUserId != session.UserId) return Results.Conflict();
        var status = e.ResponseStatus.FirstOrDefault(s => s.UserId == session.UserId);
        if (status == null) e.ResponseStatus.Add(status = new ResponseStatusItem { UserId = session.UserId });
        if (accept)
        {
            e.AcceptedByUserId = session.UserId;
            e.AcceptedTimeUtc = DateTime.UtcNow;
            status.AcceptedTimeUtc = e.AcceptedTimeUtc;
            status.RejectedTimeUtc = null;
        }
        else
        {
            if (e.AcceptedByUserId == session.UserId)
            {
                e.AcceptedByUserId = null;
                e.AcceptedTimeUtc = null;
            }
            status.RejectedTimeUtc = DateTime.UtcNow;
        }
        store.Changed(e, null, session.UserId, accept ? "accepted" : "rejected");
        return Ok();
    }

    /// <summary>Sets the state of an alarm: Present, Assistance, EmergencyCall, or Inactive/Deactivated (closes it, with reason and solution).</summary>
    private static object UpdateEvent(Store store, Session session, Guid eventId, JsonObject body)
    {
        var e = store.FindEvent(eventId);
        if (e == null) return NotFound();
        if (!e.Active) return Results.Conflict();
        var state = Enums.Name(Enums.AlarmStateCodes, Get(body, "StateCode") ?? Get(body, "State") ?? Get(body, "Status") ?? Get(body, "StatusCode"));
        if (state == null) return Results.BadRequest();
        var comment = Str(body, "Comment");
        e.OpenReason = Get(body, "OpenReason")?.ToString() ?? e.OpenReason;
        e.CloseSolution = Get(body, "CloseSolution")?.ToString() ?? e.CloseSolution;
        if (state is "Inactive" or "Deactivated")
        {
            store.Close(e, session.UserId, string.IsNullOrEmpty(comment) ? "deactivated" : comment);
        }
        else
        {
            if (state == "Present")
            {
                var zone = store.FindZone(e.ZoneId);
                if (zone != null && !zone.PresentUsers.Contains(session.UserId)) zone.PresentUsers.Add(session.UserId);
            }
            if (e.AcceptedByUserId == null)
            {
                e.AcceptedByUserId = session.UserId;
                e.AcceptedTimeUtc = DateTime.UtcNow;
            }
            store.Changed(e, state, session.UserId, comment ?? state);
        }
        return Ok();
    }

    private static object AlarmEntry(Store store, Session session, Alarm e)
    {
        var zone = store.FindZone(e.ZoneId);
        var device = e.DeviceId == null ? null : store.FindDevice(e.DeviceId.Value);
        var accepter = e.AcceptedByUserId == null ? null : store.FindUser(e.AcceptedByUserId.Value);
        var mine = e.AcceptedByUserId == null || e.AcceptedByUserId == session.UserId;
        return new
        {
            Id = e.EventId,
            e.EventId,
            e.EventLogId,
            TypeCode = Enums.N(Enums.AlarmTypeCodes, e.TypeCode),
            StateCode = Enums.N(Enums.AlarmStateCodes, e.StateCode),
            e.Category,
            IsActive = e.Active,
            DisplayName = zone?.Title ?? zone?.Name,
            e.ZoneId,
            ZoneInfo = ZoneChain(store, zone).Select(z => ZoneInfo(z)).ToList(),
            e.DeviceId,
            DeviceName = device?.Name,
            ControllerName = (string)null,
            Users = e.Users.Select(u => UserRef(store, u)).ToList(),
            ResidentsInfo = (zone?.Residents ?? new List<Guid>()).Select(u => UserRef(store, u)).ToList(),
            AcceptedBy = accepter?.Name,
            AcceptedByUserId = e.AcceptedByUserId,
            e.AcceptedTimeUtc,
            CanAcceptReject = mine,
            CanDeactivate = mine,
            Assignments = (object)null,
            TriggerPosition = e.Latitude == null ? null : new { Latitude = e.Latitude.Value, Longitude = e.Longitude ?? 0 },
            CreatedTimeUtc = e.CreatedUtc,
            ChangedTimeUtc = e.ChangedUtc,
            CallOptions = CallOptions(store, e.ZoneId),
        };
    }

    private static object EventDetails(Store store, Session session, Alarm e)
    {
        var groups = store.SessionGroups(session);
        return new
        {
            BasicInfo = AlarmEntry(store, session, e),
            Id = e.EventId,
            e.EventId,
            TypeCode = Enums.N(Enums.AlarmTypeCodes, e.TypeCode),
            StateCode = Enums.N(Enums.AlarmStateCodes, e.StateCode),
            IsActive = e.Active,
            Attachments = e.Attachments.Select(a => new { a.AttachmentId, a.Name, a.TimestampUtc }).ToList(),
            Descriptions = e.Descriptions,
            ResponseStatus = e.ResponseStatus.Select(s => new { s.UserId, Name = store.FindUser(s.UserId)?.Name, s.AcceptedTimeUtc, s.RejectedTimeUtc }).ToList(),
            Rights = new
            {
                CanRejectWithoutAccept = groups.Any(g => g.CanRejectWithoutAccept),
                ManageEventStatuses = Enums.N(Enums.AlarmStateCodes, groups.SelectMany(g => g.ManageEventStatuses).Distinct()),
            },
            PositionHistory = e.Latitude == null ? new List<object>() : new List<object>
            {
                new { GpsLocation = new { Latitude = e.Latitude.Value, Longitude = e.Longitude ?? 0 }, TimestampUtc = e.CreatedUtc },
            },
            Journals = e.Journals.Select(j => JournalDto(store, j)).ToList(),
            History = e.History.Select(h => new { h.TimestampUtc, StateCode = Enums.N(Enums.AlarmStateCodes, h.StateCode), h.UserId, h.Text }).ToList(),
            OpenReason = e.OpenReason,
            CloseSolution = e.CloseSolution,
        };
    }

    private static object JournalDto(Store store, JournalEntry j) => new
    {
        j.JournalId,
        JournalCategory = Enums.N(Enums.JournalCategory, j.Category),
        j.Text,
        CreatedTimeUtc = j.CreatedTimeUtc,
        CreatedTimeUtcUtc = j.CreatedTimeUtc,
        CreatedByUser = UserRef(store, j.CreatedByUserId),
        ResidentUser = j.ResidentUserId == null ? null : UserRef(store, j.ResidentUserId.Value),
    };

    private static object HistoricEvent(Store store, Alarm e)
    {
        var zone = store.FindZone(e.ZoneId);
        var device = e.DeviceId == null ? null : store.FindDevice(e.DeviceId.Value);
        var last = e.History.LastOrDefault();
        return new
        {
            e.EventId,
            EventType = Enums.N(Enums.AlarmTypeCodes, e.TypeCode),
            e.Category,
            CreatedTimeUtc = e.CreatedUtc,
            IsActive = e.Active,
            DeviceInfo = device == null ? null : new { device.DeviceId, device.Name },
            ControllerInfo = (object)null,
            LastEntry = new
            {
                TimestampUtc = last?.TimestampUtc ?? e.ChangedUtc,
                StateCode = Enums.N(Enums.AlarmStateCodes, e.StateCode),
                AcceptedByUser = e.AcceptedByUserId == null ? null : UserRef(store, e.AcceptedByUserId.Value),
                PerformedByUser = last?.UserId == null ? null : UserRef(store, last.UserId.Value),
                AssignedByUser = (object)null,
                AssignedToUsers = new List<object>(),
                DeviceAssociatedUsers = device?.EquippedByUserId == null ? new List<object>() : new List<object> { UserRef(store, device.EquippedByUserId.Value) },
                ResidenceUsers = e.Users.Select(u => UserRef(store, u)).ToList(),
                DisplayInfo = new { Title = zone?.Title ?? zone?.Name },
                Zones = ZoneChain(store, zone).Select(z => ZoneInfo(z)).ToList(),
                OpenReason = e.OpenReason,
                CloseSolution = e.CloseSolution,
            },
            JournalCount = e.Journals.Count,
        };
    }

    // ---------------------------------------------------------------- clients (this device)

    private static void MapClients(RouteGroupBuilder v1, Store store)
    {
        Session ClientOf(Session session, string clientId) =>
            clientId == Self || clientId == session.ClientId.ToString() ? session : null;

        async Task<IResult> UpdateClient(HttpRequest request, string clientId)
        {
            var body = await BodyAsync(request) as JsonObject;
            return Auth(request, store, session =>
            {
                var client = ClientOf(session, clientId);
                if (client == null) return NotFound();
                client.DeviceName = Str(body, "Name") ?? client.DeviceName;
                client.PhoneNumber = Str(body, "PhoneNumber") ?? client.PhoneNumber;
                store.SaveSessions();
                return Ok();
            });
        }
        v1.MapPut("/clients/{clientId}", UpdateClient);
        v1.MapPatch("/clients/{clientId}", UpdateClient);

        v1.MapGet("/clients/{clientId}", (HttpRequest request, string clientId) => Auth(request, store, session =>
        {
            var client = ClientOf(session, clientId);
            if (client == null) return NotFound();
            return new
            {
                client.ClientId,
                Name = client.DeviceName,
                client.PhoneNumber,
                client.ClientType,
                client.SiteId,
                ZoneId = store.Data.Zones.FirstOrDefault(z => z.PresentUsers.Contains(client.UserId))?.ZoneId ?? Guid.Empty,
                WallPanelConfig = (object)null,
            };
        }));

        v1.MapPut("/clients/{clientId}/siteselection", async (HttpRequest request, string clientId) =>
        {
            var body = await BodyAsync(request) as JsonObject;
            return Auth(request, store, session =>
            {
                var client = ClientOf(session, clientId);
                if (client == null) return NotFound();
                var user = store.FindUser(client.UserId);
                var siteId = Guid.TryParse(Str(body, "SiteId"), out var s) ? s : (Guid?)null;
                var groups = (Get(body, "SelectedUserGroups") as JsonArray)?.Select(n => Guid.TryParse(n?.ToString(), out var g) ? g : Guid.Empty).Where(g => g != Guid.Empty).ToList() ?? new List<Guid>();
                var member = siteId == null ? null : user.Sites.FirstOrDefault(m => m.SiteId == siteId);
                if (siteId != null && member == null) return Forbidden();
                if (groups.Any(g => member == null || !member.Groups.Contains(g))) return Forbidden();
                client.SiteId = siteId ?? client.SiteId;
                client.SelectedGroups = groups;
                store.SaveSessions();
                return Ok();
            });
        });

        v1.MapPut("/clients/{clientId}/pushnotification", async (HttpRequest request, string clientId) =>
        {
            var body = await BodyAsync(request);
            return Auth(request, store, session =>
            {
                var client = ClientOf(session, clientId);
                if (client == null) return NotFound();
                // Raw form [{op, path: handle}], generated form [{PushChannelType, Handle}].
                foreach (var item in (body as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                {
                    var handle = Str(item, "Handle") ?? Str(item, "path");
                    if (!string.IsNullOrEmpty(handle) && !client.PushHandles.Contains(handle)) client.PushHandles.Add(handle);
                }
                store.SaveSessions();
                return Ok();
            });
        });

        v1.MapGet("/clients/{clientId}/configuration", (HttpRequest request, string clientId) => Auth(request, store, session =>
        {
            if (ClientOf(session, clientId) == null) return NotFound();
            return new
            {
                UpdateMode = (string)null,
                PushNotificationConfig = (object)null,
                AlarmConfig = (object)null,
                SipServerConfig = new { Enabled = store.Data.Server.SipEnabled },
                TelemetryConfig = (object)null,
            };
        }));

        v1.MapGet("/clients/{clientId}/softwareupdate", (HttpRequest request, string clientId) => Auth(request, store, _ => null));

        v1.MapPost("/clients/{clientId}/sip", (HttpRequest request, string clientId) => Auth(request, store, session =>
        {
            var client = ClientOf(session, clientId);
            if (client == null) return NotFound();
            if (!store.Data.Server.SipEnabled) return Results.BadRequest();
            client.SipDeviceId ??= "sip" + client.ClientId.ToString("N").Substring(0, 10);
            client.SipDevicePassword ??= Store.NewSecret();
            store.SaveSessions();
            return new
            {
                DeviceName = client.DeviceName ?? client.SipDeviceId,
                DeviceSecret = client.SipDevicePassword,
                client.SipDeviceId,
                client.SipDevicePassword,
                SipServerHost = store.Host,
                SipServerPort = 5060,
                Transport = 0,
            };
        }));

        v1.MapDelete("/clients/{clientId}/sip", (HttpRequest request, string clientId) => Auth(request, store, session =>
        {
            var client = ClientOf(session, clientId);
            if (client == null) return NotFound();
            client.SipDeviceId = null;
            client.SipDevicePassword = null;
            store.SaveSessions();
            return Ok();
        }));

        foreach (var (path, kind) in new[] { ("log", "log"), ("telemetry/trace", "trace"), ("telemetry/event", "event"), ("telemetry/pageview", "pageview"), ("eventreceived", "eventreceived"), ("status", "status") })
        {
            v1.MapPost("/clients/{clientId}/" + path, async (HttpRequest request, string clientId) =>
            {
                var body = await BodyAsync(request);
                return Auth(request, store, session =>
                {
                    var client = ClientOf(session, clientId);
                    if (client == null) return NotFound();
                    if (kind == "status") { client.LastStatus = body?.DeepClone(); store.SaveSessions(); }
                    client.Log.Add(new LogItem { TimestampUtc = DateTime.UtcNow, Kind = kind, Text = body?.ToJsonString() });
                    return Ok();
                });
            });
        }
    }

    // ---------------------------------------------------------------- calls

    private static void MapCalls(RouteGroupBuilder v1, Store store)
    {
        v1.MapPost("/calls", async (HttpRequest request) =>
        {
            var body = await BodyAsync(request) as JsonObject;
            return Auth(request, store, session =>
            {
                var callId = Guid.NewGuid();
                session.Log.Add(new LogItem { TimestampUtc = DateTime.UtcNow, Kind = "call " + callId, Text = body?.ToJsonString() });
                var transport = Enums.Name(Enums.AudioVideoTransport, body?["Transport"]);
                return new { CallId = callId, CallStreamUrl = transport == "Http" ? $"https://{request.Host}/stub/calls/{callId}/stream" : null };
            });
        });

        v1.MapDelete("/calls/{callId:guid}", (HttpRequest request, Guid callId) => Auth(request, store, session =>
        {
            var started = session.Log.Any(l => l.Kind == "call " + callId);
            if (!started) return NotFound();
            session.Log.Add(new LogItem { TimestampUtc = DateTime.UtcNow, Kind = "call " + callId, Text = "ended" });
            return Ok();
        }));

        v1.MapPost("/sipcalls", async (HttpRequest request) =>
        {
            var body = await BodyAsync(request) as JsonObject;
            return Auth(request, store, session =>
            {
                session.Log.Add(new LogItem { TimestampUtc = DateTime.UtcNow, Kind = "sipcall", Text = body?.ToJsonString() });
                return body ?? new JsonObject();
            });
        });
    }

    // ---------------------------------------------------------------- JSON helpers

    private static DateTime? Date(JsonObject o, string name) =>
        DateTime.TryParse(Str(o, name), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out var d) ? d : null;
}
