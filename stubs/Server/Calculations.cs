// Part of the services stand-in: the results computed from the flights and passengers that the
// app uploaded, with the plain formulas below and the rate tables in Data/ (each says where its
// figures come from).
//  - Occupied seat method (OSM): each passenger's share of a flight's hours or miles.
//  - Flight by flight (FBF): a whole flight counts for the purpose of most of its passengers.
//  - "With maintenance": maintenance or training flights (no passengers) are added as business use.
//  - Section 274: a seat is entertainment when its passenger flies for personal reasons or is marked
//    entertainment; Section 280F: a seat is business use when its passenger flies on business.
//  - SIFL: each personal passenger's fare (see sifl-rates.json); SEC incremental cost: a flight's
//    hours times its aircraft's variable cost per hour, for flights with a personal passenger.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace ObleVel.Server;

public static class Calculations
{
    static readonly Lazy<JObject> SIFLRates = new(() => JObject.Parse(Store.DataFile("sifl-rates.json")));
    static readonly Lazy<JObject> VariableCosts = new(() => JObject.Parse(Store.DataFile("variable-costs.json")));

    static double Number(string text) => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0;

    static bool Yes(string flag) => flag == "True";

    static bool IsMaintenance(FlightRecord flight) => Yes(flight.MaintenanceOrTraining);

    static string Percent(double part, double whole) => whole == 0 ? "0.00" : (100 * part / whole).ToString("0.00", CultureInfo.InvariantCulture);

    static string Figure(double value) => value.ToString("0.##", CultureInfo.InvariantCulture);

    /// <summary>The flights of the year (0: this year).</summary>
    public static List<FlightRecord> OfYear(IEnumerable<FlightRecord> flights, int year) =>
        flights.Where(f => f.FlightDate?.StartsWith((year == 0 ? DateTime.Now.Year : year).ToString()) == true).ToList();

    /// <summary>Hours and miles of a flight that count for the seats that match, by seat (OSM) or by flight (FBF).</summary>
    static (double Osm, double Fbf) Share(FlightRecord flight, double amount, Func<PassengerRecord, bool> matches)
    {
        int seats = flight.passengers.Count, matching = flight.passengers.Count(matches);
        return seats == 0 ? (0, 0) : (amount * matching / seats, 2 * matching > seats ? amount : 0);
    }

    static (double Osm, double Fbf, double Total, double Maintenance) Totals(List<FlightRecord> flights, Func<FlightRecord, double> amount, Func<PassengerRecord, bool> matches)
    {
        double osm = 0, fbf = 0, total = 0, maintenance = 0;
        foreach (var flight in flights)
        {
            if (IsMaintenance(flight) && flight.passengers.Count == 0)
            {
                maintenance += amount(flight);
                continue;
            }
            var (o, f) = Share(flight, amount(flight), matches);
            (osm, fbf, total) = (osm + o, fbf + f, total + (flight.passengers.Count == 0 ? 0 : amount(flight)));
        }
        return (osm, fbf, total, maintenance);
    }

    static double Hours(FlightRecord flight) => Number(flight.FlightHours) + Number(flight.ExtraHours);

    static double Miles(FlightRecord flight) => Number(flight.Miles) + Number(flight.ExtraMiles);

    static bool Business(PassengerRecord passenger) => Yes(passenger.BusinessFlight);

    static bool Entertainment(PassengerRecord passenger) => Yes(passenger.PersonalFlight) || Yes(passenger.Entertainment);

