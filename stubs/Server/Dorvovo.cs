// Stands in for the DORVOVO care-record client API under /clientapi (NetworkHelper and its callers: Authentication, Department, UserAccess, ServiceRecipient, Assessment, CheckList, Message).
using System.Globalization;
using System.Text.Json.Nodes;

namespace StubServer;

/// <summary>
/// Records are kept as the JSON objects of the data file ("Dorvovo" section) with the property
/// names the app's models use. Calls other than the sign-in need "Authorization: Bearer {token}".
/// </summary>
public static class Dorvovo
{
    public static void Map(WebApplication app, Store store)
    {
        var api = app.MapGroup("/clientapi");

        api.MapPost("/Members/authentication", async (HttpRequest request) =>
        {
            var body = await ReadObjectAsync(request);
            var userName = Str(body, "UserName");
            var password = Str(body, "Password");
            lock (store.Sync)
            {
                var user = store.Data.Dorvovo.Users.FirstOrDefault(u =>
                    string.Equals(Str(u, "userName"), userName, StringComparison.OrdinalIgnoreCase) && Str(u, "password") == password);
                // A refused sign-in still answers with a JSON object (no token), which the app reads.
                if (user == null)
                    return Results.Problem(statusCode: StatusCodes.Status401Unauthorized);
                var token = Convert.ToHexString(Guid.NewGuid().ToByteArray()) + Convert.ToHexString(Guid.NewGuid().ToByteArray());
                store.DorvovoTokens[token] = user;
                return Results.Content(new JsonObject { ["token"] = token, ["userFullName"] = Str(user, "userFullName") }.ToJsonString(Store.Json), "application/json");
            }
        });

        api.MapGet("/Dorvovo/Department", (HttpRequest request) => Authorized(store, request, user =>
        {
            var allowed = (user["departmentIds"] as JsonArray)?.Select(n => (int)n).ToList();
            return new JsonArray(store.Data.Dorvovo.Departments
                .Where(d => allowed == null || allowed.Contains(Int(d, "id")))
                .Select(d => d.DeepClone()).ToArray());
        }));

        api.MapGet("/Dorvovo/UserAccess", (HttpRequest request) => Authorized(store, request, user =>
            (user["access"] as JsonArray)?.DeepClone() ?? new JsonArray()));

        api.MapGet("/Dorvovo/ServiceRecipient", (HttpRequest request) => Authorized(store, request, user =>
        {
            var departmentId = QueryInt(request, "DepartmentId");
            var recipients = store.Data.Dorvovo.ServiceRecipients.Where(r => departmentId == null || Int(r, "departmentId") == departmentId);
            return new JsonArray(recipients.Select(r =>
            {
                var copy = (JsonObject)r.DeepClone();
                copy["assessments"] = new JsonArray(store.Data.Dorvovo.Assessments
                    .Where(a => Int(a, "serviceRecipientId") == Int(r, "id"))
                    .Select(a => (JsonNode)AssessmentWithProgress(store, a)).ToArray());
                return (JsonNode)copy;
            }).ToArray());
        }));

        api.MapGet("/Dorvovo/Assessment", (HttpRequest request) => Authorized(store, request, user =>
        {
            var ids = request.Query["Ids"].SelectMany(SplitInts).ToList();
            var recipientIds = request.Query["ServiceRecipientIds"].SelectMany(SplitInts).ToList();
            var epjIds = request.Query["EpjIds"].SelectMany(v => (v ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)).ToList();
            var departmentId = QueryInt(request, "DepartmentId");
            var recipientsByEpj = store.Data.Dorvovo.ServiceRecipients.Where(r => epjIds.Contains(Str(r, "epjId"))).Select(r => Int(r, "id")).ToList();
            var selected = store.Data.Dorvovo.Assessments.Where(a =>
                (ids.Count == 0 || ids.Contains(Int(a, "id")))
                && (recipientIds.Count == 0 && recipientsByEpj.Count == 0
                    || recipientIds.Contains(Int(a, "serviceRecipientId")) || recipientsByEpj.Contains(Int(a, "serviceRecipientId")))
                && (departmentId == null || departmentId == 0 || Int(a, "departmentId") == departmentId));
            return new JsonArray(selected.Select(a => (JsonNode)AssessmentWithProgress(store, a)).ToArray());
        }));

        api.MapGet("/Dorvovo/Checklist", (HttpRequest request) => Authorized(store, request, user =>
        {
            var assessmentIds = request.Query["AssessmentIds"].SelectMany(SplitInts).ToList();
            return new JsonArray(store.Data.Dorvovo.Checklists
                .Where(c => assessmentIds.Contains(Int(c, "assessmentId")))
                .Select(c => c.DeepClone()).ToArray());
        }));

        api.MapPut("/Dorvovo/UpdateChecklist", async (HttpRequest request) =>
        {
            var body = await ReadObjectAsync(request);
            return Authorized(store, request, user =>
            {
                var stored = store.Data.Dorvovo.Checklists.FirstOrDefault(c => Int(c, "id") == Int(body, "id"));
                if (stored == null)
                    return null;
                if (!CanWrite(user, "Checklists"))
                    throw new AccessDenied();
                // Checkpoint states are taken by id; the template fields stay as stored.
                if (Get(body, "checkPoints") is JsonArray points)
                    foreach (var point in points.OfType<JsonObject>())
                    {
                        var target = (stored["checkPoints"] as JsonArray)?.OfType<JsonObject>().FirstOrDefault(p => Int(p, "id") == Int(point, "id"));
                        var status = Str(point, "CheckPointStatus");
                        if (target != null && status != null)
                            target["checkPointStatus"] = status;
                    }
                if (Get(body, "checklistResults") is JsonObject results)
                {
                    var saved = (JsonObject)results.DeepClone();
                    if (!DateTime.TryParse(Str(saved, "createdDate"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var created) || created.Year < 2000)
                        saved["createdDate"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss");
                    if (Get(saved, "createdByEmployee") == null)
                        saved["createdByEmployee"] = new JsonObject { ["shortName"] = Str(user, "shortName") };
                    var color = ScoreColor(stored, Str(saved, "score"));
                    if (color != null)
                        saved["color"] = color;
                    saved["scoreType"] = Str((JsonObject)stored["resultProperty"], "scoreType") ?? Str(saved, "scoreType");
                    stored["checklistResults"] = saved;
                }
                return stored.DeepClone();
            });
        });

        api.MapGet("/Dorvovo/Message", (HttpRequest request) => Authorized(store, request, user =>
        {
            if (!CanRead(user, "Message"))
                throw new AccessDenied();
            var departmentId = QueryInt(request, "DepartmentId");
            var recipientIds = request.Query["ServiceRecipientIds"].SelectMany(SplitInts).ToList();
            var from = QueryDate(request, "FromDate");
            var to = QueryDate(request, "ToDate");
            var perPage = QueryInt(request, "ItemsPerPage") ?? 0;
            var page = Math.Max(1, QueryInt(request, "PageNumber") ?? 1);
            IEnumerable<JsonObject> messages = store.Data.Dorvovo.Messages
                .Where(m => departmentId == null || departmentId == 0 || Int(m, "departmentId") == departmentId)
                .Where(m => recipientIds.Count == 0 || recipientIds.Contains(Int(m, "serviceRecipientId")))
                .Where(m => from == null || Date(m, "date").Date >= from.Value.Date)
                .Where(m => to == null || Date(m, "date").Date <= to.Value.Date)
                .OrderByDescending(m => Date(m, "date"));
            if (perPage > 0)
                messages = messages.Skip((page - 1) * perPage).Take(perPage);
            return new JsonArray(messages.Select(m => m.DeepClone()).ToArray());
        }));

        api.MapPut("/Dorvovo/Message", async (HttpRequest request) =>
        {
            var body = await ReadObjectAsync(request);
            return Authorized(store, request, user =>
            {
                if (!CanWrite(user, "Message"))
                    throw new AccessDenied();
                var messages = store.Data.Dorvovo.Messages;
                var id = Int(body, "id");
                var message = id != 0 ? messages.FirstOrDefault(m => Int(m, "id") == id) : null;
                if (message == null)
                {
                    message = new JsonObject { ["id"] = messages.Select(m => Int(m, "id")).DefaultIfEmpty(0).Max() + 1 };
                    messages.Add(message);
                    message["createdDate"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
                }
                var recipientId = Int(body, "serviceRecipientId");
                var recipient = store.Data.Dorvovo.ServiceRecipients.FirstOrDefault(r => Int(r, "id") == recipientId);
                message["serviceRecipientId"] = recipientId;
                message["epjId"] = Str(body, "epjId") ?? Str(recipient, "epjId");
                message["departmentId"] = Int(body, "departmentId") != 0 ? Int(body, "departmentId") : Int(recipient, "departmentId");
                message["messageText"] = Str(body, "messageText") ?? "";
                message["date"] = (ParseDate(Str(body, "date")) ?? DateTime.Now).ToString("yyyy-MM-ddTHH:mm:ss");
                message["createdBy"] = Str(user, "userFullName");
                return message.DeepClone();
            });
        });
    }

    private class AccessDenied : Exception { }

    /// <summary>Runs the action for the user of the Bearer token under the store lock; 401 without one, 404 when it returns null.</summary>
    private static IResult Authorized(Store store, HttpRequest request, Func<JsonObject, JsonNode> action)
    {
        var header = request.Headers.Authorization.ToString();
        var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
        lock (store.Sync)
        {
            if (token == null || !store.DorvovoTokens.TryGetValue(token, out var user))
                return Results.Unauthorized();
            try
            {
                var result = action(user);
                return result == null ? Results.NotFound() : Results.Content(result.ToJsonString(Store.Json), "application/json");
            }
            catch (AccessDenied)
            {
                return Results.StatusCode(403);
            }
        }
    }

    private static bool CanRead(JsonObject user, string name) => AccessLevel(user, name) != "NoAccess";

    private static bool CanWrite(JsonObject user, string name) => AccessLevel(user, name) == "ReadWrite";

    private static string AccessLevel(JsonObject user, string name) =>
        (user["access"] as JsonArray)?.OfType<JsonObject>().Where(a => Str(a, "name") == name).Select(a => Str(a, "accessLevel")).FirstOrDefault() ?? "NoAccess";

    /// <summary>Progress is the share of checkpoints done or not applicable over the assessment's checklists, when it has any.</summary>
    private static JsonObject AssessmentWithProgress(Store store, JsonObject assessment)
    {
        var copy = (JsonObject)assessment.DeepClone();
        var points = store.Data.Dorvovo.Checklists
            .Where(c => Int(c, "assessmentId") == Int(assessment, "id"))
            .SelectMany(c => (c["checkPoints"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            .ToList();
        if (points.Count > 0)
            copy["progress"] = (int)Math.Round(100.0 * points.Count(p => Str(p, "checkPointStatus") is "Done" or "NotApplicable") / points.Count);
        return copy;
    }

    /// <summary>The colour of the score range a numeric score falls in.</summary>
    private static string ScoreColor(JsonObject checklist, string score)
    {
        if (!double.TryParse(score, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
            return null;
        var ranges = (checklist["resultProperty"] as JsonObject)?["scoreRanges"] as JsonArray;
        return ranges?.OfType<JsonObject>()
            .Where(r => value >= (double)r["minimum"] && value <= (double)r["maximum"])
            .Select(r => Str(r, "color")).FirstOrDefault();
    }

    private static async Task<JsonObject> ReadObjectAsync(HttpRequest request)
    {
        try { return await JsonNode.ParseAsync(request.Body) as JsonObject ?? new JsonObject(); }
        catch (System.Text.Json.JsonException) { return new JsonObject(); }
    }

    internal static JsonNode Get(JsonObject o, string name) =>
        o?.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value;

    internal static string Str(JsonObject o, string name) =>
        Get(o, name) is JsonValue v ? (v.TryGetValue<string>(out var s) ? s : v.ToJsonString()) : null;

    internal static int Int(JsonObject o, string name)
    {
        if (Get(o, name) is not JsonValue v) return 0;
        if (v.TryGetValue<int>(out var i)) return i;
        return int.TryParse(v.ToString(), out i) ? i : 0;
    }

    private static DateTime Date(JsonObject o, string name) => ParseDate(Str(o, name)) ?? DateTime.MinValue;

    private static DateTime? ParseDate(string text) =>
        DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d
        : DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out d) ? d : null;

    private static int? QueryInt(HttpRequest request, string name) =>
        int.TryParse(request.Query[name].FirstOrDefault(), out var i) ? i : null;

    private static DateTime? QueryDate(HttpRequest request, string name) => ParseDate(request.Query[name].FirstOrDefault());

    private static IEnumerable<int> SplitInts(string value) =>
        (value ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => int.TryParse(s.Trim(), out var i) ? i : (int?)null).Where(i => i != null).Select(i => i.Value);
}
