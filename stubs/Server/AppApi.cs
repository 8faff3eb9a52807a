// Part of the services stand-in: the app API. A request names its user by the token that the
// sign-in handed out; a request without a known token is refused (401).
using System.Web;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObleVel.Server;

public sealed partial class StandInServer
{
    /// <summary>The query of a "random|address" body, as the app's list requests send it.</summary>
    static System.Collections.Specialized.NameValueCollection LinkQuery(string body)
    {
        string link = body[(body.IndexOf('|') + 1)..];
        return HttpUtility.ParseQueryString(link.Contains('?') ? link[(link.IndexOf('?') + 1)..] : "");
    }

    UserRecord UserOfToken(string token) => string.IsNullOrEmpty(token) ? null : FindUser(u => u.Token == token);

    void ChangeSettings(string email, Action<Dictionary<string, string>> change) =>
        Store.Change<UserRecord, int>("users", users =>
        {
            change(users.First(u => u.Email == email).Settings);
            return 0;
        });

    void MapAppApi(RouteGroupBuilder api)
    {
        api.MapPost("/api/appmetajson", async (HttpRequest request) =>
        {
            var query = LinkQuery(await ReadBody(request));
            var user = UserOfToken(query["usertoken"]);
            if (user == null)
                return Results.Unauthorized();
            return query["name"] == "AppMetaCountRepositioning" && user.Settings.TryGetValue("count_repositioning", out var value)
                ? Results.Text(JsonConvert.SerializeObject(new { countRepositioning = bool.Parse(value) }))
                : Results.Text("null");
        });
        api.MapPost("/api/aircraftaccesscsv", async (HttpRequest request) =>
        {
            var body = JObject.Parse(await ReadBody(request));
            var user = UserOfToken((string)body["usertoken"]);
            if (user == null)
                return Results.Unauthorized();
            if ((string)body["method"] != "UpdateSettingsAppSpecific")
                return Results.BadRequest("Unknown method");
            var settings = JObject.Parse((string)body["settings"]);
            ChangeSettings(user.Email, s =>
            {
                foreach (var setting in settings.Properties())
                    s[setting.Name] = setting.Value.ToString();
            });
            return Results.Ok();
        });
    }
}
