namespace ObleVel.Models
{
    /// <summary>
    /// Each passenger flag is stored as a string, not a bool, so its accepted values are whatever
    /// the writer supplies.
    /// </summary>
    public class Passenger
    {
        string name;
        public string Name { set => name = value; }
        /// <summary>
        /// Date is text here, whereas Passengers2 keeps it as a DateTime.
        /// </summary>
        string date;
        public string Date { set => date = value; }
        string ageUnder2;
        public string AgeUnder2 { set => ageUnder2 = value; }
        string businessFlight;
        public string BusinessFlight { set => businessFlight = value; }
        string personalFlight;
        public string PersonalFlight { set => personalFlight = value; }
        string controlPerson;
        public string ControlPerson { set => controlPerson = value; }
        string specifiedIndividual;
        public string SpecifiedIndividual { set => specifiedIndividual = value; }
        string fivePercentOwner;
        public string FivePercentOwner { set => fivePercentOwner = value; }
        string entertainment;
        public string Entertainment { set => entertainment = value; }
        string commuting;
        public string Commuting { set => commuting = value; }
        string responsibleEmployee;
        public string ResponsibleEmployee { set => responsibleEmployee = value; }
        string employeeSpouseDependent;
        public string EmployeeSpouseDependent { set => employeeSpouseDependent = value; }
        string namedExecutiveOfficer;
        public string NamedExecutiveOfficer { set => namedExecutiveOfficer = value; }
        /// <summary>
        /// FlightId is a string here but an int in Flights, so matching passengers to flights needs
        /// a conversion.
        /// </summary>
        string flightId;
        public string FlightId { set => flightId = value; }
    }
}
