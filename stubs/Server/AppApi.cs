// Part of the services stand-in: the app API. A request names its user by the token that the
// sign-in handed out; a request without a known token is refused (401).
using System.Web;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObleVel.Server;

/// <summary>A user's aircraft, as the app sends it (AircraftDetails) and the store keeps it.</summary>
public class AircraftRecord
{
    public string Owner { get; set; }
    public string AircraftType { get; set; }
    public string MaxAircraftTakeoffWeight { get; set; }
    public string SeatingCapacity { get; set; }
    public string Email { get; set; }
    public string OwnershipStructure { get; set; }
}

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

    UserRecord UserOfRequest(HttpRequest request) => UserOfToken(request.Headers.Authorization.FirstOrDefault());

    /// <summary>Adds, changes (seats and weight) or removes the user's aircraft of the given type.</summary>
    IResult ChangeAircraft(UserRecord user, string method, AircraftRecord aircraft)
    {
        if (string.IsNullOrWhiteSpace(aircraft.AircraftType))
            return Refuse("Pick an aircraft type.");
        if (method != "DeleteAircraft" && (!int.TryParse(aircraft.SeatingCapacity, out int seats) || seats < 1 || !double.TryParse(aircraft.MaxAircraftTakeoffWeight, out double weight) || weight <= 0))
            return Refuse("Enter the seating capacity and the weight as positive numbers.");
        aircraft.Owner = user.Email;
        return Store.Change<AircraftRecord, IResult>("aircraft", all =>
        {
            var existing = all.FirstOrDefault(a => a.Owner == user.Email && a.AircraftType == aircraft.AircraftType);
            if (method == "AddAircraft")
                all.Add(aircraft);
            else if (existing == null)
                return Refuse("You have no " + aircraft.AircraftType + " in your list.", 404);
            else if (method == "DeleteAircraft")
                all.Remove(existing);
            else
                (existing.SeatingCapacity, existing.MaxAircraftTakeoffWeight) = (aircraft.SeatingCapacity, aircraft.MaxAircraftTakeoffWeight);
            return Results.Ok();
        });
    }

    /// <summary>
    /// Answers a list request ("random|address" with the user's token and settings) with the list
    /// computed from the user's flights of the perspective year.
    /// </summary>
    void MapList(RouteGroupBuilder api, string function, Func<List<FlightRecord>, UserRecord, List<JObject>> compute) =>
        api.MapPost(function, async (HttpRequest request) =>
        {
            var query = LinkQuery(await ReadBody(request));
            if (UserOfToken(query["usertoken"]) is not UserRecord user)
                return Refuse("Unauthorized", 401);
            var calculations = JObject.Parse((string)JObject.Parse(query["usercalculations"] ?? "{\"calculations\":\"{}\"}")["calculations"]);
            return Results.Text(JsonConvert.SerializeObject(compute(Calculations.OfYear(FlightsOf(user.Email), (int?)calculations["perspective_year"] ?? 0), user)), "application/json");
        });

    void MapAppApi(RouteGroupBuilder api)
    {
        MapFlights(api);
        api.MapPost("/api/appmetasettings", async (HttpRequest request) =>
        {
            var body = JObject.Parse(await ReadBody(request));
            if (UserOfToken((string)body["usertoken"]) is not UserRecord user)
                return Refuse("Unauthorized", 401);
            ChangeSettings(user.Email, s => s[(string)body["name"]] = (string)body["value"]);
            return Results.Ok();
        });
        // Push notifications are recorded, not delivered.
        api.MapPost("/api/sendpushnotification", async (HttpRequest request) =>
        {
            string notification = await ReadBody(request);
            Store.Change<string, int>("pushnotifications", all => { all.Add(notification); return all.Count; });
            return Results.Ok();
        });
        // Card payments: the billing stand-in declines every card.
        api.MapPost("/api/stripereceipts", () =>
            Results.Text(new JArray(new JObject { ["statusCode"] = 400, ["message"] = "Your card was declined." }, new JArray()).ToString(), "application/json"));
        MapList(api, "/api/aircraftaccessjson", (flights, _) => Calculations.Flights(flights));
        MapList(api, "/api/utlicensesseccjson", (flights, user) => Calculations.IncrementalCosts(flights, user.Email));
        MapList(api, "/api/businessusejson", (flights, _) => Calculations.BusinessUse(flights));
        MapList(api, "/api/siflamountsjson", (flights, _) => Calculations.SIFLAmounts(flights));
        MapList(api, "/api/section274json", (flights, _) => Calculations.Section274(flights));
        api.MapPost("/api/receipts", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            if (UserOfToken(form["usertoken"]) is not UserRecord user || form.Files["receipt"] is not IFormFile receipt)
                return Refuse("Unauthorized", 401);
            string folder = Directory.CreateDirectory(Path.Combine(Store.Folder, "receipts", user.Email)).FullName;
            await using var file = File.Create(Path.Combine(folder, Path.GetFileName(receipt.FileName)));
            await receipt.CopyToAsync(file);
            return Results.Ok();
        });
        api.MapGet("/api/aircrafttypes", () => Results.Text(JObject.Parse(Store.DataFile("aircraft-types.json"))["types"].ToString(), "application/json"));
        api.MapGet("/flightentry.example/entryRouter/aircraftlistentry/", (HttpRequest request) =>
            UserOfRequest(request) is UserRecord user
                ? Results.Json(Store.Read<AircraftRecord>("aircraft").Where(a => a.Owner == user.Email))
                : Results.Unauthorized());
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
            switch ((string)body["method"])
            {
                case "AddAircraft" or "UpdateAircraft" or "DeleteAircraft":
                    return ChangeAircraft(user, (string)body["method"], JsonConvert.DeserializeObject<AircraftRecord>((string)body["aircraft"]));
                case not "UpdateSettingsAppSpecific":
                    return Refuse("Unknown method");
            }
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
