namespace ObleVel.Models
{
    /// <summary>
    /// Passengers is one string rather than a list, unlike the List&lt;Passenger&gt; in
    /// FlightandPassengers.
    /// </summary>
    public class SECIncrementalCosts
    {
        string email;
        public string Email { set => email = value; }
        string date;
        public string Date { set => date = value; }
        string aircraft;
        public string Aircraft { set => aircraft = value; }
        string departureAirport;
        public string DepartureAirport { set => departureAirport = value; }
        string arrivalAirport;
        public string ArrivalAirport { set => arrivalAirport = value; }
        string notes;
        public string Notes { set => notes = value; }
        /// <summary>
        /// The cost is text, so a missing value stays null, not zero.
        /// </summary>
        string incrementalCosts;
        public string IncrementalCosts { set => incrementalCosts = value; }
        string passengers;
        public string Passengers { set => passengers = value; }
    }
}
