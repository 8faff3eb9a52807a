/*
 * Carries one flight's figures, its aircraft details and its passenger list together in one
 * object. Every value except the passenger list is a string, so distances, hours, weight, seating,
 * date and costs arrive here unparsed. Any parsing happens wherever these strings are read.
 */
using System.Collections.Generic;

namespace ObleVel.Models
{
    /// <summary>
    /// The flight and its passengers as the upload sends them.
    /// </summary>
    public class FlightandPassengers
    {
        string email;
        public string Email { get => email; set => email = value; }
        string miles;
        public string Miles { get => miles; set => miles = value; }
        string flightHours;
        public string FlightHours { get => flightHours; set => flightHours = value; }
        string blockHours;
        public string BlockHours { get => blockHours; set => blockHours = value; }
        string departureAirport;
        public string DepartureAirport { get => departureAirport; set => departureAirport = value; }
        string arrivalAirport;
        public string ArrivalAirport { get => arrivalAirport; set => arrivalAirport = value; }
        string maintenanceOrTraining;
        public string MaintenanceOrTraining { get => maintenanceOrTraining; set => maintenanceOrTraining = value; }
        string repo;
        public string Repo { get => repo; set => repo = value; }
        string flightNotes;
        public string FlightNotes { get => flightNotes; set => flightNotes = value; }
        /// <summary>
        /// A public field, not a property, so it has no accessor logic; it stays null until a list
        /// is assigned, and each entry is a Passenger.
        /// </summary>
        public List<Passenger> passengers;
        string aircraft;
        public string Aircraft { get => aircraft; set => aircraft = value; }
        string maximumCertifiedTakeoffWeight;
        public string MaximumCertifiedTakeoffWeight { get => maximumCertifiedTakeoffWeight; set => maximumCertifiedTakeoffWeight = value; }
        string seatingCapacity;
        public string SeatingCapacity { get => seatingCapacity; set => seatingCapacity = value; }
        string flightDate;
        public string FlightDate { get => flightDate; set => flightDate = value; }
        string ownershipStructure;
        public string OwnershipStructure { get => ownershipStructure; set => ownershipStructure = value; }
        /// <summary>
        /// ExtraMiles and ExtraHours are kept as separate strings beside Miles and FlightHours;
        /// nothing in this class adds them together.
        /// </summary>
        string extraMiles;
        public string ExtraMiles { get => extraMiles; set => extraMiles = value; }
        string extraHours;
        public string ExtraHours { get => extraHours; set => extraHours = value; }
        string secIncrementalCosts;
        /// <summary>
        /// The property is named IncrementalCosts while its backing field is secIncrementalCosts,
        /// so callers and any name-based serializer see IncrementalCosts.
        /// </summary>
        public string IncrementalCosts { get => secIncrementalCosts; set => secIncrementalCosts = value; }
    }
}
