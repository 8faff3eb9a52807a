/*
 * Fetches the user's flights from the web API when the UpdateResults command runs, exposing them
 * as FlightsResultsList along with CurrentYear. Each run builds a random prefix, the
 * secure-storage token and five wrapped JSON parameters. These are joined into one body string and
 * posted to the JSON flights endpoint.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Net.Http;
using ObleVel.Models;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;

namespace ObleVel.ViewModels
{
    public class ShowFlightsViewModel : BaseViewModel
    {
        readonly Command refreshResultsCommand;
        string currentYear;
        ObservableCollection<Flights> flightsResultsList;

        public Command UpdateResults => refreshResultsCommand;

        public ShowFlightsViewModel()
        {
            // UpdateResultsAsync is async void, so Execute returns before the request finishes,
            // and overlapping runs each replace the list when they complete.
            refreshResultsCommand = new Command(execute: () =>
            {
                UpdateResultsAsync();
            });
        }

        public string CurrentYear
        {
            get => currentYear;
            set
            {
                currentYear = value;
                OnPropertyChanged(nameof(CurrentYear));
            }
        }

        async void UpdateResultsAsync()
        {
            string _JsonFlightsFunction = Constants.APIBaseUrl + "api/aircraftaccessjson?";

            using HttpClient httpClient = new HttpClient();
            // Hyphens are removed only when no key is stored, giving 32 characters instead of 36.
            string rand = Guid.NewGuid().ToString();
            string usertoken = "";

            if (Preferences.ContainsKey("Key"))
            {
                // The Key preference names the secure storage entry that holds the token.
                usertoken = await SecureStorage.Default.GetAsync(Preferences.Get("Key", Constants.KeyDefaultValue));
            }
            else
            {
                rand = rand.Replace("-", "");
            }

            string usersettings = "{\"settings\":\"" + Constants.ConvertDefaultValues(JsonConvert.SerializeObject(new UserSettings())) + "\"}";
            string usergenerals = "{\"generals\":\"" + Constants.ConvertDefaultValues(JsonConvert.SerializeObject(new UserGenerals())) + "\"}";
            string usercontents = "{\"contents\":\"" + Constants.ConvertDefaultValues(JsonConvert.SerializeObject(new UserContents())) + "\"}";
            string usercrews = "{\"crews\":\"" + Constants.ConvertDefaultValues(JsonConvert.SerializeObject(new UserCrew())) + "\"}";
            // Convert.ToInt16 throws for a non-numeric preference or one outside -32768 to 32767,
            // before the try block is reached.
            string usercalculations = "{\"calculations\":\"" + Constants.ConvertDefaultValues(JsonConvert.SerializeObject(new UserCalculations() { perspective_year = Convert.ToInt16(Preferences.Get(Constants.UserPerspective, "0")) })) + "\"}";

            string jsonURLApp = $"{_JsonFlightsFunction}code={Constants.APIKey}&usertoken={usertoken}&usersettings={usersettings}&usergenerals={usergenerals}&usercontents={usercontents}&usercrews={usercrews}&usercalculations={usercalculations}";

            HttpRequestMessage requestMessage = new(HttpMethod.Post, _JsonFlightsFunction);

            // The parameters travel in the body as rand|URL, and this URL names the same endpoint
            // the request is posted to.
            string link = rand + "|" + jsonURLApp;

            requestMessage.Content = new StringContent(link);

            try
            {
                var response = await httpClient.SendAsync(requestMessage);

                if (response.IsSuccessStatusCode)
                {
                    string jsonFlightString = await response.Content.ReadAsStringAsync();

                    if (jsonFlightString != null)
                    {
                        // A successful body replaces the whole list; an error status or exception
                        // leaves the previous list and year in place.
                        FlightsResultsList = JsonConvert.DeserializeObject<ObservableCollection<Flights>>(jsonFlightString);
                        CurrentYear = Preferences.Get(Constants.UserPerspective, "0");
                    }
                }
                else
                {
                    Debug.WriteLine(@"\tERROR {0}", response.StatusCode);
                    // The alert is not awaited, so the method ends right after starting it.
                    Methods.DisplayAlert(Constants.Error, $"{response.StatusCode}", Constants.OK);
                }
            }
            catch (Exception e)
            {
                // Transport and deserialization exceptions both end up here and show only their
                // message.
                Methods.DisplayAlert(Constants.Error, e.Message, Constants.OK);
            }
        }

        public ObservableCollection<Flights> FlightsResultsList
        {
            get => flightsResultsList;
            set
            {
                flightsResultsList = value;
                OnPropertyChanged(nameof(FlightsResultsList));
            }
        }
    }
}
