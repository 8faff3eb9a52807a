// Part of the services stand-in: the flights that the app uploads, as the app API keeps them.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;

namespace ObleVel.Server;

/// <summary>One passenger of a flight, as the app's FlightandPassengers sends it.</summary>
public class PassengerRecord
{
    public string Name { get; set; }
    public string Date { get; set; }
    public string AgeUnder2 { get; set; }
    public string BusinessFlight { get; set; }
    public string PersonalFlight { get; set; }
    public string ControlPerson { get; set; }
    public string SpecifiedIndividual { get; set; }
    public string FivePercentOwner { get; set; }
    public string Entertainment { get; set; }
    public string Commuting { get; set; }
    public string ResponsibleEmployee { get; set; }
    public string EmployeeSpouseDependent { get; set; }
    public string NamedExecutiveOfficer { get; set; }
}

/// <summary>An uploaded flight with its passengers, and the user it belongs to.</summary>
public class FlightRecord
{
    public int FlightId { get; set; }
    public string Owner { get; set; }
    public string Email { get; set; }
    public string Miles { get; set; }
    public string FlightHours { get; set; }
    public string BlockHours { get; set; }
    public string DepartureAirport { get; set; }
    public string ArrivalAirport { get; set; }
    public string MaintenanceOrTraining { get; set; }
    public string Repo { get; set; }
    public string FlightNotes { get; set; }
    public string Aircraft { get; set; }
    public string MaximumCertifiedTakeoffWeight { get; set; }
    public string SeatingCapacity { get; set; }
    public string FlightDate { get; set; }
    public string OwnershipStructure { get; set; }
    public string ExtraMiles { get; set; }
    public string ExtraHours { get; set; }
    public string IncrementalCosts { get; set; }
    public List<PassengerRecord> passengers { get; set; } = new();
}

public sealed partial class StandInServer
{
    public List<FlightRecord> FlightsOf(string email) => Store.Read<FlightRecord>("flights").Where(f => f.Owner == email).ToList();

    void MapFlights(RouteGroupBuilder api)
    {
        // The user's "repo": whether repositioning flights count for this user (FAA SIFL Settings).
        api.MapGet("/flightentry.example/entryRouter/owneroperatormatch/", (HttpRequest request) =>
            UserOfRequest(request) is UserRecord user
                ? Results.Text(JsonConvert.SerializeObject(user.Settings.GetValueOrDefault("count_repositioning", "False")), "application/json")
                : Refuse("Unauthorized", 401));

        // An empty answer is success; a flight of the same aircraft on the same day overlaps one stored.
        api.MapPost("/flightentry.example/entryRouter/uplpoadflightandpassengers/", async (HttpRequest request) =>
        {
            if (UserOfRequest(request) is not UserRecord user)
                return Refuse("Unauthorized", 401);
            var flight = JsonConvert.DeserializeObject<FlightRecord>(await ReadBody(request));
            flight.Owner = user.Email;
            return Store.Change<FlightRecord, IResult>("flights", flights =>
            {
                if (flights.Any(f => f.Owner == user.Email && f.Aircraft == flight.Aircraft && f.FlightDate == flight.FlightDate))
                    return Results.Text("Flight And Passenger Uploads Unsuccessful...");
                flight.FlightId = flights.Count == 0 ? 1 : flights.Max(f => f.FlightId) + 1;
                flights.Add(flight);
                return Results.Text("");
            });
        });
    }
}
