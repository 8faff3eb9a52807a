namespace ObleVel.Tests;

[Collection("app")]
public class EmailTests(AppFixture app)
{
    string Outbox => Path.Combine(app.Server.Store.Folder, "outbox");

    /// <summary>A new user with one flight of this year (passenger Carol), on the Email Logs screen.</summary>
    void UserWithAFlight()
    {
        app.NewUser();
        // The flight date lies in the current year and the year picker is set to that year, so the
        // flight falls into the log that is sent; the empty command after Save answers the save
        // alert.
        app.Type("tap Add Aircraft", "pick AircraftType Cirrus SR22", "type SeatingCapacity 4", "type AircraftWeight 180", "tap Add Aircraft",
            "go //EnterFlightData", "pick AircraftName Cirrus SR22", "type MaximumCertifiedTakeoffWeight 3600", "type SeatingCapacity 4",
            $"date FlightDate {DateTime.Now.Year}-02-03", "type Miles 120", "type Flighthours 1.1", "type Blockthours 1.3",
            "type DepartureAirport KAPA", "type ArrivalAirport KASE", "tap Passengers", "type Passenger1 Carol", "pick FlightType1 Personal",
            "tap Send", "tap Close", "tap Save", "", "go //EmailLogs", "pick YearPicker " + DateTime.Now.Year);
    }

    /// <summary>
    /// Picks the outbox file whose name sorts last.
    /// </summary>
    string NewestEmail() => File.ReadAllText(new DirectoryInfo(Outbox).GetFiles().OrderBy(f => f.Name).Last().FullName);

    [Fact]
    public void TheYearsFlightLogIsSentAndTheReplyShown()
    {
        UserWithAFlight();

        string shown = app.Type("pick FlightsOrPassengersPicker Flights", "type EmailAddress me@example.com", "type AdvisorEmailAddress cpa@example.com", "tap Send");

        Assert.Contains($"[alert] LormeVia: Your flight log for {DateTime.Now.Year} was sent to me@example.com, cpa@example.com.", shown);
        Assert.Contains($"{DateTime.Now.Year}-02-03 Cirrus SR22 KAPA-KASE: 120 miles, 1.1 hours, 1.3 block hours", NewestEmail());
    }

    [Fact]
    public void ThePassengerLogIsSentAndTheReplyShown()
    {
        UserWithAFlight();

        string shown = app.Type("pick FlightsOrPassengersPicker Passengers", "type EmailAddress me@example.com", "tap Send");

        Assert.Contains("[alert] Welcome To LormeVia: Your passenger log was sent to me@example.com.", shown);
        Assert.Contains($"{DateTime.Now.Year}-02-03 Carol on Cirrus SR22: business False, personal True", NewestEmail());
    }

    [Fact]
    public void AFailingServicesReplyShowsJustTheSame()
    {
        UserWithAFlight();

        // "nobody" is not an email address, so the server's refusal must be shown in the alert.
        string shown = app.Type("pick FlightsOrPassengersPicker Flights", "type EmailAddress nobody", "tap Send");

        Assert.Contains("[alert] LormeVia: The log was not sent: no valid email address to send it to.", shown);

        // Down is reset in finally so later tests in the shared fixture reach the services again.
        app.Server.Down = true;
        try
        {
            // The empty command first dismisses the previous alert.
            shown = app.Type("", "type EmailAddress me@example.com", "tap Send");
        }
        finally
        {
            app.Server.Down = false;
        }
        Assert.Contains("[alert] LormeVia: The log was not sent:", shown);
    }
}
