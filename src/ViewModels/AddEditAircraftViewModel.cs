using System.Collections.ObjectModel;
using ObleVel.Models;

namespace ObleVel.ViewModels
{
    /// <summary>
    /// Generated when user navigates to view an already saved aircraft or when adding new aircraft
    /// </summary>
    public class AddEditAircraftViewModel : BaseViewModel
    {
        // Wrappers to hold aircraft type and list of aircraft information
        private List<AircraftDetails> aircraftList;
        /// <summary>
        /// Replaced wholesale by the async load, and the setter raises a change each time, so
        /// bindings pick up the new list even when the items match.
        /// </summary>
        private ObservableCollection<string> aircraftType;

        // Creates buttons for edit, delete, upload, and update
        public Command UploadAircraftCommand { get; }
        public Command EditAircraftCommand { get; }
        public Command DeleteAircraftCommand { get; }
        public Command UpdateAircraft { get; }

        // Generates the list of aircraft types through API call on load
        public AddEditAircraftViewModel()
            => UpdateAircraftAsync();

        // All setters that the XAML interface binds into
        public List<AircraftDetails> AircraftList
        {
            get => aircraftList;
            set
            {
                // Reference comparison, so only assigning a different list object notifies the UI.
                // Changing items inside the same list raises nothing.
                if (aircraftList != value)
                {
                    aircraftList = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Entry text is held as strings, so these values are not parsed or validated here.
        /// </summary>
        string aircraftName, seatingCapacity, aircraftWeight, ownershipStructure;

        public string AircraftName
        {
            get => aircraftName;
            set
            {
                // Skipping equal values keeps two-way bindings from echoing the same text back as
                // another change.
                if (aircraftName == value)
                    return;
                aircraftName = value;
                OnPropertyChanged();
            }
        }

        public string SeatingCapacity
        {
            get => seatingCapacity;
            set
            {
                if (seatingCapacity == value)
                    return;
                seatingCapacity = value;
                OnPropertyChanged();
            }
        }

        public string AircraftWeight
        {
            get => aircraftWeight;
            set
            {
                if (aircraftWeight == value)
                    return;
                aircraftWeight = value;
                OnPropertyChanged();
            }
        }

        public string OwnershipStructure
        {
            get => ownershipStructure;
            set
            {
                if (ownershipStructure == value)
                    return;
                ownershipStructure = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<string> AircraftType
        {
            get => aircraftType;
            set
            {
                // No equality check here, unlike the string properties, so every assignment raises
                // PropertyChanged.
                aircraftType = value;
                OnPropertyChanged();
            }
        }

        // Call API to generate list of aircraft types
        async void UpdateAircraftAsync()
            => AircraftType = await new AircraftService().GetAircraftType();
    }    
}
