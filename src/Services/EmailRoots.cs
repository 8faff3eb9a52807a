using ObleVel.Models;

namespace ObleVel.Services
{
    /// <summary>The flight log that the flight-log API's EmailFlights sends.</summary>
    public class FlightRootObject
    {
        public string FailedEmail { get; set; }
        public List<Flights> Flights { get; set; }
        public string Year { get; set; }
        public string Advisor { get; set; }
    }

    /// <summary>The passenger log that the flight-log API's EmailLogs sends.</summary>
    public class PassengerRootObject
    {
        public string Person { get; set; }
        public List<Passengers2> Passengers { get; set; }
    }
}
