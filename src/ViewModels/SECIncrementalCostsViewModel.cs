/*
 * Loads SEC incremental cost rows from the web API into CalculationResultsList. The UpdateResults
 * command sets IsRefreshing and starts UpdateResultsAsync, which builds one body string and posts
 * it. A successful reply fills the list and CurrentYear, and IsRefreshing is cleared at the end.
 * The user token comes from secure storage, under the entry name kept in the Key preference. The
 * year comes from the UserPerspective preference.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Net.Http;
using ObleVel.Models;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;

namespace ObleVel.ViewModels
{
    public class SECIncrementalCostsViewModel : BaseViewModel
    {
        readonly Command refreshResultsCommand;

        string currentYear, heightRequestCollection1;
        bool isRefreshing;
        ObservableCollection<SECIncrementalCosts> calculationResultsList;

        public Command UpdateResults => refreshResultsCommand;

        public SECIncrementalCostsViewModel()
        {
            // UpdateResultsAsync is async void, so the command returns at once while the request
            // continues; IsRefreshing stays true until that method clears it.
            refreshResultsCommand = new Command(execute: () =>
            {
                IsRefreshing = true;

                UpdateResultsAsync();
            });
        }

        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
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

        public string HeightRequestCollection1
        {
            get => heightRequestCollection1;
            set
            {
                heightRequestCollection1 = value;
                OnPropertyChanged(nameof(HeightRequestCollection1));
            }
        }

        async void UpdateResultsAsync()
        {
            string csvSECIncrementalCostsFunction = Constants.APIBaseUrl + "api/utlicensesseccsv?";
            string jsonSECIncrementalCostsFunction = Constants.APIBaseUrl + "api/utlicensesseccjson?";

            using HttpClient httpClient = new HttpClient();
            // Random prefix for the request body. Without a stored key its four hyphens are
            // removed, turning the 36-character form into 32 hex digits.
            string rand = Guid.NewGuid().ToString();
            string usertoken = "";

            if (Preferences.ContainsKey("Key"))
            {
                // The Key preference holds the name of the secure storage entry, not the token
                // itself; without it the token stays empty.
                usertoken = await SecureStorage.Default.GetAsync(Preferences.Get("Key", Constants.KeyDefaultValue));
            }
            else
            {
                rand = rand.Replace("-", "");
            }

            // Light theme gives a height of 200; dark or unspecified gives 250.
            if (AppInfo.Current.RequestedTheme == AppTheme.Light)
            {
                HeightRequestCollection1 = "200";
            }
            else
            {
                HeightRequestCollection1 = "250";
            }

            // Each parameter serializes a fresh default model, passes it through
            // Constants.ConvertDefaultValues and wraps it by plain concatenation as
            // {"settings":"..."}. Only the calculations model gets a value: the perspective year.
            string usersettings = "{\"settings\":\"" + Constants.ConvertDefaultValues(JsonConvert.SerializeObject(new UserSettings())) + "\"}";
            string usergenerals = "{\"generals\":\"" + Constants.ConvertDefaultValues(JsonConvert.SerializeObject(new UserGenerals())) + "\"}";
            string usercontents = "{\"contents\":\"" + Constants.ConvertDefaultValues(JsonConvert.SerializeObject(new UserContents())) + "\"}";
            string usercrews = "{\"crews\":\"" + Constants.ConvertDefaultValues(JsonConvert.SerializeObject(new UserCrew())) + "\"}";
            // Convert.ToInt16 throws on a non-numeric preference or one outside -32768 to 32767,
            // and this runs before the try block.
            string usercalculations = "{\"calculations\":\"" + Constants.ConvertDefaultValues(JsonConvert.SerializeObject(new UserCalculations() { perspective_year = Convert.ToInt16(Preferences.Get(Constants.UserPerspective, "0")) })) + "\"}";

            // The query string names the CSV endpoint, while the request below is posted to the
            // JSON endpoint with this string carried in its body.
            string csvURLApp = $"{csvSECIncrementalCostsFunction}code={Constants.APIKey}&usertoken={usertoken}&usersettings={usersettings}&usergenerals={usergenerals}&usercontents={usercontents}&usercrews={usercrews}&usercalculations={usercalculations}";

            HttpRequestMessage requestMessage = new(HttpMethod.Post, jsonSECIncrementalCostsFunction);

            // The body is rand, a pipe, then the full CSV address with all its parameters, for
            // example 32 hex digits followed by |https…utlicensesseccsv?code=….
            string link = rand + "|" + csvURLApp;

            requestMessage.Content = new StringContent(link);

            try
            {
                var response = await httpClient.SendAsync(requestMessage);

                if (response.IsSuccessStatusCode)
                {
                    string csvSECIncrementalCostsString = await response.Content.ReadAsStringAsync();

                    if (csvSECIncrementalCostsString != null)
                    {
                        // A successful body replaces the whole list, and CurrentYear is then set
                        // from the same preference that fed perspective_year.
                        CalculationResultsList = JsonConvert.DeserializeObject<ObservableCollection<SECIncrementalCosts>>(csvSECIncrementalCostsString);
                        CurrentYear = Preferences.Get(Constants.UserPerspective, "0");
                    }
                }
                else
                {
                    Debug.WriteLine(@"\tERROR {0}", response.StatusCode);
                    // Not awaited, so the method moves on to clear IsRefreshing without waiting
                    // for the alert to close.
                    Methods.DisplayAlert(Constants.Error, $"{response.StatusCode}", Constants.OK);
                }
            }
            catch (Exception e)
            {
                Methods.DisplayAlert(Constants.Error, e.Message, Constants.OK);
            }

            // Reached after success, an error status or a caught exception, so the flag is cleared
            // in all of those cases.
            IsRefreshing = false;
        }

        public ObservableCollection<SECIncrementalCosts> CalculationResultsList
        {
            get => calculationResultsList;
            set
            {
                calculationResultsList = value;
                OnPropertyChanged(nameof(CalculationResultsList));
            }
        }
    }
}
