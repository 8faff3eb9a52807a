/*
 * Holds one passenger's row for one flight: the FlightId as a string, the date as a DateTime, and
 * the passenger's name, flags and aircraft as strings.
 */
using System;

namespace ObleVel.Models
{
    public class Passengers2
    {
        string flightId;
        public string FlightId { get => flightId; set => flightId = value; }
        /// <summary>
        /// Unlike Passenger, whose Date is a string, Date here is a DateTime and reads
        /// DateTime.MinValue if it is never set.
        /// </summary>
        DateTime date;
        public DateTime Date { get => date; set => date = value; }
        /// <summary>
        /// The passenger's name sits in a property called Passenger; unlike the Passenger class,
        /// this row has no NamedExecutiveOfficer but adds Aircraft.
        /// </summary>
        string passenger;
        public string Passenger { get => passenger; set => passenger = value; }
        string businessFlight;
        public string BusinessFlight { get => businessFlight; set => businessFlight = value; }
        string personalFlight;
        public string PersonalFlight { get => personalFlight; set => personalFlight = value; }
        string employeeSpouseDependent;
        public string EmployeeSpouseDependent { get => employeeSpouseDependent; set => employeeSpouseDependent = value; }
        string ageUnder2;
        public string AgeUnder2 { get => ageUnder2; set => ageUnder2 = value; }
        string controlPerson;
        public string ControlPerson { get => controlPerson; set => controlPerson = value; }
        string specifiedIndividual;
        public string SpecifiedIndividual { get => specifiedIndividual; set => specifiedIndividual = value; }
        string fivePercentOwner;
        public string FivePercentOwner { get => fivePercentOwner; set => fivePercentOwner = value; }
        string entertainment;
        public string Entertainment { get => entertainment; set => entertainment = value; }
        string commuting;
        public string Commuting { get => commuting; set => commuting = value; }
        string responsibleEmployee;
        public string ResponsibleEmployee { get => responsibleEmployee; set => responsibleEmployee = value; }
        string aircraft;
        public string Aircraft { get => aircraft; set => aircraft = value; }
    }
}
