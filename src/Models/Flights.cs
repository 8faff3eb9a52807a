/*
 * Describes one stored flight, keyed by an integer FlightId, with its date held as a DateTime and
 * its other figures and flags held as strings.
 */
using System;

namespace ObleVel.Models
{
    /// <summary>
    /// Every figure except FlightId and Date is held as unparsed text, so numeric checks happen
    /// wherever the text is parsed.
    /// </summary>
    public class Flights
    {
        /// <summary>
        /// FlightId is an int, so an unset flight reads as 0, whereas Passenger and Passengers2
        /// keep FlightId as a string and need a conversion to be matched with it.
        /// </summary>
        int flightId;
        public int FlightId { get => flightId; set => flightId = value; }
        string flightHours;
        public string FlightHours { get => flightHours; set => flightHours = value; }
        string flightMiles;
        public string FlightMiles { get => flightMiles; set => flightMiles = value; }
        /// <summary>
        /// DateTime is a value type, so a Date that is never set reads DateTime.MinValue rather
        /// than null.
        /// </summary>
        DateTime date;
        public DateTime Date { get => date; set => date = value; }
        string blockHours;
        public string BlockHours { get => blockHours; set => blockHours = value; }
        string maintenance;
        public string Maintenance { get => maintenance; set => maintenance = value; }
        string arrivalAirport;
        public string ArrivalAirport { get => arrivalAirport; set => arrivalAirport = value; }
        string departureAirport;
        public string DepartureAirport { get => departureAirport; set => departureAirport = value; }
        string repo;
        public string Repo { get => repo; set => repo = value; }
        string notes;
        public string Notes { get => notes; set => notes = value; }
        /// <summary>
        /// Here the property is named SECIncrementalCosts, while FlightandPassengers exposes its
        /// field of the same name as IncrementalCosts.
        /// </summary>
        string secIncrementalCosts;
        public string SECIncrementalCosts { get => secIncrementalCosts; set => secIncrementalCosts = value; }
        /// <summary>
        /// AdditionalMiles, AdditionalFlightHours and AdditionalBlockHours are held apart from
        /// FlightMiles, FlightHours and BlockHours, and nothing here sums them.
        /// </summary>
        string additionalMiles;
        public string AdditionalMiles { get => additionalMiles; set => additionalMiles = value; }
        string additionalFlightHours;
        public string AdditionalFlightHours { get => additionalFlightHours; set => additionalFlightHours = value; }
        string additionalBlockHours;
        public string AdditionalBlockHours { get => additionalBlockHours; set => additionalBlockHours = value; }
        string foreignTravel;
        public string ForeignTravel { get => foreignTravel; set => foreignTravel = value; }
        string aircraft;
        public string Aircraft { get => aircraft; set => aircraft = value; }
    }
}
