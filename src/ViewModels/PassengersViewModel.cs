/*
 * Collects details for up to eight passenger slots and passes them on in two ways. The write-only
 * properties numbered 1 to 8 fill private fields. OnSendPassengersClicked copies all of those
 * fields into one Models.Passenger and broadcasts it through MessagingCenter. Separately, the
 * Previous* setters stage one slot's earlier values and a PreviousAgeUnder2N setter chooses the
 * slot. Setting PreviousEntertainment then pairs that slot's current values with the staged ones
 * and raises the Passengers event once per block entry. Staged values and the chosen slot persist
 * between uses, so the order of the setters matters and the last slot chosen wins.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using ObleVel.Views;

namespace ObleVel.ViewModels
{
    /// <summary>
    /// State is held in two groups: nine families of eight per-slot fields filled by the numbered
    /// properties, and one set of staged Previous* values plus a slot number that serve a single
    /// slot at a time.
    /// </summary>
    public class PassengersViewModel : BaseViewModel
    {
        List<Models.Passenger> passengers;
        /// <summary>
        /// Bound to the send action; runs OnSendPassengersClicked, which reads whatever the
        /// numbered properties have stored so far.
        /// </summary>
        public Command SendPassengersCommand { get; }
        /// <summary>
        /// Runs CloseModalandSendPassengersClickedAsync, which only closes the modal page; it does
        /// not send passenger data.
        /// </summary>
        public Command CloseModalandSendPassengers { get; }
        /// <summary>
        /// Both commands are created once here, so a view binding to them gets the same instances
        /// for the life of this view model.
        /// </summary>
        public PassengersViewModel()
        {
            passengers = new List<Models.Passenger>();
            SendPassengersCommand = new Command(OnSendPassengersClicked);
            CloseModalandSendPassengers = new Command(CloseModalandSendPassengersClickedAsync);
        }
        /// <summary>
        /// Write-only: values can be pushed in but never read back through the property, so the
        /// only way out is OnSendPassengersClicked or the block sent by PreviousEntertainment.
        /// Until set, the backing field is null.
        /// </summary>
        public string Passenger1
        {
            set
            {
                passenger1 = value;
            }
        }
        public string Passenger2
        {
            set
            {
                passenger2 = value;
            }
        }
        public string Passenger3
        {
            set
            {
                passenger3 = value;
            }
        }
        public string Passenger4
        {
            set
            {
                passenger4 = value;
            }
        }
        public string Passenger5
        {
            set
            {
                passenger5 = value;
            }
        }
        public string Passenger6
        {
            set
            {
                passenger6 = value;
            }
        }
        public string Passenger7
        {
            set
            {
                passenger7 = value;
            }
        }
        public string Passenger8
        {
            set
            {
                passenger8 = value;
            }
        }
        /// <summary>
        /// The trailing digit is the slot number (1 to 8). ResponsibleEmployee11 feeds
        /// responsibleEmployee1, which OnSendPassengersClicked copies to ResponsibleEmployee1 and
        /// which is entry 2 of slot 1's block.
        /// </summary>
        public string ResponsibleEmployee11
        {
            set
            {
                responsibleEmployee1 = value;
            }
        }
        public string ResponsibleEmployee12
        {
            set
            {
                responsibleEmployee2 = value;
            }
        }
        public string ResponsibleEmployee13
        {
            set
            {
                responsibleEmployee3 = value;
            }
        }
        public string ResponsibleEmployee14
        {
            set
            {
                responsibleEmployee4 = value;
            }
        }
        public string ResponsibleEmployee15
        {
            set
            {
                responsibleEmployee5 = value;
            }
        }
        public string ResponsibleEmployee16
        {
            set
            {
                responsibleEmployee6 = value;
            }
        }
        public string ResponsibleEmployee17
        {
            set
            {
                responsibleEmployee7 = value;
            }
        }
        public string ResponsibleEmployee18
        {
            set
            {
                responsibleEmployee8 = value;
            }
        }
        /// <summary>
        /// Boolean flags default to false. A slot whose flag is never set is therefore sent as
        /// false rather than as "unknown", both in the inserted Passenger and in the block.
        /// </summary>
        public bool NamedExecutiveOfficer1
        {
            set
            {
                namedExecutiveOfficer1 = value;
            }
        }
        public bool NamedExecutiveOfficer2
        {
            set
            {
                namedExecutiveOfficer2 = value;
            }
        }
        public bool NamedExecutiveOfficer3
        {
            set
            {
                namedExecutiveOfficer3 = value;
            }
        }
        public bool NamedExecutiveOfficer4
        {
            set
            {
                namedExecutiveOfficer4 = value;
            }
        }
        public bool NamedExecutiveOfficer5
        {
            set
            {
                namedExecutiveOfficer5 = value;
            }
        }
        public bool NamedExecutiveOfficer6
        {
            set
            {
                namedExecutiveOfficer6 = value;
            }
        }
        public bool NamedExecutiveOfficer7
        {
            set
            {
                namedExecutiveOfficer7 = value;
            }
        }
        public bool NamedExecutiveOfficer8
        {
            set
            {
                namedExecutiveOfficer8 = value;
            }
        }
        /// <summary>
        /// Same pattern as the other flag groups: one flag per slot, copied into ControlPerson1 to
        /// ControlPerson8 on send and into entry 4 of the chosen slot's block.
        /// </summary>
        public bool ControlPerson1
        {
            set
            {
                controlPerson1 = value;
            }
        }
        public bool ControlPerson2
        {
            set
            {
                controlPerson2 = value;
            }
        }
        public bool ControlPerson3
        {
            set
            {
                controlPerson3 = value;
            }
        }
        public bool ControlPerson4
        {
            set
            {
                controlPerson4 = value;
            }
        }
        public bool ControlPerson5
        {
            set
            {
                controlPerson5 = value;
            }
        }
        public bool ControlPerson6
        {
            set
            {
                controlPerson6 = value;
            }
        }
        public bool ControlPerson7
        {
            set
            {
                controlPerson7 = value;
            }
        }
        public bool ControlPerson8
        {
            set
            {
                controlPerson8 = value;
            }
        }
        public bool SpecifiedIndividual1
        {
            set
            {
                specifiedIndividual1 = value;
            }
        }
        public bool SpecifiedIndividual2
        {
            set
            {
                specifiedIndividual2 = value;
            }
        }
        public bool SpecifiedIndividual3
        {
            set
            {
                specifiedIndividual3 = value;
            }
        }
        public bool SpecifiedIndividual4
        {
            set
            {
                specifiedIndividual4 = value;
            }
        }
        public bool SpecifiedIndividual5
        {
            set
            {
                specifiedIndividual5 = value;
            }
        }
        public bool SpecifiedIndividual6
        {
            set
            {
                specifiedIndividual6 = value;
            }
        }
        public bool SpecifiedIndividual7
        {
            set
            {
                specifiedIndividual7 = value;
            }
        }
        public bool SpecifiedIndividual8
        {
            set
            {
                specifiedIndividual8 = value;
            }
        }
        public bool FivePercentOwner1
        {
            set
            {
                fivePercentOwner1 = value;
            }
        }
        public bool FivePercentOwner2
        {
            set
            {
                fivePercentOwner2 = value;
            }
        }
        public bool FivePercentOwner3
        {
            set
            {
                fivePercentOwner3 = value;
            }
        }
        public bool FivePercentOwner4
        {
            set
            {
                fivePercentOwner4 = value;
            }
        }
        public bool FivePercentOwner5
        {
            set
            {
                fivePercentOwner5 = value;
            }
        }
        public bool FivePercentOwner6
        {
            set
            {
                fivePercentOwner6 = value;
            }
        }
        public bool FivePercentOwner7
        {
            set
            {
                fivePercentOwner7 = value;
            }
        }
        public bool FivePercentOwner8
        {
            set
            {
                fivePercentOwner8 = value;
            }
        }
        /// <summary>
        /// The final digit is the slot number, not part of an age. AgeUnder23 is slot 3's flag,
        /// copied to Under23 on send and taken as index 2 of the array built for entry 7.
        /// </summary>
        public bool AgeUnder21
        {
            set
            {
                ageUnder21 = value;
            }
        }
        public bool AgeUnder22
        {
            set
            {
                ageUnder22 = value;
            }
        }
        public bool AgeUnder23
        {
            set
            {
                ageUnder23 = value;
            }
        }
        public bool AgeUnder24
        {
            set
            {
                ageUnder24 = value;
            }
        }
        public bool AgeUnder25
        {
            set
            {
                ageUnder25 = value;
            }
        }
        public bool AgeUnder26
        {
            set
            {
                ageUnder26 = value;
            }
        }
        public bool AgeUnder27
        {
            set
            {
                ageUnder27 = value;
            }
        }
        public bool AgeUnder28
        {
            set
            {
                ageUnder28 = value;
            }
        }
        /// <summary>
        /// One flag per slot. On send these become EmployeeSpouseDependent1 to
        /// EmployeeSpouseDependent8, and in the block the chosen slot's flag becomes entry 8.
        /// </summary>
        public bool EmployeeSpouseDependent1
        {
            set
            {
                employeeSpouseDependent1 = value;
            }
        }
        public bool EmployeeSpouseDependent2
        {
            set
            {
                employeeSpouseDependent2 = value;
            }
        }
        public bool EmployeeSpouseDependent3
        {
            set
            {
                employeeSpouseDependent3 = value;
            }
        }
        public bool EmployeeSpouseDependent4
        {
            set
            {
                employeeSpouseDependent4 = value;
            }
        }
        public bool EmployeeSpouseDependent5
        {
            set
            {
                employeeSpouseDependent5 = value;
            }
        }
        public bool EmployeeSpouseDependent6
        {
            set
            {
                employeeSpouseDependent6 = value;
            }
        }
        public bool EmployeeSpouseDependent7
        {
            set
            {
                employeeSpouseDependent7 = value;
            }
        }
        public bool EmployeeSpouseDependent8
        {
            set
            {
                employeeSpouseDependent8 = value;
            }
        }
        /// <summary>
        /// Free text per slot with no checking here. A null or empty value is passed along
        /// unchanged, both to FlightTypeN on send and to entry 10 of the block.
        /// </summary>
        public string FlightType1
        {
            set
            {
                flightType1 = value;
            }
        }
        public string FlightType2
        {
            set
            {
                flightType2 = value;
            }
        }
        public string FlightType3
        {
            set
            {
                flightType3 = value;
            }
        }
        public string FlightType4
        {
            set
            {
                flightType4 = value;
            }
        }
        public string FlightType5
        {
            set
            {
                flightType5 = value;
            }
        }
        public string FlightType6
        {
            set
            {
                flightType6 = value;
            }
        }
        public string FlightType7
        {
            set
            {
                flightType7 = value;
            }
        }
        public string FlightType8
        {
            set
            {
                flightType8 = value;
            }
        }

        /// <summary>Raised for each entry of this slot's block when the flight screen has handed in the slot (see SlotBlock).</summary>
        public event Action<PassengersViewModel, Models.Passengers> Passengers;

        /// <summary>
        /// Entries in each slot's block: name, repo, responsible employee, the six flags (named
        /// executive officer, control person, specified individual, 5% owner, under 21, spouse or
        /// dependent), one reserved entry, flight type, commuting and entertainment; the rest are
        /// reserved and stay empty.
        /// </summary>
        public const int SlotBlock = 22;

        // What the flight screen holds for the slot this view model stands for; PreviousAgeUnder2N
        // tells which slot it is, and PreviousEntertainment, set last, hands the block back.
        int slot;
        /// <summary>
        /// Staged strings stay null until their setters run. A block built before then carries null
        /// as the second value of the matching entry.
        /// </summary>
        string repo, previousPhysicallyOnBoard, previousResponsibleEmployee, previousFlightType;
        /// <summary>
        /// Staged flags default to false. They keep their last value after a block is sent, so the
        /// next block for another slot reuses them unless they are set again.
        /// </summary>
        bool previousNamedExecutiveOfficer, previousControlPerson, previousSpecifiedIndividual, previousFivePercentOwner, previousAgeUnder2, previousEmployeeSpouseDependent, previousCommuting;
        /// <summary>
        /// Repo has no per-slot counterpart; it is sent as entry 1 with null in the first position.
        /// </summary>
        public string Repo { set => repo = value; }
        public string PreviousPhysicallyOnBoard { set => previousPhysicallyOnBoard = value; }
        public string PreviousResponsibleEmployee { set => previousResponsibleEmployee = value; }
        public bool PreviousNamedExecutiveOfficer { set => previousNamedExecutiveOfficer = value; }
        public bool PreviousControlPerson { set => previousControlPerson = value; }
        public bool PreviousSpecifiedIndividual { set => previousSpecifiedIndividual = value; }
        public bool PreviousFivePercentOwner { set => previousFivePercentOwner = value; }
        /// <summary>
        /// The tuple assignment records the slot number and the flag in one step. Each of these
        /// eight setters overwrites slot, so whichever is set last decides which slot
        /// PreviousEntertainment reads.
        /// </summary>
        public bool PreviousAgeUnder21 { set => (slot, previousAgeUnder2) = (1, value); }
        public bool PreviousAgeUnder22 { set => (slot, previousAgeUnder2) = (2, value); }
        public bool PreviousAgeUnder23 { set => (slot, previousAgeUnder2) = (3, value); }
        public bool PreviousAgeUnder24 { set => (slot, previousAgeUnder2) = (4, value); }
        public bool PreviousAgeUnder25 { set => (slot, previousAgeUnder2) = (5, value); }
        public bool PreviousAgeUnder26 { set => (slot, previousAgeUnder2) = (6, value); }
        public bool PreviousAgeUnder27 { set => (slot, previousAgeUnder2) = (7, value); }
        public bool PreviousAgeUnder28 { set => (slot, previousAgeUnder2) = (8, value); }
        public bool PreviousEmployeeSpouseDependent { set => previousEmployeeSpouseDependent = value; }
        public string PreviousFlightType { set => previousFlightType = value; }
        public bool PreviousCommuting { set => previousCommuting = value; }
        /// <summary>
        /// Setting this property is the trigger: its value is stored as entry 12, and the whole
        /// block for the chosen slot is built and sent at once. Every other Previous* value and the
        /// slot must be set before this one. If no PreviousAgeUnder2N setter has run, slot is still
        /// 0, i becomes -1, and the array indexing below throws IndexOutOfRangeException.
        /// </summary>
        public bool PreviousEntertainment
        {
            set
            {
                // Converts the 1-based slot to an array index. For example, PreviousAgeUnder25 =
                // true sets slot to 5, so i is 4 and each array below yields passenger5,
                // responsibleEmployee5, and so on.
                int i = slot - 1;
                // A fresh array of SlotBlock (22) null entries. Only the indices assigned below
                // are filled.
                Models.Passengers[] block = new Models.Passengers[SlotBlock];
                // Each line builds a temporary eight-element array of one field family in slot
                // order and takes element i. The slot's current value is then paired with the
                // matching staged value.
                block[0] = new(new[] { passenger1, passenger2, passenger3, passenger4, passenger5, passenger6, passenger7, passenger8 }[i], previousPhysicallyOnBoard);
                // Repo has no current value, so null fills the first position.
                block[1] = new(null, repo);
                block[2] = new(new[] { responsibleEmployee1, responsibleEmployee2, responsibleEmployee3, responsibleEmployee4, responsibleEmployee5, responsibleEmployee6, responsibleEmployee7, responsibleEmployee8 }[i], previousResponsibleEmployee);
                block[3] = new(new[] { namedExecutiveOfficer1, namedExecutiveOfficer2, namedExecutiveOfficer3, namedExecutiveOfficer4, namedExecutiveOfficer5, namedExecutiveOfficer6, namedExecutiveOfficer7, namedExecutiveOfficer8 }[i], previousNamedExecutiveOfficer);
                block[4] = new(new[] { controlPerson1, controlPerson2, controlPerson3, controlPerson4, controlPerson5, controlPerson6, controlPerson7, controlPerson8 }[i], previousControlPerson);
                block[5] = new(new[] { specifiedIndividual1, specifiedIndividual2, specifiedIndividual3, specifiedIndividual4, specifiedIndividual5, specifiedIndividual6, specifiedIndividual7, specifiedIndividual8 }[i], previousSpecifiedIndividual);
                block[6] = new(new[] { fivePercentOwner1, fivePercentOwner2, fivePercentOwner3, fivePercentOwner4, fivePercentOwner5, fivePercentOwner6, fivePercentOwner7, fivePercentOwner8 }[i], previousFivePercentOwner);
                // Pairs the slot's AgeUnder2N flag with the staged flag from the
                // PreviousAgeUnder2N setter that also chose the slot.
                block[7] = new(new[] { ageUnder21, ageUnder22, ageUnder23, ageUnder24, ageUnder25, ageUnder26, ageUnder27, ageUnder28 }[i], previousAgeUnder2);
                block[8] = new(new[] { employeeSpouseDependent1, employeeSpouseDependent2, employeeSpouseDependent3, employeeSpouseDependent4, employeeSpouseDependent5, employeeSpouseDependent6, employeeSpouseDependent7, employeeSpouseDependent8 }[i], previousEmployeeSpouseDependent);
                // Index 9 is skipped and stays null, as are indices 13 to 21.
                block[10] = new(new[] { flightType1, flightType2, flightType3, flightType4, flightType5, flightType6, flightType7, flightType8 }[i], previousFlightType);
                // Commuting and entertainment have only staged values, so null fills the first
                // position of both.
                block[11] = new(null, previousCommuting);
                block[12] = new(null, value);
                // Raises the event 22 times, in index order 0 to 21, so handlers can tell entries
                // apart by position. Unfilled entries are replaced by an entry built from (null,
                // null), so handlers never receive a null entry. With no subscribers, nothing
                // happens.
                foreach (var entry in block)
                    Passengers?.Invoke(this, entry ?? new(null, null));
            }
        }

        /// <summary>
        /// Backing fields for the numbered properties, one per slot. They are never cleared here,
        /// so values persist across sends until overwritten.
        /// </summary>
        private string passenger1, passenger2, passenger3, passenger4, passenger5, passenger6, passenger7, passenger8;
        private string responsibleEmployee1, responsibleEmployee2, responsibleEmployee3, responsibleEmployee4, responsibleEmployee5, responsibleEmployee6, responsibleEmployee7, responsibleEmployee8;
        private bool namedExecutiveOfficer1, namedExecutiveOfficer2, namedExecutiveOfficer3, namedExecutiveOfficer4, namedExecutiveOfficer5, namedExecutiveOfficer6, namedExecutiveOfficer7, namedExecutiveOfficer8;
        private bool controlPerson1, controlPerson2, controlPerson3, controlPerson4, controlPerson5, controlPerson6, controlPerson7, controlPerson8;
        private bool specifiedIndividual1, specifiedIndividual2, specifiedIndividual3, specifiedIndividual4, specifiedIndividual5, specifiedIndividual6, specifiedIndividual7, specifiedIndividual8;
        private bool fivePercentOwner1, fivePercentOwner2, fivePercentOwner3, fivePercentOwner4, fivePercentOwner5, fivePercentOwner6, fivePercentOwner7, fivePercentOwner8;
        private bool ageUnder21, ageUnder22, ageUnder23, ageUnder24, ageUnder25, ageUnder26, ageUnder27, ageUnder28;
        private bool employeeSpouseDependent1, employeeSpouseDependent2, employeeSpouseDependent3, employeeSpouseDependent4, employeeSpouseDependent5, employeeSpouseDependent6, employeeSpouseDependent7, employeeSpouseDependent8;
        private string flightType1, flightType2, flightType3, flightType4, flightType5, flightType6, flightType7, flightType8;

        /// <summary>
        /// Despite the name, this neither sends data nor awaits anything. It starts popping the top
        /// modal page of the app's main page and returns right away.
        /// </summary>
        public void CloseModalandSendPassengersClickedAsync()
        {
            App.Current.MainPage.Navigation.PopModalAsync();
        }


        /// <summary>
        /// Builds one Passenger with all 72 per-slot values (nine families of eight) and broadcasts
        /// it. Slots the user never filled go out as null strings and false flags.
        /// </summary>
        public void OnSendPassengersClicked()
        {
            // A new object on each call, so a subscriber that keeps an earlier one is not affected
            // by later sends.
            Models.Passenger InsertPassenger = new Models.Passenger();
            InsertPassenger.Passenger1 = passenger1;
            InsertPassenger.Passenger2 = passenger2;
            InsertPassenger.Passenger3 = passenger3;
            InsertPassenger.Passenger4 = passenger4;
            InsertPassenger.Passenger5 = passenger5;
            InsertPassenger.Passenger6 = passenger6;
            InsertPassenger.Passenger7 = passenger7;
            InsertPassenger.Passenger8 = passenger8;

            // Slot N's field always maps to the model's property with the same slot number; keep
            // that pairing if slots are added or reordered.
            InsertPassenger.ResponsibleEmployee1 = responsibleEmployee1; InsertPassenger.ResponsibleEmployee2 = responsibleEmployee2; InsertPassenger.ResponsibleEmployee3 = responsibleEmployee3; InsertPassenger.ResponsibleEmployee4 = responsibleEmployee4; InsertPassenger.ResponsibleEmployee5 = responsibleEmployee5; InsertPassenger.ResponsibleEmployee6 = responsibleEmployee6; InsertPassenger.ResponsibleEmployee7 = responsibleEmployee7; InsertPassenger.ResponsibleEmployee8 = responsibleEmployee8;
            InsertPassenger.NamedExecutiveOfficer1 = namedExecutiveOfficer1;InsertPassenger.NamedExecutiveOfficer2 = namedExecutiveOfficer2;InsertPassenger.NamedExecutiveOfficer3 = namedExecutiveOfficer3;InsertPassenger.NamedExecutiveOfficer4 = namedExecutiveOfficer4;InsertPassenger.NamedExecutiveOfficer5 = namedExecutiveOfficer5;InsertPassenger.NamedExecutiveOfficer6 = namedExecutiveOfficer6;InsertPassenger.NamedExecutiveOfficer7 = namedExecutiveOfficer7;InsertPassenger.NamedExecutiveOfficer8 = namedExecutiveOfficer8;
            InsertPassenger.ControlPerson1 = controlPerson1;InsertPassenger.ControlPerson2 = controlPerson2;InsertPassenger.ControlPerson3 = controlPerson3;InsertPassenger.ControlPerson4 = controlPerson4;InsertPassenger.ControlPerson5 = controlPerson5;InsertPassenger.ControlPerson6 = controlPerson6;InsertPassenger.ControlPerson7 = controlPerson7;InsertPassenger.ControlPerson8 = controlPerson8;
            InsertPassenger.SpecifiedIndividual1 = specifiedIndividual1;InsertPassenger.SpecifiedIndividual2 = specifiedIndividual2; InsertPassenger.SpecifiedIndividual3 = specifiedIndividual3;InsertPassenger.SpecifiedIndividual4 = specifiedIndividual4;InsertPassenger.SpecifiedIndividual5 = specifiedIndividual5;InsertPassenger.SpecifiedIndividual6 = specifiedIndividual6;InsertPassenger.SpecifiedIndividual7 = specifiedIndividual7;InsertPassenger.SpecifiedIndividual8 = specifiedIndividual8;
            InsertPassenger.FivePercentOwner1 = fivePercentOwner1;InsertPassenger.FivePercentOwner2 = fivePercentOwner2;InsertPassenger.FivePercentOwner3 = fivePercentOwner3;InsertPassenger.FivePercentOwner4 = fivePercentOwner4;InsertPassenger.FivePercentOwner5 = fivePercentOwner5;InsertPassenger.FivePercentOwner6 = fivePercentOwner6;InsertPassenger.FivePercentOwner7 = fivePercentOwner7;InsertPassenger.FivePercentOwner8 = fivePercentOwner8;
            // The model's properties drop the "Age" prefix; the final digit is still the slot
            // number.
            InsertPassenger.Under21 = ageUnder21;InsertPassenger.Under22 = ageUnder22; InsertPassenger.Under23 = ageUnder23;InsertPassenger.Under24 = ageUnder24;InsertPassenger.Under25 = ageUnder25;InsertPassenger.Under26 = ageUnder26;InsertPassenger.Under27 = ageUnder27;InsertPassenger.Under28 = ageUnder28;
            InsertPassenger.EmployeeSpouseDependent1 = employeeSpouseDependent1; InsertPassenger.EmployeeSpouseDependent2 = employeeSpouseDependent2;InsertPassenger.EmployeeSpouseDependent3 = employeeSpouseDependent3;InsertPassenger.EmployeeSpouseDependent4 = employeeSpouseDependent4;InsertPassenger.EmployeeSpouseDependent5 = employeeSpouseDependent5;InsertPassenger.EmployeeSpouseDependent6 = employeeSpouseDependent6;InsertPassenger.EmployeeSpouseDependent7 = employeeSpouseDependent7;InsertPassenger.EmployeeSpouseDependent8 = employeeSpouseDependent8;
            InsertPassenger.FlightType1 = flightType1;InsertPassenger.FlightType2 = flightType2;InsertPassenger.FlightType3 = flightType3;InsertPassenger.FlightType4 = flightType4;InsertPassenger.FlightType5 = flightType5;InsertPassenger.FlightType6 = flightType6;InsertPassenger.FlightType7 = flightType7;InsertPassenger.FlightType8 = flightType8;

            // Delivered only to subscribers registered for sender type PassengersViewModel,
            // argument type Models.Passenger and this exact message string. A change to any of the
            // three means they stop receiving it.
            MessagingCenter.Send<PassengersViewModel, Models.Passenger>(this, "InsertPassengersEvent", InsertPassenger);
        }
    }
}
