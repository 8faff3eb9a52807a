/*
 * Holds one flight's incremental-cost entry, tagged with an Email, with every value, the date and
 * the cost included, as a string.
 */
namespace ObleVel.Models
{
    public class SECIncrementalCosts
    {
        string email;
        public string Email { get => email; set => email = value; }
        string date;
        public string Date { get => date; set => date = value; }
        string aircraft;
        public string Aircraft { get => aircraft; set => aircraft = value; }
        string departureAirport;
        public string DepartureAirport { get => departureAirport; set => departureAirport = value; }
        string arrivalAirport;
        public string ArrivalAirport { get => arrivalAirport; set => arrivalAirport = value; }
        string notes;
        public string Notes { get => notes; set => notes = value; }
        string incrementalCosts;
        public string IncrementalCosts { get => incrementalCosts; set => incrementalCosts = value; }
        /// <summary>
        /// Passengers is a single string rather than a list, so any number of passengers is held
        /// here as one piece of text.
        /// </summary>
        string passengers;
        public string Passengers { get => passengers; set => passengers = value; }
    }
}
