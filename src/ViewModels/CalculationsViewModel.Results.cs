using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using Newtonsoft.Json;
using ObleVel.Models;

namespace ObleVel.ViewModels
{
    public partial class CalculationsViewModel
    {
        /// <summary>The height of a collection of count rows of perRow each, as text.</summary>
        static string DisplayAmount(double perRow, int count) => (perRow * count).ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Asks the app API for the three result lists of the year picked (kept as the user's
        /// perspective year, which the Flights and incremental-cost screens use too).
        /// </summary>
        async void UpdateResultsAsync()
        {
            try
            {
                if (!string.IsNullOrEmpty(CurrentYear))
                    Preferences.Set(Constants.UserPerspective, CurrentYear);
                Section274ResultsList = await RequestListAsync<Section274Amount>("api/section274json?");
                SIFLResultsList = await RequestListAsync<SIFLAmounts>("api/siflamountsjson?");
                CalculationResultsList = await RequestListAsync<CalculationResults>("api/businessusejson?");
            }
            catch (Exception e)
            {
                Debug.WriteLine($"[UpdateResultsAsync]: {e}");
            }
            IsRefreshing = false;
        }

        // The request that the sibling view models send for their lists: "random|address" with the
        // user's token and settings; an empty list when the API refuses it.
        static async Task<ObservableCollection<T>> RequestListAsync<T>(string function)
        {
            using HttpClient httpClient = new HttpClient();
            string usertoken = await Methods.UserToken();
            string usersettings = "{\"settings\":\"" + Constants.ConvertDefaultValues(JsonConvert.SerializeObject(new UserSettings())) + "\"}";
            string usercalculations = "{\"calculations\":\"" + Constants.ConvertDefaultValues(JsonConvert.SerializeObject(new UserCalculations() { perspective_year = Convert.ToInt16(Preferences.Get(Constants.UserPerspective, "0")) })) + "\"}";
            string url = $"{Constants.APIBaseUrl}{function}code={Constants.APIKey}&usertoken={usertoken}&usersettings={usersettings}&usercalculations={usercalculations}";
            var response = await httpClient.PostAsync(Constants.APIBaseUrl + function, new StringContent(Guid.NewGuid().ToString("N") + "|" + url));
            return response.IsSuccessStatusCode
                ? JsonConvert.DeserializeObject<ObservableCollection<T>>(await response.Content.ReadAsStringAsync())
                : new ObservableCollection<T>();
        }
    }
}
