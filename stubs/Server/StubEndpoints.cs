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

        // Raises an alarm in a zone: {zoneId, typeCode, stateCode?, category?, deviceId?, description?, latitude?, longitude?};
        // latitude and longitude are where a GPS alarm device reports from (default: the zone's own position).
        stub.MapPost("/alarms", async (HttpRequest request) =>
        {
            var body = await JsonNode.ParseAsync(request.Body) as JsonObject;
            Zone zone;
            lock (store.Sync)
                zone = Guid.TryParse(Str(body, "zoneId"), out var zoneId) ? store.FindZone(zoneId) : null;
            if (zone == null) return Results.NotFound(new { error = "unknown zoneId" });
            var deviceId = Guid.TryParse(Str(body, "deviceId"), out var d) ? d : (Guid?)null;
            double? Coordinate(string name) => double.TryParse(Str(body, name), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var c) ? c : null;
            var alarm = store.RaiseAlarm(zone, Str(body, "typeCode") ?? "GeneralAlarm", Str(body, "stateCode"), Str(body, "category"), deviceId, Str(body, "description"), Coordinate("latitude"), Coordinate("longitude"));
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

        // A GPS alarm device reports where it is now: {latitude, longitude}.
        stub.MapPost("/alarms/{eventId:guid}/position", async (Guid eventId, HttpRequest request) =>
        {
            var body = await JsonNode.ParseAsync(request.Body) as JsonObject;
            lock (store.Sync)
            {
                var alarm = store.FindEvent(eventId);
                if (alarm == null) return Results.NotFound();
                alarm.Latitude = double.Parse(Str(body, "latitude"), System.Globalization.CultureInfo.InvariantCulture);
                alarm.Longitude = double.Parse(Str(body, "longitude"), System.Globalization.CultureInfo.InvariantCulture);
                return Results.Ok();
            }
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

        // The camera of a call with HTTP transport (CallStreamUrl of POST /api/v1/calls): an MJPEG stream, a frame a
        // second, until the call is ended (DELETE /api/v1/calls/{callId}) or the viewer goes away.
        stub.MapGet("/calls/{callId:guid}/stream", async (HttpContext context, Guid callId) =>
        {
            Session session;
            lock (store.Sync)
                session = store.Sessions.FirstOrDefault(s => s.Log.Any(l => l.Kind == "call " + callId));
            bool Active()
            {
                lock (store.Sync)
                    return session != null && !session.Log.Any(l => l.Kind == "call " + callId && l.Text == "ended");
            }
            if (!Active())
            {
                context.Response.StatusCode = 404;
                return;
            }
            lock (store.Sync)
                session.Log.Add(new LogItem { TimestampUtc = DateTime.UtcNow, Kind = "call " + callId, Text = "streaming" });
            context.Response.ContentType = "multipart/x-mixed-replace; boundary=frame";
            var frame = CameraFrame();
            try
            {
                while (Active())
                {
                    await context.Response.Body.WriteAsync(Encoding.ASCII.GetBytes($"--frame\r\nContent-Type: image/jpeg\r\nContent-Length: {frame.Length}\r\n\r\n"), context.RequestAborted);
                    await context.Response.Body.WriteAsync(frame, context.RequestAborted);
                    await context.Response.Body.WriteAsync(Encoding.ASCII.GetBytes("\r\n"), context.RequestAborted);
                    await context.Response.Body.FlushAsync(context.RequestAborted);
                    await Task.Delay(1000, context.RequestAborted);
                }
            }
            catch (OperationCanceledException)
            {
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
        store.SaveSessions();
        var token = Convert.ToBase64String(Encoding.UTF8.GetBytes(session.TokenId + ":" + session.Secret));
        var separator = pending.RedirectUri.Contains('?') ? "&" : "?";
        return Results.Redirect($"{pending.RedirectUri}{separator}access_token={Uri.EscapeDataString(token)}&state={Uri.EscapeDataString(pending.State)}");
    }

    /// <summary>
    /// A camera frame: an 8x8 mid-grey baseline JPEG. Each Huffman table holds one code ("0"): DC difference category 0
    /// and the AC end of block, so the scan is those two bits padded with ones.
    /// </summary>
    private static byte[] CameraFrame()
    {
        var jpeg = new List<byte> { 0xFF, 0xD8 };
        jpeg.AddRange(new byte[] { 0xFF, 0xDB, 0x00, 0x43, 0x00 });
        jpeg.AddRange(Enumerable.Repeat((byte)1, 64));
        jpeg.AddRange(new byte[] { 0xFF, 0xC0, 0x00, 0x0B, 0x08, 0x00, 0x08, 0x00, 0x08, 0x01, 0x01, 0x11, 0x00 });
        foreach (byte tableClass in new byte[] { 0x00, 0x10 })
        {
            jpeg.AddRange(new byte[] { 0xFF, 0xC4, 0x00, 0x14, tableClass, 0x01 });
            jpeg.AddRange(new byte[15]);
            jpeg.Add(0x00);
        }
        jpeg.AddRange(new byte[] { 0xFF, 0xDA, 0x00, 0x08, 0x01, 0x01, 0x00, 0x00, 0x3F, 0x00 });
        jpeg.AddRange(new byte[] { 0x3F, 0xFF, 0xD9 });
        return jpeg.ToArray();
    }

    private static string Form(string state, string provider, bool failed) =>
        "<html><body><h1>" + WebUtility.HtmlEncode(provider) + "</h1>" + (failed ? "<p>Wrong user name or password.</p>" : "") +
        "<form method=\"post\" action=\"/stub/oidc/authorize\"><input type=\"hidden\" name=\"state\" value=\"" + WebUtility.HtmlEncode(state) + "\"/>" +
        "<input name=\"user\" placeholder=\"user name\"/><input name=\"password\" type=\"password\" placeholder=\"password\"/><button type=\"submit\">Sign in</button></form></body></html>";
}
