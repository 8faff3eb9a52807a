using System.Collections.ObjectModel;
using System.Text;
using Newtonsoft.Json;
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
        {
            UploadAircraftCommand = new Command(async () => await SendAircraftAsync("AddAircraft"));
            EditAircraftCommand = new Command(async () => await SendAircraftAsync("UpdateAircraft"));
            DeleteAircraftCommand = new Command(async () => await SendAircraftAsync("DeleteAircraft"));
            UpdateAircraft = new Command(async () => await LoadAircraftListAsync());
            UpdateAircraftAsync();
            UpdateAircraft.Execute(null);
        }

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

        /// <summary>
        /// Adds, changes or removes the user's aircraft of the type picked, with the seating and
        /// weight entered; the API's refusal is shown. The list is refreshed after.
        /// </summary>
        async Task SendAircraftAsync(string method)
        {
            var aircraft = new AircraftDetails
            {
                AircraftType = aircraftName,
                SeatingCapacity = seatingCapacity,
                MaxAircraftTakeoffWeight = aircraftWeight,
                Email = App.LocalStorage.Email,
                OwnershipStructure = ownershipStructure
            };
            using HttpClient client = new HttpClient();
            using StringContent content = new(JsonConvert.SerializeObject(new
            {
                code = Constants.APIKey,
                usertoken = await Methods.UserToken(),
                aircraft = JsonConvert.SerializeObject(aircraft),
                method
            }), Encoding.UTF8, Constants.TextJson);
            var response = await client.PostAsync(Constants.APIBaseUrl + "api/aircraftaccesscsv?", content);
            if (!response.IsSuccessStatusCode)
                await Shell.Current.DisplayAlert("Your Aircraft", await response.Content.ReadAsStringAsync(), "OK");
            await LoadAircraftListAsync();
        }

        // The user's saved aircraft, as the flight screen reads them too
        async Task LoadAircraftListAsync()
        {
            using HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", await Methods.UserToken());
            var response = await client.GetAsync(Constants.APIBaseUrl + "flightentry.example/entryRouter/aircraftlistentry/");
            AircraftList = response.IsSuccessStatusCode
                ? JsonConvert.DeserializeObject<List<AircraftDetails>>(await response.Content.ReadAsStringAsync())
                : new List<AircraftDetails>();
        }
    }    
}
