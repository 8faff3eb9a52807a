/*
 * Backs the flight entry form. It holds every field the form binds to, and on data load it fetches
 * the repo value and the aircraft list from the service. On submit it checks the entry, posts it
 * as JSON and keeps a copy in the local database. Submission also pushes each of the eight
 * passenger slots into a fresh PassengersViewModel, collects whatever those raise through their
 * Passengers event into one flat list of strings, and copies that list back into the slot
 * properties. Results reach the page only as MessagingCenter messages: InputValidationFailed for
 * rejections and failures, and UpdateFlightDataMessage at the end of every non-maintenance submit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using System.Diagnostics;
using ObleVel.Models;

namespace ObleVel.ViewModels
{
    /// <summary>
    /// Most slot fields come in eights, numbered 1 to 8 for passenger slots 1 to 8. The age fields
    /// are the exception: they are named AgeUnder21 to AgeUnder28 but still stand for slots 1 to 8,
    /// since submit pairs ageUnder21 with slot 1 and ageUnder28 with slot 8. The methods read the
    /// private backing fields directly. The handlers that copy values back write through the
    /// properties, so those writes notify bindings.
    /// </summary>
    public class EnterFlightDataViewModel : BaseViewModel
    {
       
        // Class member to instantiate intelisense usage
        public FlightandPassengers fps;
      
        /// <summary>
        /// Runs UploadFlightandPassengers. Because that method is async void, the command's call
        /// returns as soon as the method reaches its first await, before the upload or save has
        /// finished.
        /// </summary>
        public Command UploadFlightandPassengersCommand { get; }
        /// <summary>
        /// Only wires up the command and the starting validity flags; the repo, aircraft list and
        /// passenger subscription are set up later in OnDataLoadAsync.
        /// </summary>
        public EnterFlightDataViewModel()
        {
            // The command is created first. The validity flags below are written to their fields,
            // not through the properties, so no change notification is raised for these starting
            // values.
            UploadFlightandPassengersCommand = new Command(UploadFlightandPassengers);

            //initialized to true initially without warning message to user (red entry)
            milesValid = true;
            flightHoursValid = true;
            departureAirportValid = true;
            arrivalAirportValid = true;
        }

        //Client Side Validation Before Submission
        private bool milesValid;
        /// <summary>
        /// The four validity flags have setters only, so a binding can write them but nothing can
        /// read them through the property. Within this class only the constructor touches their
        /// fields, and the submit checks do not consult them.
        /// </summary>
        public bool MilesValid
        {
            set { SetProperty(ref milesValid, value); }
        }
        private bool flightHoursValid;
        public bool FlightHoursValid
        {
            set { SetProperty(ref flightHoursValid, value); }
        }
        private bool departureAirportValid;
        public bool DepartureAirportValid
        {
            set { SetProperty(ref departureAirportValid, value); }
        }
        private bool arrivalAirportValid;
        public bool ArrivalAirportValid
        {
            set { SetProperty(ref arrivalAirportValid, value); }
        }
        #region FlightDataMemberVariables

        private List<AircraftDetails> aircraftList;
        /// <summary>
        /// Replaced on each data load with whatever the service's aircraft list decodes to. There
        /// is no getter, so the load loop iterates the backing field aircraftList instead.
        /// </summary>
        public List<AircraftDetails> AircraftList
        {
            set { SetProperty(ref aircraftList, value); }
        }

        private ObservableCollection<string> aircraftType;

        /// <summary>
        /// Picker entries: one aircraft name per loaded aircraft, followed by a final manual-input
        /// entry. A new collection is assigned on each load, and the later Add calls raise the
        /// ObservableCollection change events that bound pickers follow.
        /// </summary>
        public ObservableCollection<string> AircraftType
        {
            get => aircraftType;
            set { SetProperty(ref aircraftType, value); }
        }

        /// <summary>
        /// Given an empty list on each data load. Inside UploadFlightandPassengers a local list
        /// with the same name hides this field, so that method's passengers means the slot view
        /// models.
        /// </summary>
        private List<Passenger> passengers;

        private string incrementalCosts;
        /// <summary>
        /// Kept as text. Only the exact string "1" blocks submission, so any other value, including
        /// null, "01" or " 1", lets the entry go on to the field checks. The value is also uploaded
        /// unchanged as IncrementalCosts.
        /// </summary>
        public string IncrementalCosts {
            get => incrementalCosts;
            set { SetProperty(ref incrementalCosts, value); }
        }

        private string aircraftName;
        /// <summary>
        /// Required on submit: null or empty rejects the entry, but whitespace alone passes,
        /// because no trimming is done. The value is uploaded as Aircraft and saved locally as
        /// AircraftName.
        /// </summary>
        public string AircraftName
        {
            get => aircraftName;
            set { SetProperty(ref aircraftName, value); }
        }

        private string maximumCertifiedTakeoffWeight;
        /// <summary>
        /// Required like AircraftName and only checked for null or empty. It is never parsed, so
        /// any non-empty text is accepted and uploaded as typed.
        /// </summary>
        public string MaximumCertifiedTakeoffWeight
        {
            get => maximumCertifiedTakeoffWeight;
            set { SetProperty(ref maximumCertifiedTakeoffWeight, value); }
        }

        private string seatingCapacity;
        /// <summary>
        /// Checked on submit the same way as the takeoff weight: present or not, with no numeric
        /// check.
        /// </summary>
        public string SeatingCapacity
        {
            get => seatingCapacity;
            set { SetProperty(ref seatingCapacity, value); }
        }

        private string extramiles;
        /// <summary>
        /// Compared to Miles by plain string equality in the submit check: when Miles equals
        /// ExtraMiles, the miles count as not entered. For example, Miles "40" with ExtraMiles "40"
        /// counts as no miles, while Miles "40.0" with ExtraMiles "40" counts as entered, since
        /// nothing is parsed.
        /// </summary>
        public string ExtraMiles
        {
            get => extramiles;
            set { SetProperty(ref extramiles, value); }
        }

        private string extrahours;
        /// <summary>
        /// Plays the same part for Flighthours that ExtraMiles plays for Miles: Flighthours equal
        /// to ExtraHours counts as no hours entered.
        /// </summary>
        public string ExtraHours
        {
            get => extrahours;
            set { SetProperty(ref extrahours, value); }
        }

        private string ownershipStructure;
        public string OwnershipStructure
        {
            get => ownershipStructure;
            set { SetProperty(ref ownershipStructure, value); }
        }

        private string miles;
        /// <summary>
        /// Miles and Flighthours form one either-or requirement. The entry is rejected only when
        /// both are missing, where missing means null, empty, "0", or equal to the matching extra
        /// value. For example, Miles "0" with Flighthours "1.5" (and ExtraHours anything else)
        /// passes, while Miles "" with Flighthours "0" is rejected.
        /// </summary>
        public string Miles
        {
            get => miles;
            set { SetProperty(ref miles, value); }
        }

        private string flighthours;
        /// <summary>
        /// Compared as text, so "0.0" or "00" is not the string "0" and counts as entered hours.
        /// </summary>
        public string Flighthours
        {
            get => flighthours;
            set { SetProperty(ref flighthours, value); }
        }

        private string flightNotes;
        /// <summary>
        /// Optional: never checked, and sent and saved exactly as entered.
        /// </summary>
        public string FlightNotes {
            get => flightNotes;
            set { SetProperty(ref flightNotes, value); }
        }

        private string blockthours;
        /// <summary>
        /// Required on its own, unlike miles and hours: null, empty or exactly "0" rejects the
        /// entry no matter what Miles and Flighthours hold.
        /// </summary>
        public string Blockthours
        {
            get => blockthours;
            set { SetProperty(ref blockthours, value); }
        }

        private string departureAirport;
        /// <summary>
        /// Not checked on submit. It is passed to the upload and the local save as entered, even
        /// when empty.
        /// </summary>
        public string DepartureAirport
        {
            get => departureAirport;
            set { SetProperty(ref departureAirport, value); }
        }

        private string arrivalAirport;
        /// <summary>
        /// Treated like DepartureAirport: no check on submit, passed through as entered.
        /// </summary>
        public string ArrivalAirport
        {
            get => arrivalAirport;
            set { SetProperty(ref arrivalAirport, value); }
        }

        private bool isMaintenanceToggled;
        /// <summary>
        /// Chooses between two submit outcomes. When true, the local save and the success alert are
        /// skipped, and only a successful upload moves on to maintenance entry. When false, the
        /// flight is saved locally even after a failed upload, and the update message is sent. The
        /// value is also uploaded as "True" or "False" in MaintenanceOrTraining.
        /// </summary>
        public bool IsMaintenanceToggled {
            get => isMaintenanceToggled;
            set { SetProperty(ref isMaintenanceToggled, value); }
        }

        private DateTime flightDate = DateTime.Today;
        /// <summary>
        /// Starts as today's date at midnight. It is uploaded as yyyy-MM-dd text for the flight and
        /// for each passenger, and its date part becomes both ends of the saved date filter.
        /// </summary>
        public DateTime FlightDate
        {
            get => flightDate;
            set { SetProperty(ref flightDate, value); }
        }

        #endregion FlightDataMemberVariables
        #region passengerdatamembervariables

        private string repo;
        /// <summary>
        /// Filled from the service during data load, and again from entry 1 of the collected list
        /// when a slot round trip completes. The same value goes to all eight slot view models, to
        /// the upload and to the local save.
        /// </summary>
        public string Repo
        {
            set { SetProperty(ref repo, value); }
        }
        private string passenger1;
        /// <summary>
        /// Passenger names for slots 1 to 8. A slot whose name is null or empty is left out of the
        /// uploaded passenger list but is still saved locally with all its flags.
        /// </summary>
        public string Passenger1
        {
            set { SetProperty(ref passenger1, value); }
        }
        private string passenger2;
        public string Passenger2
        {
            set { SetProperty(ref passenger2, value); }
        }
        private string passenger3;
        public string Passenger3
        {
            set { SetProperty(ref passenger3, value); }
        }
        private string passenger4;
        public string Passenger4
        {
            set { SetProperty(ref passenger4, value); }
        }

        private string passenger5;
        public string Passenger5
        {
            set { SetProperty(ref passenger5, value); }
        }
        private string passenger6;
        public string Passenger6
        {
            set { SetProperty(ref passenger6, value); }
        }
        private string passenger7;
        public string Passenger7
        {
            set { SetProperty(ref passenger7, value); }
        }
        private string passenger8;
        public string Passenger8
        {
            set { SetProperty(ref passenger8, value); }
        }
        //User Responsible For Each Passenger On the Flight (Usually the Time Keeper)
        private string responsibleEmployee1;
        /// <summary>
        /// One per slot and sent with that slot's passenger. It is never checked on submit, so a
        /// named passenger may go out with an empty responsible employee.
        /// </summary>
        public string ResponsibleEmployee1
        {
            set { SetProperty(ref responsibleEmployee1, value); }
        }
        private string responsibleEmployee2;
        public string ResponsibleEmployee2
        {
            set { SetProperty(ref responsibleEmployee2, value); }
        }
        private string responsibleEmployee3;
        public string ResponsibleEmployee3
        {
            set { SetProperty(ref responsibleEmployee3, value); }
        }
        private string responsibleEmployee4;
        public string ResponsibleEmployee4
        {
            set { SetProperty(ref responsibleEmployee4, value); }
        }

        private string responsibleEmployee5;
        public string ResponsibleEmployee5
        {
            set { SetProperty(ref responsibleEmployee5, value); }
        }
        private string responsibleEmployee6;
        public string ResponsibleEmployee6
        {
            set { SetProperty(ref responsibleEmployee6, value); }
        }
        private string responsibleEmployee7;
        public string ResponsibleEmployee7
        {
            set { SetProperty(ref responsibleEmployee7, value); }
        }
        private string responsibleEmployee8;
        public string ResponsibleEmployee8
        {
            set { SetProperty(ref responsibleEmployee8, value); }
        }

        private bool namedExecutiveOfficer1;
        /// <summary>
        /// These yes/no flags, like the groups below, are uploaded as "True" or "False" from
        /// bool.ToString. After the slot round trip they are read back by comparing the collected
        /// text with "True". In each slot's block this flag sits at offset 3.
        /// </summary>
        public bool NamedExecutiveOfficer1
        {
            set { SetProperty(ref namedExecutiveOfficer1, value); }
        }
        private bool namedExecutiveOfficer2;
        public bool NamedExecutiveOfficer2
        {
            set { SetProperty(ref namedExecutiveOfficer2, value); }
        }
        private bool namedExecutiveOfficer3;
        public bool NamedExecutiveOfficer3
        {
            set { SetProperty(ref namedExecutiveOfficer3, value); }
        }
        private bool namedExecutiveOfficer4;
        public bool NamedExecutiveOfficer4
        {
            set { SetProperty(ref namedExecutiveOfficer4, value); }
        }

        private bool namedExecutiveOfficer5;
        public bool NamedExecutiveOfficer5
        {
            set { SetProperty(ref namedExecutiveOfficer5, value); }
        }
        private bool namedExecutiveOfficer6;
        public bool NamedExecutiveOfficer6
        {
            set { SetProperty(ref namedExecutiveOfficer6, value); }
        }
        private bool namedExecutiveOfficer7;
        public bool NamedExecutiveOfficer7
        {
            set { SetProperty(ref namedExecutiveOfficer7, value); }
        }
        private bool namedExecutiveOfficer8;
        public bool NamedExecutiveOfficer8
        {
            set { SetProperty(ref namedExecutiveOfficer8, value); }
        }

        private bool controlPerson1;
        /// <summary>
        /// One flag per slot, passed to the matching slot view model on submit and read back from
        /// offset 4 of that slot's block, for example index 26 for slot 2.
        /// </summary>
        public bool ControlPerson1
        {
            set { SetProperty(ref controlPerson1, value); }
        }
        private bool controlPerson2;
        public bool ControlPerson2
        {
            set { SetProperty(ref controlPerson2, value); }
        }
        private bool controlPerson3;
        public bool ControlPerson3
        {
            set { SetProperty(ref controlPerson3, value); }
        }
        private bool controlPerson4;
        public bool ControlPerson4
        {
            set { SetProperty(ref controlPerson4, value); }
        }

        private bool controlPerson5;
        public bool ControlPerson5
        {
            set { SetProperty(ref controlPerson5, value); }
        }
        private bool controlPerson6;
        public bool ControlPerson6
        {
            set { SetProperty(ref controlPerson6, value); }
        }
        private bool controlPerson7;
        public bool ControlPerson7
        {
            set { SetProperty(ref controlPerson7, value); }
        }
        private bool controlPerson8;
        public bool ControlPerson8
        {
            set { SetProperty(ref controlPerson8, value); }
        }

        private bool specifiedIndividual1;
        /// <summary>
        /// Read back from offset 5 of each slot's block, for example index 5 for slot 1 and 49 for
        /// slot 3.
        /// </summary>
        public bool SpecifiedIndividual1
        {
            set { SetProperty(ref specifiedIndividual1, value); }
        }
        private bool specifiedIndividual2;
        public bool SpecifiedIndividual2
        {
            set { SetProperty(ref specifiedIndividual2, value); }
        }
        private bool specifiedIndividual3;
        public bool SpecifiedIndividual3
        {
            set { SetProperty(ref specifiedIndividual3, value); }
        }
        private bool specifiedIndividual4;
        public bool SpecifiedIndividual4
        {
            set { SetProperty(ref specifiedIndividual4, value); }
        }

        private bool specifiedIndividual5;
        public bool SpecifiedIndividual5
        {
            set { SetProperty(ref specifiedIndividual5, value); }
        }
        private bool specifiedIndividual6;
        public bool SpecifiedIndividual6
        {
            set { SetProperty(ref specifiedIndividual6, value); }
        }
        private bool specifiedIndividual7;
        public bool SpecifiedIndividual7
        {
            set { SetProperty(ref specifiedIndividual7, value); }
        }
        private bool specifiedIndividual8;
        public bool SpecifiedIndividual8
        {
            set { SetProperty(ref specifiedIndividual8, value); }
        }

        private bool fivePercentOwner1;
        /// <summary>
        /// Read back from offset 6 of each slot's block, for example index 72 for slot 4.
        /// </summary>
        public bool FivePercentOwner1
        {
            set { SetProperty(ref fivePercentOwner1, value); }
        }
        private bool fivePercentOwner2;
        public bool FivePercentOwner2
        {
            set { SetProperty(ref fivePercentOwner2, value); }
        }
        private bool fivePercentOwner3;
        public bool FivePercentOwner3
        {
            set { SetProperty(ref fivePercentOwner3, value); }
        }
        private bool fivePercentOwner4;
        public bool FivePercentOwner4
        {
            set { SetProperty(ref fivePercentOwner4, value); }
        }

        private bool fivePercentOwner5;
        public bool FivePercentOwner5
        {
            set { SetProperty(ref fivePercentOwner5, value); }
        }
        private bool fivePercentOwner6;
        public bool FivePercentOwner6
        {
            set { SetProperty(ref fivePercentOwner6, value); }
        }
        private bool fivePercentOwner7;
        public bool FivePercentOwner7
        {
            set { SetProperty(ref fivePercentOwner7, value); }
        }
        private bool fivePercentOwner8;
        public bool FivePercentOwner8
        {
            set { SetProperty(ref fivePercentOwner8, value); }
        }

        private bool ageUnder21;
        /// <summary>
        /// Despite the numbers in their names, these are the age flags of slots 1 to 8. ageUnder21
        /// belongs to slot 1, ageUnder22 to slot 2, and so on to ageUnder28 for slot 8. Each is
        /// read back from offset 7 of its slot's block.
        /// </summary>
        public bool AgeUnder21
        {
            set { SetProperty(ref ageUnder21, value); }
        }
        private bool ageUnder22;
        public bool AgeUnder22
        {
            set { SetProperty(ref ageUnder22, value); }
        }
        private bool ageUnder23;
        public bool AgeUnder23
        {
            set { SetProperty(ref ageUnder23, value); }
        }
        private bool ageUnder24;
        public bool AgeUnder24
        {
            set { SetProperty(ref ageUnder24, value); }
        }

        private bool ageUnder25;
        public bool AgeUnder25
        {
            set { SetProperty(ref ageUnder25, value); }
        }
        private bool ageUnder26;
        public bool AgeUnder26
        {
            set { SetProperty(ref ageUnder26, value); }
        }
        private bool ageUnder27;
        public bool AgeUnder27
        {
            set { SetProperty(ref ageUnder27, value); }
        }
        private bool ageUnder28;
        public bool AgeUnder28
        {
            set { SetProperty(ref ageUnder28, value); }
        }

        private bool employeeSpouseDependent1;
        /// <summary>
        /// Read back from offset 8 of each slot's block, the last of the six consecutive flags, for
        /// example index 30 for slot 2.
        /// </summary>
        public bool EmployeeSpouseDependent1
        {
            set { SetProperty(ref employeeSpouseDependent1, value); }
        }
        private bool employeeSpouseDependent2;
        public bool EmployeeSpouseDependent2
        {
            set { SetProperty(ref employeeSpouseDependent2, value); }
        }
        private bool employeeSpouseDependent3;
        public bool EmployeeSpouseDependent3
        {
            set { SetProperty(ref employeeSpouseDependent3, value); }
        }
        private bool employeeSpouseDependent4;
        public bool EmployeeSpouseDependent4
        {
            set { SetProperty(ref employeeSpouseDependent4, value); }
        }

        private bool employeeSpouseDependent5;
        public bool EmployeeSpouseDependent5
        {
            set { SetProperty(ref employeeSpouseDependent5, value); }
        }
        private bool employeeSpouseDependent6;
        public bool EmployeeSpouseDependent6
        {
            set { SetProperty(ref employeeSpouseDependent6, value); }
        }
        private bool employeeSpouseDependent7;
        public bool EmployeeSpouseDependent7
        {
            set { SetProperty(ref employeeSpouseDependent7, value); }
        }
        private bool employeeSpouseDependent8;
        public bool EmployeeSpouseDependent8
        {
            set { SetProperty(ref employeeSpouseDependent8, value); }
        }
        //flight type for each passenger
        private string flightType1;
        public string FlightType1
        {
            set { SetProperty(ref flightType1, value); }
        }
        private string flightType2;
        public string FlightType2
        {
            set { SetProperty(ref flightType2, value); }
        }
        private string flightType3;
        public string FlightType3
        {
            set { SetProperty(ref flightType3, value); }
        }
        private string flightType4;
        public string FlightType4
        {
            set { SetProperty(ref flightType4, value); }
        }

        private string flightType5;
        public string FlightType5
        {
            set { SetProperty(ref flightType5, value); }
        }
        private string flightType6;
        public string FlightType6
        {
            set { SetProperty(ref flightType6, value); }
        }
        private string flightType7;
        public string FlightType7
        {
            set { SetProperty(ref flightType7, value); }
        }
        private string flightType8;
        public string FlightType8
        {
            set { SetProperty(ref flightType8, value); }
        }

        private bool commuting1;
        /// <summary>
        /// Declared in pairs per slot, commuting then entertainment, and read back from offsets 11
        /// and 12. Unlike the other slot fields, they are not set by
        /// PassengersViewModel_Passengers, so that message leaves them as they were.
        /// </summary>
        public bool Commuting1
        {
            set { SetProperty(ref commuting1, value); }
        }
        private bool entertainment1;
        public bool Entertainment1
        {
            set { SetProperty(ref entertainment1, value); }
        }
        private bool commuting2;
        public bool Commuting2
        {
            set { SetProperty(ref commuting2, value); }
        }
        private bool entertainment2;
        public bool Entertainment2
        {
            set { SetProperty(ref entertainment2, value); }
        }

        private bool commuting3;
        public bool Commuting3
        {
            set { SetProperty(ref commuting3, value); }
        }
        private bool entertainment3;
        public bool Entertainment3
        {
            set { SetProperty(ref entertainment3, value); }
        }
        private bool commuting4;
        public bool Commuting4
        {
            set { SetProperty(ref commuting4, value); }
        }
        private bool entertainment4;
        public bool Entertainment4
        {
            set { SetProperty(ref entertainment4, value); }
        }

        private bool commuting5;
        public bool Commuting5
        {
            set { SetProperty(ref commuting5, value); }
        }
        private bool entertainment5;
        public bool Entertainment5
        {
            set { SetProperty(ref entertainment5, value); }
        }
        private bool commuting6;
        public bool Commuting6
        {
            set { SetProperty(ref commuting6, value); }
        }
        private bool entertainment6;
        public bool Entertainment6
        {
            set { SetProperty(ref entertainment6, value); }
        }

        private bool commuting7;
        public bool Commuting7
        {
            set { SetProperty(ref commuting7, value); }
        }
        private bool entertainment7;
        public bool Entertainment7
        {
            set { SetProperty(ref entertainment7, value); }
        }
        private bool commuting8;
        public bool Commuting8
        {
            set { SetProperty(ref commuting8, value); }
        }
        private bool entertainment8;
        public bool Entertainment8
        {
            set { SetProperty(ref entertainment8, value); }
        }
        #endregion
        /// <summary>
        /// Handles the submit command. It builds one passenger view model per slot, rejects the
        /// entry under incremental-cost accounting or when required fields are missing, and
        /// otherwise uploads the flight, saves it locally, then either navigates to maintenance
        /// entry once the flight is uploaded or broadcasts an update. Being async void, exceptions
        /// outside the try blocks are not returned to the caller.
        /// </summary>
        private async void UploadFlightandPassengers()
        {
            // Set only after a success status with an empty body. The closing block reads it to
            // decide whether maintenance mode navigates.
            bool uploaded = false;
            // A fresh set of eight slot view models is made on every submit; index i holds slot i
            // + 1.
            List<PassengersViewModel> passengers = new List<PassengersViewModel>();
            // The count of eight is fixed and matches the eight numbered fields of each slot
            // group.
            for (int i = 0; i < 8; i++)
            {
                var viewModel = new PassengersViewModel();

                passengers.Add(viewModel);
                // The handler is attached after Add and before any value is assigned below, so
                // anything the view model raises while its Previous values are set reaches
                // PassengersVM_Passengers. Each submit attaches it to eight new objects.
                viewModel.Passengers += PassengersVM_Passengers;
            }
            // Every slot gets the same repo value; the remaining lines copy the slot's own fields
            // into the Previous properties of its view model.
            passengers[0].Repo = repo;
       
            passengers[0].PreviousPhysicallyOnBoard = passenger1;
            passengers[0].PreviousResponsibleEmployee = responsibleEmployee1;
            passengers[0].PreviousNamedExecutiveOfficer = namedExecutiveOfficer1;
            passengers[0].PreviousControlPerson = controlPerson1;
            passengers[0].PreviousSpecifiedIndividual = specifiedIndividual1;
            passengers[0].PreviousFivePercentOwner = fivePercentOwner1;
            // Each slot's age field goes to the property that shares its number: slot 1 to
            // PreviousAgeUnder21, slot 2 to PreviousAgeUnder22, and so on.
            passengers[0].PreviousAgeUnder21 = ageUnder21;
            passengers[0].PreviousEmployeeSpouseDependent = employeeSpouseDependent1;
            passengers[0].PreviousFlightType = flightType1;
            passengers[0].PreviousCommuting = commuting1;
            passengers[0].PreviousEntertainment = entertainment1;

            passengers[1].Repo = repo;
            passengers[1].PreviousPhysicallyOnBoard = passenger2;
            passengers[1].PreviousResponsibleEmployee = responsibleEmployee2;
            passengers[1].PreviousNamedExecutiveOfficer = namedExecutiveOfficer2;
            passengers[1].PreviousControlPerson = controlPerson2;
            passengers[1].PreviousSpecifiedIndividual = specifiedIndividual2;
            passengers[1].PreviousFivePercentOwner = fivePercentOwner2;
            passengers[1].PreviousAgeUnder22 = ageUnder22;
            passengers[1].PreviousEmployeeSpouseDependent = employeeSpouseDependent2;
            passengers[1].PreviousFlightType = flightType2;
            passengers[1].PreviousCommuting = commuting2;
            passengers[1].PreviousEntertainment = entertainment2;

            passengers[2].Repo = repo;
            passengers[2].PreviousPhysicallyOnBoard = passenger3;
            passengers[2].PreviousResponsibleEmployee = responsibleEmployee3;
            passengers[2].PreviousNamedExecutiveOfficer = namedExecutiveOfficer3;
            passengers[2].PreviousControlPerson = controlPerson3;
            passengers[2].PreviousSpecifiedIndividual = specifiedIndividual3;
            passengers[2].PreviousFivePercentOwner = fivePercentOwner3;
            passengers[2].PreviousAgeUnder23 = ageUnder23;
            passengers[2].PreviousEmployeeSpouseDependent = employeeSpouseDependent3;
            passengers[2].PreviousFlightType = flightType3;
            passengers[2].PreviousCommuting = commuting3;
            passengers[2].PreviousEntertainment = entertainment3;

            passengers[3].Repo = repo;
            passengers[3].PreviousPhysicallyOnBoard = passenger4;
            passengers[3].PreviousResponsibleEmployee = responsibleEmployee4;
            passengers[3].PreviousNamedExecutiveOfficer = namedExecutiveOfficer4;
            passengers[3].PreviousControlPerson = controlPerson4;
            passengers[3].PreviousSpecifiedIndividual = specifiedIndividual4;
            passengers[3].PreviousFivePercentOwner = fivePercentOwner4;
            passengers[3].PreviousAgeUnder24 = ageUnder24;
            passengers[3].PreviousEmployeeSpouseDependent = employeeSpouseDependent4;
            passengers[3].PreviousFlightType = flightType4;
            passengers[3].PreviousCommuting = commuting4;
            passengers[3].PreviousEntertainment = entertainment4;

            passengers[4].Repo = repo;
            passengers[4].PreviousPhysicallyOnBoard = passenger5;
            passengers[4].PreviousResponsibleEmployee = responsibleEmployee5;
            passengers[4].PreviousNamedExecutiveOfficer = namedExecutiveOfficer5;
            passengers[4].PreviousControlPerson = controlPerson5;
            passengers[4].PreviousSpecifiedIndividual = specifiedIndividual5;
            passengers[4].PreviousFivePercentOwner = fivePercentOwner5;
            passengers[4].PreviousAgeUnder25 = ageUnder25;
            passengers[4].PreviousEmployeeSpouseDependent = employeeSpouseDependent5;
            passengers[4].PreviousFlightType = flightType5;
            passengers[4].PreviousCommuting = commuting5;
            passengers[4].PreviousEntertainment = entertainment5;

            passengers[5].Repo = repo;
            passengers[5].PreviousPhysicallyOnBoard = passenger6;
            passengers[5].PreviousResponsibleEmployee = responsibleEmployee6;
            passengers[5].PreviousNamedExecutiveOfficer = namedExecutiveOfficer6;
            passengers[5].PreviousControlPerson = controlPerson6;
            passengers[5].PreviousSpecifiedIndividual = specifiedIndividual6;
            passengers[5].PreviousFivePercentOwner = fivePercentOwner6;
            passengers[5].PreviousAgeUnder26 = ageUnder26;
            passengers[5].PreviousEmployeeSpouseDependent = employeeSpouseDependent6;
            passengers[5].PreviousFlightType = flightType6;
            passengers[5].PreviousCommuting = commuting6;
            passengers[5].PreviousEntertainment = entertainment6;

            passengers[6].Repo = repo;
            passengers[6].PreviousPhysicallyOnBoard = passenger7;
            passengers[6].PreviousResponsibleEmployee = responsibleEmployee7;
            passengers[6].PreviousNamedExecutiveOfficer = namedExecutiveOfficer7;
            passengers[6].PreviousControlPerson = controlPerson7;
            passengers[6].PreviousSpecifiedIndividual = specifiedIndividual7;
            passengers[6].PreviousFivePercentOwner = fivePercentOwner7;
            passengers[6].PreviousAgeUnder27 = ageUnder27;
            passengers[6].PreviousEmployeeSpouseDependent = employeeSpouseDependent7;
            passengers[6].PreviousFlightType = flightType7;
            passengers[6].PreviousCommuting = commuting7;
            passengers[6].PreviousEntertainment = entertainment7;

            passengers[7].Repo = repo;
            passengers[7].PreviousPhysicallyOnBoard = passenger8;
            passengers[7].PreviousResponsibleEmployee = responsibleEmployee8;
            passengers[7].PreviousNamedExecutiveOfficer = namedExecutiveOfficer8;
            passengers[7].PreviousControlPerson = controlPerson8;
            passengers[7].PreviousSpecifiedIndividual = specifiedIndividual8;
            passengers[7].PreviousFivePercentOwner = fivePercentOwner8;
            passengers[7].PreviousAgeUnder28 = ageUnder28;
            passengers[7].PreviousEmployeeSpouseDependent = employeeSpouseDependent8;
            passengers[7].PreviousFlightType = flightType8;
            passengers[7].PreviousCommuting = commuting8;
            passengers[7].PreviousEntertainment = entertainment8;


            // The checks run in order and stop at the first that applies: incremental-cost
            // accounting, then the required fields, and only then the upload and the save. A
            // rejection sends InputValidationFailed and falls through to the closing block, so in
            // non-maintenance mode the update message still goes out.
            if (incrementalCosts == "1")
            {
                //do not allow this entry and show the input validation failed message
                InputValidationException ive = new InputValidationException("Flight entry not allowed in incremental cost accounting. Switch to occupancy rate flight cost accounting method in Aircraft Management Menu.");
                // The exception is never thrown; it only carries the message text to whichever
                // page handles InputValidationFailed.
                MessagingCenter.Send(this, "InputValidationFailed", ive);

            }            
            else if (((miles == null || miles == "" || miles == "0" || miles == extramiles) && (flighthours == null || flighthours == "" || flighthours == "0" || flighthours == extrahours))
            || (blockthours == null || blockthours == "" || blockthours == "0")
            || (aircraftName == null || aircraftName == "")
            || (maximumCertifiedTakeoffWeight == null || maximumCertifiedTakeoffWeight == "")
            || (seatingCapacity == null || seatingCapacity == "")
            || (slotPassengerNames[0] == "" && slotPassengerNames[1] == "" && slotPassengerNames[2] == "" && slotPassengerNames[3] == "" && slotPassengerNames[4] == "" && slotPassengerNames[5] == "" && slotPassengerNames[6] == "" && slotPassengerNames[7] == ""))
            {

                
                // One message covers every field in the check, so it does not say which one
                // failed. The passenger part reads slotPassengerNames, which only
                // PassengersVM_Passengers updates. Until a full round has been copied back, all
                // eight entries are "" and this check rejects the entry. A null entry is not equal
                // to "" and so counts as a name.
                InputValidationException ive = new InputValidationException("Client side validation: Please enter Miles/Flight Hours greater than 0 nm(SemiPermanent or OneTime)/0 hours(Permanent), Block Hours greater than 0, AircraftName, MaximumCertifiedTakeoffWeight, and SeatingCapacity before saving.");
               
                MessagingCenter.Send(this, "InputValidationFailed", ive);

               
            }
            else { 
               
                // Any exception from building the data, reading the email, getting the token,
                // sending or reading the response lands in the catch below. The local save in the
                // next try still runs afterwards.
                try
                {
                    //Declare and call the flight data function to fill it out
                    var flightData = FillFlightData();
                    //Create our web request and store it in the client variable, set the json data association with the request and return
                    var client = await GetHTTPClient();
                    //awaits our http response
                    var flightDataResponse = await client.PostAsync("flightentry.example/entryRouter/uplpoadflightandpassengers/",
                        new StringContent(JsonConvert.SerializeObject(flightData), Encoding.UTF8, Constants.TextJson));
                    //parses our data utilizing Newtonsoft
                    var responseString = await flightDataResponse.Content.ReadAsStringAsync();

                    // Only a success status with an empty response body counts as success; any
                    // other answer is shown as a failure.
                    if (!flightDataResponse.IsSuccessStatusCode || !string.IsNullOrEmpty(responseString))
                    {
                        // This match is exact and case-sensitive, including the three trailing
                        // dots; any change to the service wording turns this failure into the
                        // general one below.
                        if (responseString == "Flight And Passenger Uploads Unsuccessful...")
                        {
                            //couldn't upload the data because there's probably overlapping flight hours between aircraft
                            InputValidationException ive = new InputValidationException("Error: Unable to upload flight data, check to ensure that hours due don't overlap and apply to subsequent flights.");
                            MessagingCenter.Send(this, "InputValidationFailed", ive);
                           
                        }
                        else
                        {
                            // The service's body is shown when there is one; a failure status with
                            // an empty body shows the status name instead. For example, a 500 with
                            // no body shows "Error: InternalServerError".
                            MessagingCenter.Send(this, "InputValidationFailed", new InputValidationException("Error: " + (responseString == "" ? flightDataResponse.StatusCode.ToString() : responseString)));
                        }
                    }


                    else
                    {
                        // Reached only for a success status with an empty body, the sole case
                        // counted as an upload.
                        uploaded = true;
                    
                        if (!isMaintenanceToggled) { 
                            // The alert task is discarded, so the method goes on to the local save
                            // without waiting for the user to close the alert.
                            // InvokeOnMainThreadAsync runs the alert on the UI thread.
                            _ = MainThread.InvokeOnMainThreadAsync(() => App.Current.MainPage.DisplayAlert("Success Uploading This Flight To Portal Database", "For submission info: Visit your client portal website and sync local database by pressing get database button at successfully submitted address", "Ok"));
                        }
                    }
                  
                }
                catch (Exception e)
                {
                    //couldn't upload the data because there's probably no service
                    InputValidationException ive = new InputValidationException("Unable to reach database, please sync first and/or check service and try again.");
                    // Every exception from the upload path gets this one message, whatever its
                    // cause. uploaded stays false, so maintenance mode will not navigate
                    // afterwards.
                    MessagingCenter.Send(this, "InputValidationFailed", ive);
                    

                }
                // Runs whether the upload succeeded, was refused by the service or threw. In
                // non-maintenance mode, every entry that passed the checks is therefore written
                // locally.
                try {

                    
                    // In maintenance mode nothing is written locally, so there the flight exists
                    // only if the upload succeeded.
                    if (!isMaintenanceToggled)
                    {
                       

                        // The local record copies the backing fields one to one, keeping flags as
                        // bools and the date as a DateTime, unlike the upload, which turns them
                        // into text. Slots with empty names are kept here too.
                        var capturedData = new Flightdatum
                        {

                            OwnershipStructure = ownershipStructure,
                            MaximumCertifiedTakeoffWeight = maximumCertifiedTakeoffWeight,
                            AircraftName = aircraftName,
                        

                            SeatingCapacity = seatingCapacity,
                           

                            Miles = miles,
                           

                            Flighthours = flighthours,
                           
                            FlightDate = flightDate,
                            

                            Blockthours = blockthours,
                            

                            DepartureAirport = departureAirport,
                           

                            ArrivalAirport = arrivalAirport,
                           

                            ExtraHours = extrahours,
                            

                            ExtraMiles = extramiles,

                            FlightNotes = flightNotes,

                            FlightType1 = flightType1,
                            FlightType2 = flightType2,
                            FlightType3 = flightType3,
                            FlightType4 = flightType4,
                            FlightType5 = flightType5,
                            FlightType6 = flightType6,
                            FlightType7 = flightType7,
                            FlightType8 = flightType8,
                           
                            Repo = repo,

                            Passenger1 = passenger1,
                            Passenger2 = passenger2,
                            Passenger3 = passenger3,
                            Passenger4 = passenger4,
                            Passenger5 = passenger5,
                            Passenger6 = passenger6,
                            Passenger7 = passenger7,
                            Passenger8 = passenger8,

                            ResponsibleEmployee1 = responsibleEmployee1,
                            ResponsibleEmployee2 = responsibleEmployee2,
                            ResponsibleEmployee3 = responsibleEmployee3,
                            ResponsibleEmployee4 = responsibleEmployee4,
                            ResponsibleEmployee5 = responsibleEmployee5,
                            ResponsibleEmployee6 = responsibleEmployee6,
                            ResponsibleEmployee7 = responsibleEmployee7,
                            ResponsibleEmployee8 = responsibleEmployee8,

                            NamedExecutiveOfficer1 = namedExecutiveOfficer1,
                            NamedExecutiveOfficer2 = namedExecutiveOfficer2,
                            NamedExecutiveOfficer3 = namedExecutiveOfficer3,
                            NamedExecutiveOfficer4 = namedExecutiveOfficer4,
                            NamedExecutiveOfficer5 = namedExecutiveOfficer5,
                            NamedExecutiveOfficer6 = namedExecutiveOfficer6,
                            NamedExecutiveOfficer7 = namedExecutiveOfficer7,
                            NamedExecutiveOfficer8 = namedExecutiveOfficer8,

                            ControlPerson1 = controlPerson1,
                            ControlPerson2 = controlPerson2,
                            ControlPerson3 = controlPerson3,
                            ControlPerson4 = controlPerson4,
                            ControlPerson5 = controlPerson5,
                            ControlPerson6 = controlPerson6,
                            ControlPerson7 = controlPerson7,
                            ControlPerson8 = controlPerson8,

                            SpecifiedIndividual1 = specifiedIndividual1,
                            SpecifiedIndividual2 = specifiedIndividual2,
                            SpecifiedIndividual3 = specifiedIndividual3,
                            SpecifiedIndividual4 = specifiedIndividual4,
                            SpecifiedIndividual5 = specifiedIndividual5,
                            SpecifiedIndividual6 = specifiedIndividual6,
                            SpecifiedIndividual7 = specifiedIndividual7,
                            SpecifiedIndividual8 = specifiedIndividual8,

                            FivePercentOwner1 = fivePercentOwner1,
                            FivePercentOwner2 = fivePercentOwner2,
                            FivePercentOwner3 = fivePercentOwner3,
                            FivePercentOwner4 = fivePercentOwner4,
                            FivePercentOwner5 = fivePercentOwner5,
                            FivePercentOwner6 = fivePercentOwner6,
                            FivePercentOwner7 = fivePercentOwner7,
                            FivePercentOwner8 = fivePercentOwner8,

                            AgeUnder21 = ageUnder21,
                            AgeUnder22 = ageUnder22,
                            AgeUnder23 = ageUnder23,
                            AgeUnder24 = ageUnder24,
                            AgeUnder25 = ageUnder25,
                            AgeUnder26 = ageUnder26,
                            AgeUnder27 = ageUnder27,
                            AgeUnder28 = ageUnder28,

                            EmployeeSpouseDependent1 = employeeSpouseDependent1,
                            EmployeeSpouseDependent2 = employeeSpouseDependent2,
                            EmployeeSpouseDependent3 = employeeSpouseDependent3,
                            EmployeeSpouseDependent4 = employeeSpouseDependent4,
                            EmployeeSpouseDependent5 = employeeSpouseDependent5,
                            EmployeeSpouseDependent6 = employeeSpouseDependent6,
                            EmployeeSpouseDependent7 = employeeSpouseDependent7,
                            EmployeeSpouseDependent8 = employeeSpouseDependent8,

                            Commuting1 = commuting1,
                            Commuting2 = commuting2,
                            Commuting3 = commuting3,
                            Commuting4 = commuting4,
                            Commuting5 = commuting5,
                            Commuting6 = commuting6,
                            Commuting7 = commuting7,
                            Commuting8 = commuting8,

                            Entertainment1 = entertainment1,
                            Entertainment2 = entertainment2,
                            Entertainment3 = entertainment3,
                            Entertainment4 = entertainment4,
                            Entertainment5 = entertainment5,
                            Entertainment6 = entertainment6,
                            Entertainment7 = entertainment7,
                            Entertainment8 = entertainment8


                        };

                        //open database context
                        var helper = new DatabaseHelper();

                        //write capture data to local database regardless of if we were able to write to server (outer try-catch block and exception handling MessagingCenter in parent inbox b/c this is in viewmodel)
                        helper.Writeflightdatumdata(capturedData); 

                      
                        // Start and end are both the flight date at midnight, so the stored filter
                        // covers that single day.
                        var capturedDateFilter = new datefilters
                        {
                            StartingDate = flightDate.Date,
                            EndingDate = flightDate.Date

                        };
                       
                        // Written after the flight record. If writing the flight throws, the catch
                        // runs and this filter is not written.
                        helper.Writedatefilters(capturedDateFilter);


                    }


                }
                catch(Exception e) { 
                    //local database capture not writable
                    InputValidationException ive = new InputValidationException("Unable to write to local database, please check file system and free space to avoid any data loss while retaining functionality");
                    MessagingCenter.Send(this, "InputValidationFailed", ive);
                }

            }

            // This runs after every path above, including a rejected entry and a failed upload or
            // save; maintenance entry opens only once the flight is uploaded, else the entry stays
            // on screen, and the update message is sent regardless of the outcome.
            if (isMaintenanceToggled)
            {
                // The navigation task is not awaited, so the method ends before the maintenance
                // page has opened.
                if (uploaded)
                    Shell.Current.GoToAsync("//EnterAircraftMaintenanceData");
            }
            else
            {
                // Sent after every non-maintenance submit, whether it was rejected, failed or
                // succeeded.
                MessagingCenter.Send(this, "UpdateFlightDataMessage"); //Message to our center to force viewmodel to inform everyone
            }
        }
       
        /// <summary>
        /// Collects each slot's coalesced result and, once all eight blocks are in and the fill flag
        /// is set, copies the values back into the bound properties so the screen shows them.
        /// </summary>
        private void PassengersVM_Passengers(PassengersViewModel sender, Passengers arg)
        {
            // Each event adds one string, the Coalesce result for its argument. The list keeps
            // growing across events until the count check below copies and clears it.
            appendpassengerarray.Add(arg.Coalesce());

            // The copy-back runs when the count equals exactly eight blocks. Because the list is
            // cleared right after a copy, the count then climbs from zero again for the next
            // round.
            if (appendpassengerarray.Count == 8 * PassengersViewModel.SlotBlock && fillthepassengervariablesemptystringbool == true) {
               

                // Slot 1 starts at 0, with Repo at 1. Each later slot starts 22 entries after the
                // previous one: slot 2 at 22, slot 3 at 44, up to slot 8 at 154. Within a slot the name is at +0, the responsible employee at +2, the flags
                // at +3 to +8, the flight type at +10, commuting at +11 and entertainment at +12.
                Passenger1 = appendpassengerarray[0];
                // Repo is taken from slot 1's block only; the same offset in later blocks is not
                // read.
                Repo = appendpassengerarray[1];
                ResponsibleEmployee1 = appendpassengerarray[2];
                // Flags are recovered by exact comparison with "True", the text bool.ToString
                // produces, so "true", "TRUE", null or anything else gives false.
                NamedExecutiveOfficer1 = appendpassengerarray[3] == "True";
                ControlPerson1 = appendpassengerarray[4] == "True";
                SpecifiedIndividual1 = appendpassengerarray[5] == "True";
                FivePercentOwner1 = appendpassengerarray[6] == "True";
                // Slot 1's age flag goes to AgeUnder21, the same pairing used when the slot view
                // models were filled on submit.
                AgeUnder21 = appendpassengerarray[7] == "True";
                EmployeeSpouseDependent1 = appendpassengerarray[8] == "True";
                // Offset 9 of each block is skipped; the flight type comes from offset 10 as plain
                // text, with no comparison.
                FlightType1 = appendpassengerarray[10];
                Commuting1 = appendpassengerarray[11] == "True";
                Entertainment1 = appendpassengerarray[12] == "True";

                //placestart
                Passenger2 = appendpassengerarray[22];
                // Slot 2 uses slot 1's offsets moved by 22: name at 22, employee at 24, flags at
                // 25 to 30, flight type at 32, commuting at 33 and entertainment at 34.
                ResponsibleEmployee2 = appendpassengerarray[24];
                NamedExecutiveOfficer2 = appendpassengerarray[25] == "True";
                ControlPerson2 = appendpassengerarray[26] == "True";
                SpecifiedIndividual2 = appendpassengerarray[27] == "True";
                FivePercentOwner2 = appendpassengerarray[28] == "True";
                AgeUnder22 = appendpassengerarray[29] == "True";
                EmployeeSpouseDependent2 = appendpassengerarray[30] == "True";
                FlightType2 = appendpassengerarray[32];
                Commuting2 = appendpassengerarray[33] == "True";
                Entertainment2 = appendpassengerarray[34] == "True";
                //placeend
                //placestart
                Passenger3 = appendpassengerarray[44];
                // Slot 3 starts at 2 × 22 = 44, so the employee is at 44 + 2 = 46 and the flight
                // type at 44 + 10 = 54.
                ResponsibleEmployee3 = appendpassengerarray[46];
                NamedExecutiveOfficer3 = appendpassengerarray[47] == "True";
                ControlPerson3 = appendpassengerarray[48] == "True";
                SpecifiedIndividual3 = appendpassengerarray[49] == "True";
                FivePercentOwner3 = appendpassengerarray[50] == "True";
                AgeUnder23 = appendpassengerarray[51] == "True";
                EmployeeSpouseDependent3 = appendpassengerarray[52] == "True";
                FlightType3 = appendpassengerarray[54];
                Commuting3 = appendpassengerarray[55] == "True";
                Entertainment3 = appendpassengerarray[56] == "True";
                //placeend
                //placestart
                Passenger4 = appendpassengerarray[66];
                // Slot 4 starts at 3 × 22 = 66, with flags from 69 to 74.
                ResponsibleEmployee4 = appendpassengerarray[68];
                NamedExecutiveOfficer4 = appendpassengerarray[69] == "True";
                ControlPerson4 = appendpassengerarray[70] == "True";
                SpecifiedIndividual4 = appendpassengerarray[71] == "True";
                FivePercentOwner4 = appendpassengerarray[72] == "True";
                AgeUnder24 = appendpassengerarray[73] == "True";
                EmployeeSpouseDependent4 = appendpassengerarray[74] == "True";
                FlightType4 = appendpassengerarray[76];
                Commuting4 = appendpassengerarray[77] == "True";
                Entertainment4 = appendpassengerarray[78] == "True";
                //placeend
                //placestart
                Passenger5 = appendpassengerarray[88];
                // Slot 5 starts at 4 × 22 = 88, so entertainment sits at 88 + 12 = 100.
                ResponsibleEmployee5 = appendpassengerarray[90];
                NamedExecutiveOfficer5 = appendpassengerarray[91] == "True";
                ControlPerson5 = appendpassengerarray[92] == "True";
                SpecifiedIndividual5 = appendpassengerarray[93] == "True";
                FivePercentOwner5 = appendpassengerarray[94] == "True";
                AgeUnder25 = appendpassengerarray[95] == "True";
                EmployeeSpouseDependent5 = appendpassengerarray[96] == "True";
                FlightType5 = appendpassengerarray[98];
                Commuting5 = appendpassengerarray[99] == "True";
                Entertainment5 = appendpassengerarray[100] == "True";
                //placeend
                //placestart
                Passenger6 = appendpassengerarray[110];
                // Slot 6 starts at 5 × 22 = 110, with the flight type at 120.
                ResponsibleEmployee6 = appendpassengerarray[112];
                NamedExecutiveOfficer6 = appendpassengerarray[113] == "True";
                ControlPerson6 = appendpassengerarray[114] == "True";
                SpecifiedIndividual6 = appendpassengerarray[115] == "True";
                FivePercentOwner6 = appendpassengerarray[116] == "True";
                AgeUnder26 = appendpassengerarray[117] == "True";
                EmployeeSpouseDependent6 = appendpassengerarray[118] == "True";
                FlightType6 = appendpassengerarray[120];
                Commuting6 = appendpassengerarray[121] == "True";
                Entertainment6 = appendpassengerarray[122] == "True";
                //placeend
                //placestart
                Passenger7 = appendpassengerarray[132];
                // Slot 7 starts at 6 × 22 = 132, with the age flag at 132 + 7 = 139.
                ResponsibleEmployee7 = appendpassengerarray[134];
                NamedExecutiveOfficer7 = appendpassengerarray[135] == "True";
                ControlPerson7 = appendpassengerarray[136] == "True";
                SpecifiedIndividual7 = appendpassengerarray[137] == "True";
                FivePercentOwner7 = appendpassengerarray[138] == "True";
                AgeUnder27 = appendpassengerarray[139] == "True";
                EmployeeSpouseDependent7 = appendpassengerarray[140] == "True";
                FlightType7 = appendpassengerarray[142];
                Commuting7 = appendpassengerarray[143] == "True";
                Entertainment7 = appendpassengerarray[144] == "True";
                //placeend
                //placestart
                Passenger8 = appendpassengerarray[154];
                // Slot 8 starts at 7 × 22 = 154. Its entertainment flag at 154 + 12 = 166 is the
                // highest index read, so the list needs at least 167 entries, which the count
                // check ensures whenever SlotBlock is 21 or more.
                ResponsibleEmployee8 = appendpassengerarray[156];
                NamedExecutiveOfficer8 = appendpassengerarray[157] == "True";
                ControlPerson8 = appendpassengerarray[158] == "True";
                SpecifiedIndividual8 = appendpassengerarray[159] == "True";
                FivePercentOwner8 = appendpassengerarray[160] == "True";
                AgeUnder28 = appendpassengerarray[161] == "True";
                
                EmployeeSpouseDependent8 = appendpassengerarray[162] == "True";
                FlightType8 = appendpassengerarray[164];
                Commuting8 = appendpassengerarray[165] == "True";
                Entertainment8 = appendpassengerarray[166] == "True";
                //placeend

                slotPassengerNames = Enumerable.Range(0, 8).Select(i => appendpassengerarray[i * PassengersViewModel.SlotBlock]).ToArray();
                // Cleared only after slotPassengerNames is built, because that step still reads
                // from the list. Slot names there come from index i × SlotBlock, while the copies
                // above use fixed steps of 22, so both point at the same entries only when
                // SlotBlock is 22.
                appendpassengerarray.Clear();

                

              

            }
           
        }
        // The round trip of the eight slots through PassengersViewModel: every entry of every block,
        // then each slot's passenger name ("" when empty), which the save's checks read.
        private readonly List<string> appendpassengerarray = new List<string>();
        /// <summary>
        /// Starts as eight empty names, so the all-empty passenger check rejects a submit until a
        /// round has been copied back.
        /// </summary>
        private string[] slotPassengerNames = { "", "", "", "", "", "", "", "" };
        /// <summary>
        /// Gates the copy-back in PassengersVM_Passengers. It starts true, and this class never
        /// sets it to anything else.
        /// </summary>
        private bool fillthepassengervariablesemptystringbool = true;

        /// <summary>Puts the passengers that the Passengers screen sends into the flight's slots.</summary>
        private void PassengersViewModel_Passengers(PassengersViewModel sender, Passenger args)
        {
            // Runs from the InsertPassengersEvent subscription made in OnDataLoadAsync. Every
            // value goes through its property, so each one notifies its binding when it changes.
            Passenger1 = args.Passenger1; Passenger2 = args.Passenger2; Passenger3 = args.Passenger3; Passenger4 = args.Passenger4; Passenger5 = args.Passenger5; Passenger6 = args.Passenger6; Passenger7 = args.Passenger7; Passenger8 = args.Passenger8;
            ResponsibleEmployee1 = args.ResponsibleEmployee1; ResponsibleEmployee2 = args.ResponsibleEmployee2; ResponsibleEmployee3 = args.ResponsibleEmployee3; ResponsibleEmployee4 = args.ResponsibleEmployee4; ResponsibleEmployee5 = args.ResponsibleEmployee5; ResponsibleEmployee6 = args.ResponsibleEmployee6; ResponsibleEmployee7 = args.ResponsibleEmployee7; ResponsibleEmployee8 = args.ResponsibleEmployee8;
            NamedExecutiveOfficer1 = args.NamedExecutiveOfficer1; NamedExecutiveOfficer2 = args.NamedExecutiveOfficer2; NamedExecutiveOfficer3 = args.NamedExecutiveOfficer3; NamedExecutiveOfficer4 = args.NamedExecutiveOfficer4; NamedExecutiveOfficer5 = args.NamedExecutiveOfficer5; NamedExecutiveOfficer6 = args.NamedExecutiveOfficer6; NamedExecutiveOfficer7 = args.NamedExecutiveOfficer7; NamedExecutiveOfficer8 = args.NamedExecutiveOfficer8;
            ControlPerson1 = args.ControlPerson1; ControlPerson2 = args.ControlPerson2; ControlPerson3 = args.ControlPerson3; ControlPerson4 = args.ControlPerson4; ControlPerson5 = args.ControlPerson5; ControlPerson6 = args.ControlPerson6; ControlPerson7 = args.ControlPerson7; ControlPerson8 = args.ControlPerson8;
            SpecifiedIndividual1 = args.SpecifiedIndividual1; SpecifiedIndividual2 = args.SpecifiedIndividual2; SpecifiedIndividual3 = args.SpecifiedIndividual3; SpecifiedIndividual4 = args.SpecifiedIndividual4; SpecifiedIndividual5 = args.SpecifiedIndividual5; SpecifiedIndividual6 = args.SpecifiedIndividual6; SpecifiedIndividual7 = args.SpecifiedIndividual7; SpecifiedIndividual8 = args.SpecifiedIndividual8;
            FivePercentOwner1 = args.FivePercentOwner1; FivePercentOwner2 = args.FivePercentOwner2; FivePercentOwner3 = args.FivePercentOwner3; FivePercentOwner4 = args.FivePercentOwner4; FivePercentOwner5 = args.FivePercentOwner5; FivePercentOwner6 = args.FivePercentOwner6; FivePercentOwner7 = args.FivePercentOwner7; FivePercentOwner8 = args.FivePercentOwner8;
            // The argument's Under21 to Under28 fill AgeUnder21 to AgeUnder28, slot for slot.
            AgeUnder21 = args.Under21; AgeUnder22 = args.Under22; AgeUnder23 = args.Under23; AgeUnder24 = args.Under24; AgeUnder25 = args.Under25; AgeUnder26 = args.Under26; AgeUnder27 = args.Under27; AgeUnder28 = args.Under28;
            EmployeeSpouseDependent1 = args.EmployeeSpouseDependent1; EmployeeSpouseDependent2 = args.EmployeeSpouseDependent2; EmployeeSpouseDependent3 = args.EmployeeSpouseDependent3; EmployeeSpouseDependent4 = args.EmployeeSpouseDependent4; EmployeeSpouseDependent5 = args.EmployeeSpouseDependent5; EmployeeSpouseDependent6 = args.EmployeeSpouseDependent6; EmployeeSpouseDependent7 = args.EmployeeSpouseDependent7; EmployeeSpouseDependent8 = args.EmployeeSpouseDependent8;
            // Repo, commuting and entertainment are not part of this copy and keep their current
            // values.
            FlightType1 = args.FlightType1; FlightType2 = args.FlightType2; FlightType3 = args.FlightType3; FlightType4 = args.FlightType4; FlightType5 = args.FlightType5; FlightType6 = args.FlightType6; FlightType7 = args.FlightType7; FlightType8 = args.FlightType8;
        }

        /// <summary>The flight and its passengers (one for each slot with a name) as the upload sends them.</summary>
        private FlightandPassengers FillFlightData()
        {
            // The slot fields are gathered into parallel arrays, so index i is slot i + 1 in every
            // one of them.
            string[] names = { passenger1, passenger2, passenger3, passenger4, passenger5, passenger6, passenger7, passenger8 };
            string[] employees = { responsibleEmployee1, responsibleEmployee2, responsibleEmployee3, responsibleEmployee4, responsibleEmployee5, responsibleEmployee6, responsibleEmployee7, responsibleEmployee8 };
            bool[] officers = { namedExecutiveOfficer1, namedExecutiveOfficer2, namedExecutiveOfficer3, namedExecutiveOfficer4, namedExecutiveOfficer5, namedExecutiveOfficer6, namedExecutiveOfficer7, namedExecutiveOfficer8 };
            bool[] controls = { controlPerson1, controlPerson2, controlPerson3, controlPerson4, controlPerson5, controlPerson6, controlPerson7, controlPerson8 };
            bool[] specified = { specifiedIndividual1, specifiedIndividual2, specifiedIndividual3, specifiedIndividual4, specifiedIndividual5, specifiedIndividual6, specifiedIndividual7, specifiedIndividual8 };
            bool[] owners = { fivePercentOwner1, fivePercentOwner2, fivePercentOwner3, fivePercentOwner4, fivePercentOwner5, fivePercentOwner6, fivePercentOwner7, fivePercentOwner8 };
            // under21 holds all eight age fields, ageUnder21 to ageUnder28, one per slot.
            bool[] under21 = { ageUnder21, ageUnder22, ageUnder23, ageUnder24, ageUnder25, ageUnder26, ageUnder27, ageUnder28 };
            bool[] dependents = { employeeSpouseDependent1, employeeSpouseDependent2, employeeSpouseDependent3, employeeSpouseDependent4, employeeSpouseDependent5, employeeSpouseDependent6, employeeSpouseDependent7, employeeSpouseDependent8 };
            string[] flightTypes = { flightType1, flightType2, flightType3, flightType4, flightType5, flightType6, flightType7, flightType8 };
            bool[] commuting = { commuting1, commuting2, commuting3, commuting4, commuting5, commuting6, commuting7, commuting8 };
            bool[] entertainment = { entertainment1, entertainment2, entertainment3, entertainment4, entertainment5, entertainment6, entertainment7, entertainment8 };

            // Email is read from App.LocalStorage at call time. Numbers stay as the typed text;
            // only the date is reformatted to yyyy-MM-dd, and booleans become "True" or "False".
            // Only slots with a non-empty name become passengers, kept in slot order. For example,
            // names in slots 2 and 5 alone give a two-item list with slot 2 first, and the other
            // slots' flags are not sent.
            return new FlightandPassengers
            {
                Email = App.LocalStorage.Email,
                Miles = miles,
                FlightHours = flighthours,
                BlockHours = blockthours,
                DepartureAirport = departureAirport,
                ArrivalAirport = arrivalAirport,
                MaintenanceOrTraining = isMaintenanceToggled.ToString(),
                Repo = repo,
                FlightNotes = flightNotes,
                Aircraft = aircraftName,
                MaximumCertifiedTakeoffWeight = maximumCertifiedTakeoffWeight,
                SeatingCapacity = seatingCapacity,
                FlightDate = flightDate.ToString("yyyy-MM-dd"),
                OwnershipStructure = ownershipStructure,
                ExtraMiles = extramiles,
                ExtraHours = extrahours,
                IncrementalCosts = incrementalCosts,
                passengers = Enumerable.Range(0, 8).Where(i => !string.IsNullOrEmpty(names[i])).Select(i => new Passenger
                {
                    Name = names[i],
                    Date = flightDate.ToString("yyyy-MM-dd"),
                    ResponsibleEmployee = employees[i],
                    NamedExecutiveOfficer = officers[i].ToString(),
                    ControlPerson = controls[i].ToString(),
                    SpecifiedIndividual = specified[i].ToString(),
                    FivePercentOwner = owners[i].ToString(),
                    AgeUnder2 = under21[i].ToString(),
                    EmployeeSpouseDependent = dependents[i].ToString(),
                    BusinessFlight = (flightTypes[i] == "Business").ToString(),
                    PersonalFlight = (flightTypes[i] != "Business").ToString(),
                    Commuting = commuting[i].ToString(),
                    Entertainment = entertainment[i].ToString()
                }).ToList()
            };
        }

        /// <summary>A client for the app API, carrying the signed-in user's token.</summary>
        private async Task<HttpClient> GetHTTPClient()
        {
            // A new HttpClient is built on every call with the base address from Constants. The
            // relative paths given to GetAsync and PostAsync are resolved against it.
            var client = new HttpClient { BaseAddress = new Uri(Constants.APIBaseUrl) };
            // The token text is added as the Authorization value without header validation, so it
            // is sent exactly as Methods.UserToken returns it.
            client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", await Methods.UserToken());
            return client;
        }

        /// <summary>
        /// Sends a GET to the owneroperatormatch path and returns the body decoded as a JSON
        /// string, so the service must answer with a quoted JSON string. The status code is not
        /// looked at before decoding.
        /// </summary>
        private async Task<string> UserActiveAircraftAccessorFunctionInEndpoint()
        {
            HttpResponseMessage ownerOperatorMatchResponse;
            string ownerOperatorRepo;
            var client = await GetHTTPClient();
            // Each call gets its own client from GetHTTPClient, carrying a freshly fetched token.
            ownerOperatorMatchResponse = await client.GetAsync("flightentry.example/entryRouter/owneroperatormatch/");

            var responseString = await ownerOperatorMatchResponse.Content.ReadAsStringAsync();
            // A body of JSON null decodes to null. A body that is not valid JSON throws, and
            // OnDataLoadAsync's catch reports that.
            ownerOperatorRepo = JsonConvert.DeserializeObject<string>(responseString);

            return ownerOperatorRepo;
        }

        /// <summary>
        /// Loads the data the form needs: the repo, the aircraft list from the service, and the
        /// picker entries. On any exception in this block the form stays unpopulated and the user
        /// is told.
        /// </summary>
        protected override async Task OnDataLoadAsync()
        {
            try
            {
                // Created before the network calls but used only for the purge below.
                var helper = new DatabaseHelper();
                //Wait on user aircraft entry response from third party (microsoft and back)
                // Repo is set through the property so the bound field updates; the same value is
                // later copied into every passenger slot on submit.
                Repo = await UserActiveAircraftAccessorFunctionInEndpoint();

                //continue calling microsoft, await response, deserialize, asynchronously resolve
                var client = await GetHTTPClient();
                // Both awaits are chained in one expression. Only the body is read; the response
                // status is not checked.
                var aircraftResponse = await (await client.GetAsync("flightentry.example/entryRouter/aircraftlistentry/")).Content.ReadAsStringAsync();
                // A body of JSON null makes the list null; the loop below then throws, and the
                // outer catch reports it.
                AircraftList = JsonConvert.DeserializeObject<List<AircraftDetails>>(aircraftResponse);



                // Reset to an empty list on every load.
                passengers = new List<Passenger>();

                // Assigned before the loop fills it, so bound pickers first get the new, empty
                // collection and then one change event per added name.
                AircraftType = new ObservableCollection<string>();
                //only purge data from aircraft database, not the flight data database (throws exception if empty, meaning the first time opening it)
                try
                {
                    // Any exception from the purge is swallowed, so the load still goes on to fill
                    // the picker and set up the subscription.
                    helper.Purgeaircraftfootprintdata();
                }
                catch (Exception e) {
                    

                }
                // Adds through the backing field aircraftType, which is the same collection just
                // assigned through the property.
                foreach (var aircraft in aircraftList)
                {
                                  

                    aircraftType.Add(aircraft.AircraftName);
                }
                // Added last, so it is always the final picker entry, after every aircraft name,
                // and it is present even when the service list is empty.
                aircraftType.Add("Flight Cost Manual Input");
                // Subscribed on each load with this view model as the subscriber (once: a second
                // load replaces the first); passenger results also arrive through the per-slot
                // event hooked up at submit time.
                MessagingCenter.Unsubscribe<PassengersViewModel, Passenger>(this, "InsertPassengersEvent");
                // Reached only if every step above succeeded. When an earlier await throws, the
                // catch runs and this load sets up no subscription.
                MessagingCenter.Subscribe<PassengersViewModel, Passenger>(this, "InsertPassengersEvent", (sender, args) =>
                {
                    PassengersViewModel_Passengers(sender, args);
                });

            }
            catch (Exception e)
            {
                // Covers every exception in the block, including a decoding error and the null
                // aircraft list, with the same message a failed upload uses.
                MessagingCenter.Send(this, "InputValidationFailed", new InputValidationException("Unable to reach database, please sync first and/or check service and try again."));

            }


        }

    }



}
