using System;

namespace ObleVel.Models
{
    /// <summary>
    /// All members are write-only, and every figure except FlightId and Date is held as unparsed
    /// text, so numeric checks happen wherever the text is parsed.
    /// </summary>
    public class Flights
    {
        int flightId;
        public int FlightId { set => flightId = value; }
        string flightHours;
        public string FlightHours { set => flightHours = value; }
        string flightMiles;
        public string FlightMiles { set => flightMiles = value; }
        /// <summary>
        /// DateTime defaults to DateTime.MinValue when never set, unlike the string fields, which
        /// default to null.
        /// </summary>
        DateTime date;
        public DateTime Date { set => date = value; }
        string blockHours;
        public string BlockHours { set => blockHours = value; }
        string maintenance;
        public string Maintenance { set => maintenance = value; }
        string arrivalAirport;
        public string ArrivalAirport { set => arrivalAirport = value; }
        string departureAirport;
        public string DepartureAirport { set => departureAirport = value; }
        string repo;
        public string Repo { set => repo = value; }
        string notes;
        public string Notes { set =>notes = value; }
        /// <summary>
        /// Holds the incremental cost as text under the same field name used in
        /// FlightandPassengers, while the property is named SECIncrementalCosts.
        /// </summary>
        string secIncrementalCosts;
        public string SECIncrementalCosts { set => secIncrementalCosts = value; }
        string additionalMiles;
        public string AdditionalMiles { set => additionalMiles = value; }
        string additionalFlightHours;
        public string AdditionalFlightHours { set => additionalFlightHours = value; }
        string additionalBlockHours;
        public string AdditionalBlockHours { set => additionalBlockHours = value; }
        string foreignTravel;
        public string ForeignTravel { set => foreignTravel = value; }
        string aircraft;
        public string Aircraft { set => aircraft = value; }
    }
}
