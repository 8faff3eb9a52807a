/*
 * Adds, changes and removes aircraft through the Your Aircraft screen of a fresh user, then reads
 * the type picker's choices and the list lines from the page description.
 */
namespace ObleVel.Tests;

[Collection("app")]
public class AircraftTests(AppFixture app)
{
    [Fact]
    public void TheTypePickerListsTheTypesOfTheAppApi()
    {
        app.NewUser();

        app.Type("tap Add Aircraft");

        Assert.Contains("[picker AircraftType] - of: Beechcraft King Air 350, Bell 407,", app.Page);
    }

    [Fact]
    public void AddSendsTheAircraftAndTheListShowsIt()
    {
        app.NewUser();

        app.Type("tap Add Aircraft", "pick AircraftType Pilatus PC-12", "type SeatingCapacity 8", "type AircraftWeight 190", "tap Add Aircraft");

        Assert.Contains("[list AircraftList] 1 item(s)", app.Page);
        Assert.Contains("- Pilatus PC-12 | 8 seats | 190 lb", app.Page);
    }

    [Fact]
    public void TheChosenAircraftCanBeChangedAndRemoved()
    {
        app.NewUser();
        // The second aircraft is added without typing a weight, so it keeps the 180 lb still in
        // the field, as the later check of Bell 407 shows.
        app.Type("tap Add Aircraft", "pick AircraftType Cirrus SR22", "type SeatingCapacity 4", "type AircraftWeight 180", "tap Add Aircraft",
            "pick AircraftType Bell 407", "type SeatingCapacity 6", "tap Add Aircraft");

        // Picking an existing type selects that aircraft, so Change and then Delete act on the
        // Cirrus SR22 and leave the Bell 407.
        app.Type("pick AircraftType Cirrus SR22", "type SeatingCapacity 5", "tap Change Aircraft");
        Assert.Contains("- Cirrus SR22 | 5 seats | 180 lb", app.Page);

        app.Type("tap Delete Aircraft");
        Assert.DoesNotContain("Cirrus SR22 |", app.Page);
        Assert.Contains("- Bell 407 | 6 seats | 180 lb", app.Page);
    }

    [Fact]
    public void AnAircraftWithoutAPositiveSeatingCapacityIsRefusedAndNotListed()
    {
        app.NewUser();

        // A seating capacity of 0 is not positive, so the add is refused with an alert and the
        // list stays empty.
        string shown = app.Type("tap Add Aircraft", "pick AircraftType Cirrus SR22", "type SeatingCapacity 0", "type AircraftWeight 180", "tap Add Aircraft");

        Assert.Contains("[alert] Your Aircraft: Enter the seating capacity and the weight as positive numbers.", shown);
        Assert.Contains("[list AircraftList] 0 item(s)", app.Page);
    }
}
