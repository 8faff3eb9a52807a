/*
 * Serves two shapes of passenger data in one class. The first group of properties describes a
 * single passenger: its name, its date, its flags as strings and the FlightId it belongs to. The
 * numbered properties hold eight passengers side by side, and the trailing digit of each name
 * picks the slot. In the numbered groups the names, responsible employees and flight types are
 * strings, while every other flag is a bool.
 */
namespace ObleVel.Models
{
    /// <summary>
    /// One passenger of an uploaded flight, and the eight slots that the Passengers screen sends.
    /// Each passenger flag is stored as a string, not a bool, so its accepted values are whatever
    /// the writer supplies.
    /// </summary>
    public class Passenger
    {
        string name;
        public string Name { get => name; set => name = value; }
        string date;
        public string Date { get => date; set => date = value; }
        string ageUnder2;
        public string AgeUnder2 { get => ageUnder2; set => ageUnder2 = value; }
        string businessFlight;
        public string BusinessFlight { get => businessFlight; set => businessFlight = value; }
        string personalFlight;
        public string PersonalFlight { get => personalFlight; set => personalFlight = value; }
        string controlPerson;
        public string ControlPerson { get => controlPerson; set => controlPerson = value; }
        string specifiedIndividual;
        public string SpecifiedIndividual { get => specifiedIndividual; set => specifiedIndividual = value; }
        string fivePercentOwner;
        public string FivePercentOwner { get => fivePercentOwner; set => fivePercentOwner = value; }
        /// <summary>
        /// Entertainment, Commuting and Date have no numbered counterparts, so the eight slots
        /// carry none of these three values.
        /// </summary>
        string entertainment;
        public string Entertainment { get => entertainment; set => entertainment = value; }
        string commuting;
        public string Commuting { get => commuting; set => commuting = value; }
        string responsibleEmployee;
        public string ResponsibleEmployee { get => responsibleEmployee; set => responsibleEmployee = value; }
        string employeeSpouseDependent;
        public string EmployeeSpouseDependent { get => employeeSpouseDependent; set => employeeSpouseDependent = value; }
        string namedExecutiveOfficer;
        public string NamedExecutiveOfficer { get => namedExecutiveOfficer; set => namedExecutiveOfficer = value; }
        string flightId;
        /// <summary>
        /// FlightId is a string here while Flights keeps FlightId as an int, so relating the two
        /// takes a conversion.
        /// </summary>
        public string FlightId { get => flightId; set => flightId = value; }

        // The eight slots of the Passengers screen, as PassengersViewModel sends them.
        public string Passenger1 { get; set; } public string Passenger2 { get; set; } public string Passenger3 { get; set; } public string Passenger4 { get; set; } public string Passenger5 { get; set; } public string Passenger6 { get; set; } public string Passenger7 { get; set; } public string Passenger8 { get; set; }
        /// <summary>
        /// Every numbered group has exactly eight members, numbered 1 to 8, so a ninth passenger
        /// would need a new property in every group.
        /// </summary>
        public string ResponsibleEmployee1 { get; set; } public string ResponsibleEmployee2 { get; set; } public string ResponsibleEmployee3 { get; set; } public string ResponsibleEmployee4 { get; set; } public string ResponsibleEmployee5 { get; set; } public string ResponsibleEmployee6 { get; set; } public string ResponsibleEmployee7 { get; set; } public string ResponsibleEmployee8 { get; set; }
        /// <summary>
        /// The numbered flags are bools, so an unset slot reads false, while the single-passenger
        /// flags above are strings that read null when unset.
        /// </summary>
        public bool NamedExecutiveOfficer1 { get; set; } public bool NamedExecutiveOfficer2 { get; set; } public bool NamedExecutiveOfficer3 { get; set; } public bool NamedExecutiveOfficer4 { get; set; } public bool NamedExecutiveOfficer5 { get; set; } public bool NamedExecutiveOfficer6 { get; set; } public bool NamedExecutiveOfficer7 { get; set; } public bool NamedExecutiveOfficer8 { get; set; }
        public bool ControlPerson1 { get; set; } public bool ControlPerson2 { get; set; } public bool ControlPerson3 { get; set; } public bool ControlPerson4 { get; set; } public bool ControlPerson5 { get; set; } public bool ControlPerson6 { get; set; } public bool ControlPerson7 { get; set; } public bool ControlPerson8 { get; set; }
        public bool SpecifiedIndividual1 { get; set; } public bool SpecifiedIndividual2 { get; set; } public bool SpecifiedIndividual3 { get; set; } public bool SpecifiedIndividual4 { get; set; } public bool SpecifiedIndividual5 { get; set; } public bool SpecifiedIndividual6 { get; set; } public bool SpecifiedIndividual7 { get; set; } public bool SpecifiedIndividual8 { get; set; }
        public bool FivePercentOwner1 { get; set; } public bool FivePercentOwner2 { get; set; } public bool FivePercentOwner3 { get; set; } public bool FivePercentOwner4 { get; set; } public bool FivePercentOwner5 { get; set; } public bool FivePercentOwner6 { get; set; } public bool FivePercentOwner7 { get; set; } public bool FivePercentOwner8 { get; set; }
        /// <summary>
        /// These follow the same numbering as the other groups, with the last digit as the slot
        /// number: Under21 is slot 1 and Under28 is slot 8.
        /// </summary>
        public bool Under21 { get; set; } public bool Under22 { get; set; } public bool Under23 { get; set; } public bool Under24 { get; set; } public bool Under25 { get; set; } public bool Under26 { get; set; } public bool Under27 { get; set; } public bool Under28 { get; set; }
        /// <summary>
        /// Here the flag is a bool per slot, whereas the single EmployeeSpouseDependent above is a
        /// string.
        /// </summary>
        public bool EmployeeSpouseDependent1 { get; set; } public bool EmployeeSpouseDependent2 { get; set; } public bool EmployeeSpouseDependent3 { get; set; } public bool EmployeeSpouseDependent4 { get; set; } public bool EmployeeSpouseDependent5 { get; set; } public bool EmployeeSpouseDependent6 { get; set; } public bool EmployeeSpouseDependent7 { get; set; } public bool EmployeeSpouseDependent8 { get; set; }
        /// <summary>
        /// The single-passenger part has no FlightType; it carries separate BusinessFlight and
        /// PersonalFlight strings instead.
        /// </summary>
        public string FlightType1 { get; set; } public string FlightType2 { get; set; } public string FlightType3 { get; set; } public string FlightType4 { get; set; } public string FlightType5 { get; set; } public string FlightType6 { get; set; } public string FlightType7 { get; set; } public string FlightType8 { get; set; }
    }
}
