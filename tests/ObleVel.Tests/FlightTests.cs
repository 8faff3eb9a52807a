using Microsoft.Maui.Storage;

namespace ObleVel.Tests;

[Collection("app")]
public class FlightTests(AppFixture app)
{
    /// <summary>A new user with a Pilatus PC-12, on the flight screen with everything but passengers filled in.</summary>
    string NewFlight(string date = "2026-12-01", string miles = "300", string hours = "1.5")
    {
        string email = app.NewUser();
        // The aircraft must be added first so it can be picked by name; by default the flight is
        // on 2026-12-01 with 300 miles and 1.5 hours.
        app.Type("tap Add Aircraft", "pick AircraftType Pilatus PC-12", "type SeatingCapacity 8", "type AircraftWeight 190", "tap Add Aircraft",
            "go //EnterFlightData", "pick AircraftName Pilatus PC-12", "type MaximumCertifiedTakeoffWeight 10450", "type SeatingCapacity 8",
            "date FlightDate " + date, "type Miles " + miles, "type Flighthours " + hours, "type Blockthours 1.8",
            "type DepartureAirport KTEB", "type ArrivalAirport KBOS");
        return email;
    }

    /// <summary>The flights in the app's local database.</summary>
    static List<Models.Flightdatum> SavedFlights()
    {
        // Opens the app's database file directly; using closes the connection once the rows are
        // read.
        using var database = new SQLite.SQLiteConnection(Path.Combine(FileSystem.AppDataDirectory, "flights.db3"));
        return database.Table<Models.Flightdatum>().ToList();
    }

    /// <summary>
    /// Opens Passengers, enters the slots, sends them to the flight screen and closes the page,
    /// leaving Enter Flight shown for Save.
    /// </summary>
    string[] Passengers(params string[] commands) => ["tap Passengers", .. commands, "tap Send", "tap Close"];

    [Fact]
    public void SaveUploadsTheFlightWritesItLocallyAndSaysSo()
    {
        string email = NewFlight();

        string shown = app.Type([.. Passengers("type Passenger1 Carol", "type Passenger2 Dan"), "tap Save"]);

        Assert.Contains("[alert] Success Uploading This Flight To Portal Database", shown);
        var flight = Assert.Single(app.Server.FlightsOf(email));
        // The server keeps these values as strings, so they are compared as text.
        Assert.Equal(("Pilatus PC-12", "2026-12-01", "300", "1.5", "KTEB", "KBOS"), (flight.Aircraft, flight.FlightDate, flight.Miles, flight.FlightHours, flight.DepartureAirport, flight.ArrivalAirport));
        Assert.Equal(["Carol", "Dan"], flight.passengers.Select(p => p.Name));
        Assert.Contains(SavedFlights(), row => row.Passenger1 == "Carol" && row.Passenger2 == "Dan" && row.Miles == "300");
    }

    [Fact]
    public void PassengersSendsTheSlotsToTheFlightScreenAndCloseDismissesIt()
    {
        string email = NewFlight();

        app.Type("tap Passengers", "type Passenger1 Carol", "type ResponsibleEmployee1 Bob", "pick FlightType1 Business", "tap Send");
        // Send keeps the Passengers page open; only Close returns to Enter Flight.
        Assert.StartsWith("== Passengers ==", app.Page);
        app.Type("tap Close", "tap Save");

        Assert.StartsWith("== Enter Flight ==", app.Page);
        var carol = Assert.Single(Assert.Single(app.Server.FlightsOf(email)).passengers);
        Assert.Equal(("Bob", "True", "False"), (carol.ResponsibleEmployee, carol.BusinessFlight, carol.PersonalFlight));
    }

    [Fact]
    public void SlotOneAndSlotEightKeepEachOfTheirValuesThroughTheRoundTrip()
    {
        string email = NewFlight();

        // Slot commands end in the slot number: "toggle AgeUnder28" sets AgeUnder2 of slot 8, and
        // Carol's ControlPerson staying False shows slot 8's toggles did not reach slot 1.
        app.Type([.. Passengers("type Passenger1 Carol", "pick FlightType1 Business", "toggle NamedExecutiveOfficer1", "toggle EmployeeSpouseDependent1",
            "type Passenger8 Hal", "type ResponsibleEmployee8 Bob", "pick FlightType8 Personal", "toggle ControlPerson8", "toggle SpecifiedIndividual8",
            "toggle FivePercentOwner8", "toggle AgeUnder28"), "tap Save"]);

        var passengers = Assert.Single(app.Server.FlightsOf(email)).passengers;
        var carol = passengers.Single(p => p.Name == "Carol");
        var hal = passengers.Single(p => p.Name == "Hal");
        Assert.Equal(("True", "True", "True", "False"), (carol.BusinessFlight, carol.NamedExecutiveOfficer, carol.EmployeeSpouseDependent, carol.ControlPerson));
        Assert.Equal(("Bob", "True", "True", "True", "True", "True", "False"),
            (hal.ResponsibleEmployee, hal.PersonalFlight, hal.ControlPerson, hal.SpecifiedIndividual, hal.FivePercentOwner, hal.AgeUnder2, hal.NamedExecutiveOfficer));
    }

