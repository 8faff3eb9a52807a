using System.Collections.Generic;

namespace ObleVel.Models
{
    /// <summary>
    /// Every property is write-only, so nothing in this class can read a value back; values set
    /// here only leave through reflection over the private fields, such as a field-based
    /// serializer.
    /// </summary>
    public class FlightandPassengers
    {
        string email;
        public string Email { set => email = value; }
        string miles;
        public string Miles { set => miles = value; }
        string flightHours;
        public string FlightHours { set => flightHours = value; }
        string blockHours;
        public string BlockHours { set => blockHours = value; }
        string departureAirport;
        public string DepartureAirport { set => departureAirport = value; }
        string arrivalAirport;
        public string ArrivalAirport { set => arrivalAirport = value; }
        string maintenanceOrTraining;
        public string MaintenanceOrTraining { set => maintenanceOrTraining = value; }
        string repo;
        public string Repo { set => repo = value; }
        string flightNotes;
        public string FlightNotes { set => flightNotes = value; }
        /// <summary>
        /// Public field, not a property, so serializers that skip fields will drop it; it stays
        /// null until assigned, so code walking it must check for null.
        /// </summary>
        public List<Passenger> passengers;
        string aircraft;
        public string Aircraft { set => aircraft = value; }
        string maximumCertifiedTakeoffWeight;
        public string MaximumCertifiedTakeoffWeight { set => maximumCertifiedTakeoffWeight = value; }
        string seatingCapacity;
        public string SeatingCapacity { set => seatingCapacity = value; }
        string flightDate;
        public string FlightDate { set => flightDate = value; }
        string ownershipStructure;
        public string OwnershipStructure { set => ownershipStructure = value; }
        string extraMiles;
        public string ExtraMiles { set => extraMiles = value; }
        string extraHours;
        public string ExtraHours { set => extraHours = value; }
        /// <summary>
        /// The field name differs from its property IncrementalCosts, so field-based and
        /// property-based serialization produce different keys.
        /// </summary>
        string secIncrementalCosts;
        public string IncrementalCosts { set => secIncrementalCosts = value; }
    }
}
