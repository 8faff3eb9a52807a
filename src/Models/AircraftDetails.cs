namespace ObleVel.Models
{
    /// <summary>
    /// Holds an aircraft's type, weight, seating, owner email, and ownership structure as plain
    /// strings.
    /// </summary>
    public class AircraftDetails
    {
        private string aircraftType;
        /// <summary>
        /// Weight and seating are stored as text, so any numeric use of them has to parse them
        /// first.
        /// </summary>
        private string maxAircraftTakeoffWeight;
        private string seatingCapacity;
        private string email;
        private string ownershipStructure;

        public AircraftDetails()
        {
        }

        public string AircraftType
        {
            get => aircraftType;
            set
            {
                aircraftType = value;
            }
        }

        /// <summary>The name that the flight screen's aircraft picker shows: the aircraft's type.</summary>
        public string AircraftName => aircraftType;

        public string MaxAircraftTakeoffWeight
        {
            get => maxAircraftTakeoffWeight;
            set
            {
                maxAircraftTakeoffWeight = value;
            }
        }

        public string SeatingCapacity
        {
            get => seatingCapacity;
            set
            {
                seatingCapacity = value;
            }
        }

        public string Email
        {
            get => email;
            set
            {
                email = value;
            }
        }

        public string OwnershipStructure
        {
            get => ownershipStructure;
            set
            {
                ownershipStructure = value;
            }
        }
    }
}
