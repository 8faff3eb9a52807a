/*
 * Defines the two sqlite-net tables of the local flights database: one row per flight, with fixed
 * numbered columns for up to eight passengers, and one row per saved date range. Each public
 * property becomes a column, and most flight values are text, so numbers such as miles and hours
 * need parsing before any arithmetic. Passenger data is spread over groups of eight properties
 * instead of a child table; slot n of a flight is read from every property whose name ends in n.
 */
using SQLite;

namespace ObleVel.Models
{
    /// <summary>A flight with its eight passenger slots, as the local database keeps it.</summary>
    public class Flightdatum
    {
        /// <summary>
        /// Insert leaves this column out of the SQL, lets SQLite pick the next key and writes it
        /// back, so any value set before inserting is ignored.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string OwnershipStructure { get; set; }
        public string MaximumCertifiedTakeoffWeight { get; set; }
        public string AircraftName { get; set; }
        public string SeatingCapacity { get; set; }
        /// <summary>
        /// Text, so SQL ordering or comparison goes by characters: "10" sorts before "9".
        /// </summary>
        public string Miles { get; set; }
        public string Flighthours { get; set; }
        /// <summary>
        /// With sqlite-net's default settings this column holds ticks, so date-range queries
        /// compare tick counts.
        /// </summary>
        public DateTime FlightDate { get; set; }
        public string Blockthours { get; set; }
        public string DepartureAirport { get; set; }
        public string ArrivalAirport { get; set; }
        public string ExtraHours { get; set; }
        public string ExtraMiles { get; set; }
        public string FlightNotes { get; set; }
        public string Repo { get; set; }
        /// <summary>
        /// Slot n's name; every group below uses the same numbering, so Passenger3's flags are
        /// ControlPerson3, Commuting3 and so on.
        /// </summary>
        public string Passenger1 { get; set; } public string Passenger2 { get; set; } public string Passenger3 { get; set; } public string Passenger4 { get; set; } public string Passenger5 { get; set; } public string Passenger6 { get; set; } public string Passenger7 { get; set; } public string Passenger8 { get; set; }
        public string ResponsibleEmployee1 { get; set; } public string ResponsibleEmployee2 { get; set; } public string ResponsibleEmployee3 { get; set; } public string ResponsibleEmployee4 { get; set; } public string ResponsibleEmployee5 { get; set; } public string ResponsibleEmployee6 { get; set; } public string ResponsibleEmployee7 { get; set; } public string ResponsibleEmployee8 { get; set; }
        /// <summary>
        /// Bool columns start false on a new object, so an unchecked flag and an unused slot both
        /// store 0.
        /// </summary>
        public bool NamedExecutiveOfficer1 { get; set; } public bool NamedExecutiveOfficer2 { get; set; } public bool NamedExecutiveOfficer3 { get; set; } public bool NamedExecutiveOfficer4 { get; set; } public bool NamedExecutiveOfficer5 { get; set; } public bool NamedExecutiveOfficer6 { get; set; } public bool NamedExecutiveOfficer7 { get; set; } public bool NamedExecutiveOfficer8 { get; set; }
        public bool ControlPerson1 { get; set; } public bool ControlPerson2 { get; set; } public bool ControlPerson3 { get; set; } public bool ControlPerson4 { get; set; } public bool ControlPerson5 { get; set; } public bool ControlPerson6 { get; set; } public bool ControlPerson7 { get; set; } public bool ControlPerson8 { get; set; }
        public bool SpecifiedIndividual1 { get; set; } public bool SpecifiedIndividual2 { get; set; } public bool SpecifiedIndividual3 { get; set; } public bool SpecifiedIndividual4 { get; set; } public bool SpecifiedIndividual5 { get; set; } public bool SpecifiedIndividual6 { get; set; } public bool SpecifiedIndividual7 { get; set; } public bool SpecifiedIndividual8 { get; set; }
        public bool FivePercentOwner1 { get; set; } public bool FivePercentOwner2 { get; set; } public bool FivePercentOwner3 { get; set; } public bool FivePercentOwner4 { get; set; } public bool FivePercentOwner5 { get; set; } public bool FivePercentOwner6 { get; set; } public bool FivePercentOwner7 { get; set; } public bool FivePercentOwner8 { get; set; }
        public bool AgeUnder21 { get; set; } public bool AgeUnder22 { get; set; } public bool AgeUnder23 { get; set; } public bool AgeUnder24 { get; set; } public bool AgeUnder25 { get; set; } public bool AgeUnder26 { get; set; } public bool AgeUnder27 { get; set; } public bool AgeUnder28 { get; set; }
        public bool EmployeeSpouseDependent1 { get; set; } public bool EmployeeSpouseDependent2 { get; set; } public bool EmployeeSpouseDependent3 { get; set; } public bool EmployeeSpouseDependent4 { get; set; } public bool EmployeeSpouseDependent5 { get; set; } public bool EmployeeSpouseDependent6 { get; set; } public bool EmployeeSpouseDependent7 { get; set; } public bool EmployeeSpouseDependent8 { get; set; }
        /// <summary>
        /// Plain text to the database; nothing in this class limits it to choices such as those in
        /// PassengersPage.FlightTypes.
        /// </summary>
        public string FlightType1 { get; set; } public string FlightType2 { get; set; } public string FlightType3 { get; set; } public string FlightType4 { get; set; } public string FlightType5 { get; set; } public string FlightType6 { get; set; } public string FlightType7 { get; set; } public string FlightType8 { get; set; }
        public bool Commuting1 { get; set; } public bool Commuting2 { get; set; } public bool Commuting3 { get; set; } public bool Commuting4 { get; set; } public bool Commuting5 { get; set; } public bool Commuting6 { get; set; } public bool Commuting7 { get; set; } public bool Commuting8 { get; set; }
        public bool Entertainment1 { get; set; } public bool Entertainment2 { get; set; } public bool Entertainment3 { get; set; } public bool Entertainment4 { get; set; } public bool Entertainment5 { get; set; } public bool Entertainment6 { get; set; } public bool Entertainment7 { get; set; } public bool Entertainment8 { get; set; }
    }

    /// <summary>The days that the locally saved flights cover.</summary>
    public class datefilters
    {
        /// <summary>
        /// Filled in by Insert as for Flightdatum; each Writedatefilters call adds a new row, so
        /// several ranges can pile up.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// Nothing here requires StartingDate to come before EndingDate; both are stored in the
        /// same tick form as FlightDate.
        /// </summary>
        public DateTime StartingDate { get; set; }
        public DateTime EndingDate { get; set; }
    }
}