    /// <summary>Section 280F business-use results, one for each aircraft.</summary>
    public static List<JObject> BusinessUse(List<FlightRecord> flights) => flights.GroupBy(f => f.Aircraft).Select(aircraft =>
    {
        var all = aircraft.ToList();
        var hours = Totals(all, Hours, Business);
        var miles = Totals(all, Miles, Business);
        return new JObject
        {
            ["Aircraft"] = aircraft.Key,
            ["SuccessFail"] = "Success",
            ["BusinessHours_OSM"] = Figure(hours.Osm),
            ["PersonalHours_OSM"] = Figure(hours.Total - hours.Osm),
            ["BusinessHours_FBF"] = Figure(hours.Fbf),
            ["PersonalHours_FBF"] = Figure(hours.Total - hours.Fbf),
            ["BusinessMiles_OSM"] = Figure(miles.Osm),
            ["PersonalMiles_OSM"] = Figure(miles.Total - miles.Osm),
            ["BusinessMiles_FBF"] = Figure(miles.Fbf),
            ["PersonalMiles_FBF"] = Figure(miles.Total - miles.Fbf),
            ["MaintenanceHours"] = Figure(hours.Maintenance),
            ["MaintenanceMiles"] = Figure(miles.Maintenance),
            ["BusinessUsePercentage_OSM_Hours"] = Percent(hours.Osm, hours.Total),
            ["BusinessUsePercentage_FBF_Hours"] = Percent(hours.Fbf, hours.Total),
            ["BusinessUsePercentage_OSM_Miles"] = Percent(miles.Osm, miles.Total),
            ["BusinessUsePercentage_FBF_Miles"] = Percent(miles.Fbf, miles.Total),
            ["BusinessUsePercentage_OSM_Hours_With_Maintenance"] = Percent(hours.Osm + hours.Maintenance, hours.Total + hours.Maintenance),
            ["BusinessUsePercentage_FBF_Hours_With_Maintenance"] = Percent(hours.Fbf + hours.Maintenance, hours.Total + hours.Maintenance),
            ["BusinessUsePercentage_OSM_Miles_With_Maintenance"] = Percent(miles.Osm + miles.Maintenance, miles.Total + miles.Maintenance),
            ["BusinessUsePercentage_FBF_Miles_With_Maintenance"] = Percent(miles.Fbf + miles.Maintenance, miles.Total + miles.Maintenance)
        };
    }).ToList();

    /// <summary>Section 274 entertainment percentages, one for each aircraft.</summary>
    public static List<JObject> Section274(List<FlightRecord> flights) => flights.GroupBy(f => f.Aircraft).Select(aircraft =>
    {
        var all = aircraft.ToList();
        var hours = Totals(all, Hours, Entertainment);
        var miles = Totals(all, Miles, Entertainment);
        return new JObject
        {
            ["Aircraft"] = aircraft.Key,
            ["EntertainmentPercentage_OSM_Hours"] = Percent(hours.Osm, hours.Total),
            ["EntertainmentPercentage_FBF_Hours"] = Percent(hours.Fbf, hours.Total),
            ["EntertainmentPercentage_OSM_Miles"] = Percent(miles.Osm, miles.Total),
            ["EntertainmentPercentage_FBF_Miles"] = Percent(miles.Fbf, miles.Total),
            ["EntertainmentPercentage_OSM_Hours_With_Maintenance"] = Percent(hours.Osm, hours.Total + hours.Maintenance),
            ["EntertainmentPercentage_FBF_Hours_With_Maintenance"] = Percent(hours.Fbf, hours.Total + hours.Maintenance),
            ["EntertainmentPercentage_OSM_Miles_With_Maintenance"] = Percent(miles.Osm, miles.Total + miles.Maintenance),
            ["EntertainmentPercentage_FBF_Miles_With_Maintenance"] = Percent(miles.Fbf, miles.Total + miles.Maintenance)
        };
    }).ToList();

    /// <summary>The SIFL fare of one personal passenger's flight.</summary>
    public static double SIFL(FlightRecord flight, PassengerRecord passenger)
    {
        var rates = SIFLRates.Value;
        double miles = Miles(flight), fare = (double)rates["terminalCharge"], from = 0;
        foreach (var band in rates["bands"])
        {
            double to = (double)band["upToMiles"];
            fare += Math.Max(0, Math.Min(miles, to) - from) * (double)band["ratePerMile"];
            from = to;
        }
        var multiple = rates["multiples"].First(m => Number(flight.MaximumCertifiedTakeoffWeight) <= (double)m["upToWeight"]);
        bool control = Yes(passenger.ControlPerson) || Yes(passenger.NamedExecutiveOfficer) || Yes(passenger.FivePercentOwner);
        return Math.Round(fare * (double)multiple[control ? "control" : "nonControl"], 2);
    }

    static IEnumerable<(FlightRecord Flight, PassengerRecord Passenger)> PersonalSeats(IEnumerable<FlightRecord> flights) =>
        flights.SelectMany(f => f.passengers.Where(p => Yes(p.PersonalFlight)).Select(p => (f, p)));

