/*
 * Fetches the app API's list of aircraft type names as JSON and returns it as a bindable string
 * collection.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace ObleVel
{
    /// <summary>The aircraft types that the app API knows.</summary>
    public class AircraftService
    {
        public async Task<ObservableCollection<string>> GetAircraftType()
        {
            using HttpClient client = new HttpClient();
            // A non-success status makes GetStringAsync throw.
            string json = await client.GetStringAsync(Constants.APIBaseUrl + "api/aircrafttypes");
            return JsonConvert.DeserializeObject<ObservableCollection<string>>(json);
        }
    }
}
