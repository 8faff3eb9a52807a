/*
 * Holds one flight's SIFL record: who is responsible, the passenger, aircraft, date, flight id and
 * both airports.
 */
using System;

namespace ObleVel.Models
{
    public class SIFLDetails
    {
        public string ResponsiblePerson { get; set; }
        /// <summary>
        /// Numeric here, while SIFLAmounts keeps its amount as a string.
        /// </summary>
        public double SIFLAmount { get; set; }

        public string PassengerName { get; set; }

        public string Aircraft { get; set; }

        public DateTime FlightDate { get; set; }
        public string FlightId { get; set; }
        public string DepartureAirport { get; set; }    

        public string ArrivalAirport { get; set; }

    }
}
