/*
 * Tests the results screens (calculations, SIFL details, incremental costs, flights, passengers
 * and receipt upload) against data that the same UI commands store on the test server. TwoFlights
 * builds the usual data set: one aircraft and two flights of the current year with equal hours,
 * one personal and one business. The tests then read app.Page or the shown text, and some check
 * the bound view model on the app's thread through app.Run. The failure theories toggle
 * Server.Down or remove the stored "Key" preference to check that the error alerts appear.
 */
namespace ObleVel.Tests;

[Collection("app")]
public class ResultsTests(AppFixture app)
{
    /// <summary>A new user with two flights of this year stored through the flight screen: one personal (Carol), one business (Dan).</summary>
    string TwoFlights()
    {
        string email = app.NewUser();
        string year = DateTime.Now.Year.ToString();
        // The aircraft must exist before the flight screen can pick it by name.
        app.Type("tap Add Aircraft", "pick AircraftType Pilatus PC-12", "type SeatingCapacity 8", "type AircraftWeight 190", "tap Add Aircraft");
        foreach (var (date, passenger, type) in new[] { ("01-10", "Carol", "Personal"), ("01-11", "Dan", "Business") })
        {
            // Each flight starts from home, so the second pass does not continue from the screen
            // the first pass left open.
            app.Home();
            app.Type("go //EnterFlightData", "pick AircraftName Pilatus PC-12", "type MaximumCertifiedTakeoffWeight 10450", "type SeatingCapacity 8",
                $"date FlightDate {year}-{date}", "type Miles 300", "type Flighthours 2", "type Blockthours 2.2", "type DepartureAirport KTEB",
                "type ArrivalAirport KBOS", "tap Passengers", "type Passenger1 " + passenger, "type ResponsibleEmployee1 Bob",
                "pick FlightType1 " + type, "tap Send", "tap Close", "tap Save", "");
        }
        app.Home();
        return email;
    }

    [Fact]
    public void CalculationsShowTheYearsResultsOfTheStoredFlights()
    {
        TwoFlights();

        app.Type("tap Calculations", "pick YearPicker " + DateTime.Now.Year, "tap SIFL Cost Calculation");

        string page = app.Page;
        Assert.Contains("[list Section274ResultsList] 1 item(s)", page);
        // Both flights log 2 hours, so the personal one takes 2 of 4 hours, which is the 50.00%
        // shown here and for business use below.
        Assert.Contains("- Section 274 entertainment, Pilatus PC-12 | seats by hours: 50.00% | flights by hours: 50.00%", page);
        Assert.Contains("- SIFL for Carol | on Pilatus PC-12 | $41.00", page);
        Assert.Contains("- Section 280F business use, Pilatus PC-12 | seats by hours: 50.00% | flights by hours: 50.00%", page);
        // The view model's property is read through app.Run so that it is read on the app's own
        // thread.
        Assert.Equal("95", app.Run(() => ((ViewModels.CalculationsViewModel)app.Screen.CurrentPage.BindingContext).HeightRequestCollection2));
    }

    [Fact]
    public void UploadReceiptSendsThePickedPhoto()
    {
        string email = app.NewUser();
        string photo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
        // The content is only four bytes; the test checks only that the file arrives under the
        // server's receipts folder for this user, keeping its file name.
        File.WriteAllBytes(photo, [137, 80, 78, 71]);

        // The last command is the photo's path, typed while the picker is open.
        string shown = app.Type("tap Calculations", "tap Upload Receipt", photo);

        Assert.Contains("[photo picker]", shown);
        Assert.True(File.Exists(Path.Combine(app.Server.Store.Folder, "receipts", email, Path.GetFileName(photo))));
    }

    [Fact]
    public void SIFLDetailsLoadTheBackendsDetails()
    {
        TwoFlights();

        app.Type("tap Calculations", "tap SIFL");

        Assert.StartsWith("== SIFL Details ==", app.Page);
        Assert.Contains($"Year: {DateTime.Now.Year}", app.Page);
        Assert.Contains("- Carol | " + DateTime.Now.Year + "-01-10 | from KTEB | to KBOS | on Pilatus PC-12 | responsible: Bob | SIFL $41.00", app.Page);
    }

    [Fact]
    public void IncrementalCostsListThePersonalFlightsCost()
    {
        TwoFlights();

        app.Type("tap Calculations", "tap Incremental Costs");

        Assert.StartsWith("== SEC Incremental Costs ==", app.Page);
        Assert.Contains("[list CalculationResultsList] 1 item(s)", app.Page);
        Assert.Contains("| personal: Carol | incremental cost $2000.00", app.Page);
    }

    [Fact]
    public void FlightsAndPassengersScreensShowTheStoredData()
    {
        TwoFlights();

        app.Type("go //Flights");
        Assert.Contains("[list FlightsResultsList] 2 item(s)", app.Page);
        Assert.Contains("| Pilatus PC-12 | from KTEB | to KBOS | 300 miles | 2 hours | 2.2 block hours", app.Page);

        app.Type("go //Passengers");
        Assert.Contains("- Dan | " + DateTime.Now.Year + "-01-11 | on Pilatus PC-12 | business: True | personal: False | responsible: Bob", app.Page);
    }

    [Fact]
    public void WithNoFlightsThePassengersListIsEmpty()
    {
        app.NewUser();

        app.Type("go //Passengers");

        Assert.Contains("[list PassengersResultsList] 0 item(s)", app.Page);
    }

    [Theory]
    [InlineData("go //Flights")]
    [InlineData("go //Passengers")]
    [InlineData("tap Calculations", "tap Incremental Costs")]
    [InlineData("tap Calculations", "tap SIFL")]
    public void WithNoServiceTheErrorShows(params string[] commands)
    {
        app.NewUser();
        // All commands but the last run while the service is up, so only the final screen load
        // meets the down server.
        app.Type(commands[..^1]);
        app.Server.Down = true;
        string shown;
        try
        {
            shown = app.Type(commands[^1]);
        }
        finally
        {
            // The server is brought back even if the command throws, since the fixture is shared
            // with the other tests.
            app.Server.Down = false;
        }

        Assert.Contains("[alert] Error:", shown);
        // This holds trivially unless the screen is incremental costs; there it checks that a
        // failed load does not leave the refresh indicator spinning.
        Assert.False(app.Run(() => app.Screen.CurrentPage.BindingContext is ViewModels.SECIncrementalCostsViewModel { IsRefreshing: true }));
    }

    [Theory]
    [InlineData("go //Flights")]
    [InlineData("tap Calculations", "tap Incremental Costs")]
    public void WithNoUserSignedInTheRefusalsStatusShows(params string[] commands)
    {
        app.NewUser();
        // Removing the stored key leaves the user signed out in the app, while the server account
        // still exists.
        app.Run(() => Preferences.Remove("Key"));

        Assert.Contains("[alert] Error: Unauthorized", app.Type(commands));
    }
}