    /// <summary>Each personal passenger's SIFL amount on each flight.</summary>
    public static List<JObject> SIFLDetails(IEnumerable<FlightRecord> flights) => PersonalSeats(flights).Select(seat => new JObject
    {
        ["ResponsiblePerson"] = seat.Passenger.ResponsibleEmployee,
        ["SIFLAmount"] = SIFL(seat.Flight, seat.Passenger),
        ["PassengerName"] = seat.Passenger.Name,
        ["Aircraft"] = seat.Flight.Aircraft,
        ["FlightDate"] = seat.Flight.FlightDate,
        ["FlightId"] = seat.Flight.FlightId.ToString(),
        ["DepartureAirport"] = seat.Flight.DepartureAirport,
        ["ArrivalAirport"] = seat.Flight.ArrivalAirport
    }).ToList();

    /// <summary>Each personal passenger's SIFL total for each aircraft.</summary>
    public static List<JObject> SIFLAmounts(IEnumerable<FlightRecord> flights) => PersonalSeats(flights)
        .GroupBy(seat => (seat.Passenger.Name, seat.Flight.Aircraft))
        .Select(g => new JObject { ["Name"] = g.Key.Name, ["Aircraft"] = g.Key.Aircraft, ["SIFLAmount"] = g.Sum(seat => SIFL(seat.Flight, seat.Passenger)).ToString("0.00", CultureInfo.InvariantCulture) })
        .ToList();

    /// <summary>The SEC incremental cost of each flight with a personal passenger.</summary>
    public static List<JObject> IncrementalCosts(IEnumerable<FlightRecord> flights, string email)
    {
        var costs = VariableCosts.Value;
        return flights.Where(f => f.passengers.Any(p => Yes(p.PersonalFlight))).Select(f => new JObject
        {
            ["Email"] = email,
            ["Date"] = f.FlightDate,
            ["Aircraft"] = f.Aircraft,
            ["DepartureAirport"] = f.DepartureAirport,
            ["ArrivalAirport"] = f.ArrivalAirport,
            ["Notes"] = f.FlightNotes,
            ["IncrementalCosts"] = (Hours(f) * (double)(costs["perHour"][f.Aircraft ?? ""] ?? costs["defaultPerHour"])).ToString("0.00", CultureInfo.InvariantCulture),
            ["Passengers"] = string.Join(", ", f.passengers.Where(p => Yes(p.PersonalFlight)).Select(p => p.Name))
        }).ToList();
    }

    /// <summary>The flights as the Flights screen lists them.</summary>
    public static List<JObject> Flights(IEnumerable<FlightRecord> flights) => flights.Select(f => new JObject
    {
        ["FlightId"] = f.FlightId,
        ["FlightHours"] = f.FlightHours,
        ["FlightMiles"] = f.Miles,
        ["Date"] = f.FlightDate,
        ["BlockHours"] = f.BlockHours,
        ["Maintenance"] = f.MaintenanceOrTraining,
        ["ArrivalAirport"] = f.ArrivalAirport,
        ["DepartureAirport"] = f.DepartureAirport,
        ["Repo"] = f.Repo,
        ["Notes"] = f.FlightNotes,
        ["SECIncrementalCosts"] = f.IncrementalCosts,
        ["AdditionalMiles"] = f.ExtraMiles,
        ["AdditionalFlightHours"] = f.ExtraHours,
        ["Aircraft"] = f.Aircraft
    }).ToList();

    /// <summary>Each passenger of each flight, as the Passengers screen lists them.</summary>
    public static List<JObject> Passengers(IEnumerable<FlightRecord> flights) => flights.SelectMany(f => f.passengers.Select(p => new JObject
    {
        ["FlightId"] = f.FlightId.ToString(),
        ["Date"] = f.FlightDate,
        ["Passenger"] = p.Name,
        ["BusinessFlight"] = p.BusinessFlight,
        ["PersonalFlight"] = p.PersonalFlight,
        ["EmployeeSpouseDependent"] = p.EmployeeSpouseDependent,
        ["AgeUnder2"] = p.AgeUnder2,
        ["ControlPerson"] = p.ControlPerson,
        ["SpecifiedIndividual"] = p.SpecifiedIndividual,
        ["FivePercentOwner"] = p.FivePercentOwner,
        ["Entertainment"] = p.Entertainment,
        ["Commuting"] = p.Commuting,
        ["ResponsibleEmployee"] = p.ResponsibleEmployee,
        ["Aircraft"] = f.Aircraft
    })).ToList();
}