    [Fact]
    public void IncrementalCostAccountingRefusesTheEntryAndSendsNothing()
    {
        string email = NewFlight();

        // A value of 1 in IncrementalCosts must block the entry before anything is uploaded.
        string shown = app.Type([.. Passengers("type Passenger1 Carol"), "type IncrementalCosts 1", "tap Save"]);

        Assert.Contains("[alert] Flight Entry: Flight entry not allowed in incremental cost accounting.", shown);
        Assert.Empty(app.Server.FlightsOf(email));
    }

    /// <summary>
    /// Both empty is refused; miles alone or hours alone is accepted.
    /// </summary>
    [Theory]
    [InlineData("", "", false)]
    [InlineData("300", "", true)]
    [InlineData("", "1.5", true)]
    public void AFlightNeedsMilesOrHours(string miles, string hours, bool accepted)
    {
        string email = NewFlight(miles: miles, hours: hours);

        string shown = app.Type([.. Passengers("type Passenger1 Carol"), "tap Save"]);

        // A flight counts as accepted when no "Client side validation" text was printed.
        Assert.Equal(accepted, !shown.Contains("Client side validation"));
        Assert.Equal(accepted ? 1 : 0, app.Server.FlightsOf(email).Count);
    }

    [Fact]
    public void AFlightWithNoPassengerIsRefused()
    {
        NewFlight();

        Assert.Contains("Client side validation", app.Type("tap Save"));
    }

    [Fact]
    public void AFlightOverlappingAStoredOneIsRefusedByTheService()
    {
        string email = NewFlight();
        // The empty command answers the success alert; saving the same flight again overlaps the
        // stored one.
        app.Type([.. Passengers("type Passenger1 Carol"), "tap Save", ""]);

        string shown = app.Type("tap Save");

        Assert.Contains("[alert] Flight Entry: Error: Unable to upload flight data, check to ensure that hours due don't overlap", shown);
        // The refused second save must leave the server with only the first flight.
        Assert.Single(app.Server.FlightsOf(email));
    }

    [Fact]
    public void WithNoServiceTheFlightIsKeptLocallyAndTheUserTold()
    {
        NewFlight(date: "2026-11-30");
        // Nina is not used by other tests, so her row can be found in the shared local database.
        app.Type(Passengers("type Passenger1 Nina"));
        app.Server.Down = true;
        string shown;
        try
        {
            shown = app.Type("tap Save");
        }
        finally
        {
            app.Server.Down = false;
        }

        Assert.Contains("[alert] Flight Entry: Unable to reach database, please sync first and/or check service and try again.", shown);
        Assert.Contains(SavedFlights(), row => row.Passenger1 == "Nina");
    }

    [Fact]
    public void TheFlightScreenAsksForTheRepoOnceWhenItOpens()
    {
        app.NewUser();

        var requests = app.RequestsDuring(() => app.Type("go //EnterFlightData"));

        // Opening the screen must send exactly one request ending in "/owneroperatormatch/".
        Assert.Single(requests, r => r.EndsWith("/owneroperatormatch/"));
    }

    [Fact]
    public void WithMaintenanceOnSaveOpensMaintenanceOnlyOnceTheFlightIsUploaded()
    {
        string email = NewFlight();

        // With maintenance on but no passenger the save is refused; the empty command dismisses
        // that alert and the flight screen must stay.
        Assert.Contains("Client side validation", app.Type("toggle IsMaintenanceToggled", "tap Save"));
        app.Type("");
        Assert.StartsWith("== Enter Flight ==", app.Page);

        app.Type([.. Passengers("type Passenger1 Carol"), "tap Save"]);

        // Only once the flight is uploaded does Save go on to the maintenance page.
        Assert.StartsWith("== Aircraft Maintenance ==", app.Page);
        Assert.Equal("True", Assert.Single(app.Server.FlightsOf(email)).MaintenanceOrTraining);
    }
}
