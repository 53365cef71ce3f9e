// Stands in for what the real system gets from outside the app: residents' alarm devices (/stub/alarms), the sign-in provider's pages (/stub/oidc), and a view of the state for tests (/stub/state).
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using static StubServer.Dorvovo;

namespace StubServer;

public static class StubEndpoints
{
    public static void Map(WebApplication app, Store store)
    {
        var stub = app.MapGroup("/stub");

        // Raises an alarm in a zone: {zoneId, typeCode, stateCode?, category?, deviceId?, description?}.
        stub.MapPost("/alarms", async (HttpRequest request) =>
        {
            var body = await JsonNode.ParseAsync(request.Body) as JsonObject;
            Zone zone;
            lock (store.Sync)
                zone = Guid.TryParse(Str(body, "zoneId"), out var zoneId) ? store.FindZone(zoneId) : null;
            if (zone == null) return Results.NotFound(new { error = "unknown zoneId" });
            var deviceId = Guid.TryParse(Str(body, "deviceId"), out var d) ? d : (Guid?)null;
            var alarm = store.RaiseAlarm(zone, Str(body, "typeCode") ?? "GeneralAlarm", Str(body, "stateCode"), Str(body, "category"), deviceId, Str(body, "description"));
            return Results.Json(new { alarm.EventId, alarm.EventLogId, alarm.ZoneId, alarm.TypeCode, alarm.StateCode, alarm.Category, NudgedClients = store.Traffic?.ConnectedCount ?? 0 });
        });

        // Closes an alarm as the alarm device would when reset there.
        stub.MapPost("/alarms/{eventId:guid}/close", (Guid eventId) =>
        {
            Alarm alarm;
            lock (store.Sync)
                alarm = store.FindEvent(eventId);
            if (alarm == null) return Results.NotFound();
            if (alarm.Active) store.Close(alarm, null, "closed at the device");
            return Results.Json(new { alarm.EventId, alarm.Active, alarm.StateCode });
        });

        // Moves a tracker (or a user) to a zone, as the positioning system would report.
        stub.MapPost("/positions", async (HttpRequest request) =>
        {
            var body = await JsonNode.ParseAsync(request.Body) as JsonObject;
            lock (store.Sync)
            {
                var zone = Guid.TryParse(Str(body, "zoneId"), out var z) ? store.FindZone(z) : null;
                var id = Guid.TryParse(Str(body, "deviceId") ?? Str(body, "userId"), out var g) ? g : Guid.Empty;
                if (zone == null) return Results.NotFound();
                if (store.FindDevice(id) is { } device) { device.PositionZoneId = zone.ZoneId; device.PositionTimestampUtc = DateTime.UtcNow; }
                else if (store.FindUser(id) is { } user) { user.PositionZoneId = zone.ZoneId; user.PositionTimestampUtc = DateTime.UtcNow; }
                else return Results.NotFound();
                return Results.Ok();
            }
        });

        stub.MapGet("/state", () =>
        {
            lock (store.Sync)
            {
                var state = new
                {
                    store.Data,
                    Sessions = store.Sessions.Select(s => new { s.TokenId, s.ClientId, s.UserId, s.SiteId, s.SelectedGroups, s.ClientType, s.DeviceName, s.PhoneNumber, s.PushHandles, s.LastStatus, s.Log }),
                    TrafficClients = store.Traffic?.ConnectedCount ?? 0,
                };
                return Results.Content(JsonSerializer.Serialize(state, Store.Json), "application/json");
            }
        });

        // The sign-in provider: started from StartAuthorizeUrl; with user (and password when the
        // provider asks for one) it signs in and redirects to the app's callback with the token.
        stub.MapGet("/oidc/authorize", (HttpRequest request) => SignIn(store, request.Query["state"], request.Query["user"], request.Query["password"]));
        stub.MapPost("/oidc/authorize", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            return SignIn(store, form["state"], form["user"], form["password"]);
        });

        stub.MapGet("/oidc/logout", (HttpRequest request) =>
        {
            var redirect = request.Query["redirect_uri"].ToString();
            if (string.IsNullOrEmpty(redirect)) return Results.Content("<html><body>Signed out.</body></html>", "text/html");
            return Results.Redirect(redirect + (redirect.Contains('?') ? "&" : "?") + "state=" + Uri.EscapeDataString(request.Query["state"].ToString()));
        });
    }

    private static IResult SignIn(Store store, string state, string userName, string password)
    {
        PendingSignIn pending;
        lock (store.Sync)
            store.PendingSignIns.TryGetValue(state ?? "", out pending);
        if (pending == null)
            return Results.BadRequest("unknown or used state");

        User user;
        lock (store.Sync)
        {
            var provider = store.Data.Server.OidcProviders.First(p => p.ProviderName == pending.ProviderName);
            user = store.Data.Users.FirstOrDefault(u => string.Equals(u.Username, userName, StringComparison.OrdinalIgnoreCase));
            if (string.IsNullOrEmpty(userName) || user == null || (password != null && user.Password != password))
                return Results.Content(Form(state, provider.DisplayName ?? provider.ProviderName, userName != null), "text/html");
            store.PendingSignIns.Remove(state);
        }

        var session = store.CreateSession(user, user.Sites.Count == 1 ? user.Sites[0].SiteId : null, pending.ClientType);
        lock (store.Sync)
        {
            session.DeviceName = pending.DeviceName;
            session.DeviceId = pending.DeviceId;
            // The app URL-decodes the value once more after the callback has been parsed, which
            // would turn a '+' into a space; a secret whose encoding has no '+' or '/' passes both.
            while (Convert.ToBase64String(Encoding.UTF8.GetBytes(session.TokenId + ":" + session.Secret)).IndexOfAny(new[] { '+', '/' }) >= 0)
                session.Secret = Store.NewSecret();
        }
        var token = Convert.ToBase64String(Encoding.UTF8.GetBytes(session.TokenId + ":" + session.Secret));
        var separator = pending.RedirectUri.Contains('?') ? "&" : "?";
        return Results.Redirect($"{pending.RedirectUri}{separator}access_token={Uri.EscapeDataString(token)}&state={Uri.EscapeDataString(pending.State)}");
    }

    private static string Form(string state, string provider, bool failed) =>
        "<html><body><h1>" + WebUtility.HtmlEncode(provider) + "</h1>" + (failed ? "<p>Wrong user name or password.</p>" : "") +
        "<form method=\"post\" action=\"/stub/oidc/authorize\"><input type=\"hidden\" name=\"state\" value=\"" + WebUtility.HtmlEncode(state) + "\"/>" +
        "<input name=\"user\" placeholder=\"user name\"/><input name=\"password\" type=\"password\" placeholder=\"password\"/><button type=\"submit\">Sign in</button></form></body></html>";
}
