using System;

namespace ObleVel.Models
{
    /// <summary>
    /// Same flags as Passenger, but with DateTime Date and Aircraft in place of Name and
    /// NamedExecutiveOfficer; the two types are not interchangeable.
    /// </summary>
    public class Passengers2
    {
        string flightId;
        public string FlightId { set =>flightId = value; }
        /// <summary>
        /// Defaults to DateTime.MinValue when never set.
        /// </summary>
        DateTime date;
        public DateTime Date { set => date = value; }
        /// <summary>
        /// A single passenger's value goes in the property named Passenger, which shares its name
        /// with the Passenger class.
        /// </summary>
        string passenger;
        public string Passenger { set => passenger = value; }
        string businessFlight;
        public string BusinessFlight { set => businessFlight = value; }
        string personalFlight;
        public string PersonalFlight { set => personalFlight = value; }
        string employeeSpouseDependent;
        public string EmployeeSpouseDependent { set => employeeSpouseDependent = value; }
        string ageUnder2;
        public string AgeUnder2 { set => ageUnder2 = value; }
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
        string aircraft;
        public string Aircraft { set => aircraft = value; }
    }
}
