// Part of the services stand-in: the backend's, the account service's and the flight-log API's
// routes.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObleVel.Server;

/// <summary>A registered user, as the backend stores it.</summary>
public class UserRecord
{
    public string Email { get; set; }
    public string Password { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string FCMID { get; set; }
    public string Token { get; set; }
    public Dictionary<string, string> Settings { get; set; } = new();
}

public sealed partial class StandInServer
{
    /// <summary>The user who last signed in, kept in the store so that it outlives the server; the backend's reads,
    /// which carry no user, answer for this one.</summary>
    string LastSignedIn => Store.Read<string>("signed-in").SingleOrDefault();

    public UserRecord FindUser(Func<UserRecord, bool> match) => Store.Read<UserRecord>("users").FirstOrDefault(match);

    void MapBackend(RouteGroupBuilder backend)
    {
        backend.MapPost("/register", async (HttpRequest request) =>
        {
            var user = JsonConvert.DeserializeObject<UserRecord>(await ReadBody(request));
            if (new[] { user?.Email, user?.Password, user?.FirstName, user?.LastName }.Any(string.IsNullOrWhiteSpace))
                return Refuse("Missing field");
            return Store.Change<UserRecord, IResult>("users", users =>
            {
                if (users.Any(u => string.Equals(u.Email, user.Email, StringComparison.OrdinalIgnoreCase)))
                    return Refuse("Email already registered", 409);
                user.Token = Guid.NewGuid().ToString("N");
                users.Add(user);
                return Results.Ok("Registered");
            });
        });
        backend.MapGet("/getSIFLDetails", () => Results.Text(JsonConvert.SerializeObject(Calculations.SIFLDetails(FlightsOf(LastSignedIn)).LastOrDefault()), "application/json"));
        backend.MapGet("/getPassengersDetails", () => Results.Text(JsonConvert.SerializeObject(Calculations.Passengers(FlightsOf(LastSignedIn)).LastOrDefault()), "application/json"));
    }

    void MapAccountService(RouteGroupBuilder account)
    {
        // Sign-in: a plain stand-in that signs in the users the backend registered.
        account.MapPost("/api_account_webtracking_login.php", async (HttpRequest request) =>
        {
            var form = request.HasFormContentType ? await request.ReadFormAsync() : null;
            string email = form?["id"].FirstOrDefault() ?? request.Query["username"];
            string password = form?["password"].FirstOrDefault() ?? request.Query["password"];
            var user = FindUser(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase) && u.Password == password);
            if (user == null)
                return Results.Json(new { Login = "NOTLOGGEDIN", Error = "Wrong email or password" }, statusCode: 401);
            Store.Change<string, bool>("signed-in", names => { names.Clear(); names.Add(user.Email); return true; });
            return Results.Json(new { Login = "SUCCESS", user.Email, user.FirstName, user.LastName, SubStatus = "Prevent", SubStart = "", Plan = "", user.Token });
        });
        account.MapPost("/api_password_reset.php", (HttpRequest request) =>
        {
            string email = request.Query["username"];
            string password = Guid.NewGuid().ToString("N")[..10];
            bool known = Store.Change<UserRecord, bool>("users", users =>
            {
                var user = users.FirstOrDefault(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
                if (user != null)
                    user.Password = password;
                return user != null;
            });
            return Results.Json(known ? new { SuccessFail = "Success", TempPassword = password } : new { SuccessFail = "Fail", TempPassword = "" });
        });
        account.MapPost("/delete-account.php", async (HttpRequest request) =>
        {
            var form = request.HasFormContentType ? await request.ReadFormAsync() : null;
            string email = form?["username"].FirstOrDefault() ?? request.Query["username"];
            string password = form?["password"].FirstOrDefault() ?? request.Query["password"];
            int removed = Store.Change<UserRecord, int>("users", users => users.RemoveAll(u => u.Email == email && u.Password == password));
            return Results.Text(removed > 0 ? "DeletedSuccessfully" : "Error");
        });
    }

    /// <summary>Writes an email into the outbox folder and answers with the text the app shows.</summary>
    IResult Send(string to, string copy, string subject, IEnumerable<string> lines)
    {
        if (string.IsNullOrWhiteSpace(to) || !to.Contains('@'))
            return Refuse("The log was not sent: no valid email address to send it to.");
        string folder = Directory.CreateDirectory(Path.Combine(Store.Folder, "outbox")).FullName;
        string recipients = string.IsNullOrWhiteSpace(copy) ? to : to + ", " + copy;
        File.WriteAllLines(Path.Combine(folder, $"{DateTime.UtcNow:yyyyMMddHHmmssfff}-{Guid.NewGuid():N}.txt"),
            new[] { "To: " + recipients, "Subject: " + subject, "" }.Concat(lines));
        return Results.Text($"{subject} was sent to {recipients}.");
    }

    void MapFlightLogApi(RouteGroupBuilder api)
    {
        api.MapPost("/EmailFlights", async (HttpRequest request) =>
        {
            var log = JObject.Parse(await ReadBody(request));
            var flights = (log["Flights"] as JArray ?? []).Select(f => $"{(DateTime?)f["Date"]:yyyy-MM-dd} {f["Aircraft"]} {f["DepartureAirport"]}-{f["ArrivalAirport"]}: {f["FlightMiles"]} miles, {f["FlightHours"]} hours, {f["BlockHours"]} block hours");
            return Send((string)log["FailedEmail"], (string)log["Advisor"], $"Your flight log for {log["Year"]}", flights);
        });
        api.MapPost("/EmailLogs", async (HttpRequest request) =>
        {
            var log = JObject.Parse(await ReadBody(request));
            var passengers = (log["Passengers"] as JArray ?? []).Select(p => $"{(DateTime?)p["Date"]:yyyy-MM-dd} {p["Passenger"]} on {p["Aircraft"]}: business {p["BusinessFlight"]}, personal {p["PersonalFlight"]}, responsible {p["ResponsibleEmployee"]}");
            return Send((string)log["Person"], null, "Your passenger log", passengers);
        });
    }
}
