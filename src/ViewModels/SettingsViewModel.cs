/*
 * Keeps the count-repositioning switch in step with a per-user app meta value on the server. The
 * CommunityToolkit generators turn the field into the CountRepositioning property and the two
 * methods into GetCountRepositioningSettingCommand and ChangeCountRepositioningSettingCommand.
 * Every change of the property runs the change command, which posts the new value. A load that
 * sets a different value therefore also posts that value back.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using ObleVel.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;

namespace ObleVel.ViewModels
{
    public partial class SettingsViewModel : ObservableObject
    {
        #region Commands

        /// <summary>
        /// The generated setter calls OnCountRepositioningChanged only when the new value differs
        /// from the current one, so assigning the same value sends no request.
        /// </summary>
        [ObservableProperty]
        private bool countRepositioning;

        /// <summary>
        /// Reads the setting from the server. Failures only reach the debug log, and
        /// CountRepositioning then keeps its current value.
        /// </summary>
        [RelayCommand]
        private async Task GetCountRepositioningSettingAsync()
        {
            using HttpClient httpClient = new HttpClient();
            string rand = Guid.NewGuid().ToString();
            string usertoken = "";

            if (Preferences.ContainsKey("Key"))
            {
                usertoken = await SecureStorage.Default.GetAsync(Preferences.Get("Key", Constants.KeyDefaultValue));
            }
            else
            {
                // With no stored key the token stays empty and the prefix loses its hyphens, going
                // from 36 to 32 characters.
                rand = rand.Replace("-", "");
            }

            string appMetaFunction = Constants.BaseUrl + "api/appmetajson?";
            string appMetaParams = $"code={Constants.APIKey}&usertoken={usertoken}&name=AppMetaCountRepositioning";
            string appMetaUrl = appMetaFunction + appMetaParams;

            try
            {
                HttpRequestMessage appMetaRequestMessage = new(HttpMethod.Post, appMetaFunction);

                // The parameters are not sent as a query; they travel inside the body as rand, a
                // pipe, then the full URL.
                string appMetaLink = rand + "|" + appMetaUrl;

                appMetaRequestMessage.Content = new StringContent(appMetaLink);

                var appMetaResponse = await httpClient.SendAsync(appMetaRequestMessage);

                if (appMetaResponse.IsSuccessStatusCode)
                {
                    string appMetaString = await appMetaResponse.Content.ReadAsStringAsync();

                    // A JSON null reply arrives as the four-character text null and switches the
                    // setting off.
                    if (appMetaString.Equals("null"))
                    {
                        CountRepositioning = false;
                    }
                    else
                    {
                        // An empty body deserializes to null, and the member access below then
                        // throws into the catch.
                        AppMetaAccess appMetaAccess = JsonConvert.DeserializeObject<AppMetaAccess>(appMetaString);

                        // Only an explicit true turns the setting on.
                        CountRepositioning = appMetaAccess.countRepositioning == true;
                    }
                }
                else
                    Debug.WriteLine("\tERROR {0}", appMetaResponse.StatusCode);

            }
            catch (Exception ex)
            {
                Debug.WriteLine($"[GetCountRepositioningSettingCommand]: {ex}");
            }
        }

        /// <summary>
        /// Writes the setting by posting JSON with the API code, the user token, a method name and
        /// an indented UserSettings string in which only count_repositioning is set. A failing
        /// status or an exception shows an alert; the property is not reverted.
        /// </summary>
        [RelayCommand]
        private async Task ChangeCountRepositioningSettingAsync()
        {
            using HttpClient httpClient = new HttpClient();
            string usertoken = "";

            if (Preferences.ContainsKey("Key"))
            {
                usertoken = await SecureStorage.Default.GetAsync(Preferences.Get("Key", Constants.KeyDefaultValue));
            }

            // The settings member is serialized separately, so it reaches the outer object as an
            // escaped string value rather than a nested object.
            string appMetaFunction = Constants.APIBaseUrl + "api/aircraftaccesscsv?";

            using StringContent jsonContent = new(
                JsonConvert.SerializeObject(new
                {
                    code = Constants.APIKey,
                    usertoken = usertoken,
                    settings = JsonConvert.SerializeObject(new UserSettings() 
                        { 
                            count_repositioning = CountRepositioning
                        }, Formatting.Indented),
                    method = "UpdateSettingsAppSpecific"
                }),
                    Encoding.UTF8,
                    Constants.TextJson);

            try
            {
                HttpRequestMessage appMetaRequestMessage = new(HttpMethod.Post, appMetaFunction)
                {
                    Content = jsonContent
                };

                var appMetaResponse = await httpClient.SendAsync(appMetaRequestMessage);
                // Only a non-success status is reported; a successful reply body is not read.
                if (!appMetaResponse.IsSuccessStatusCode)
                    await Methods.DisplayAlert(Constants.Error, $"{appMetaResponse.StatusCode}", Constants.OK);
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"[ChangeCountRepositioningSettingCommand]: {ex}");
                await Methods.DisplayAlert(Constants.Error, ex.Message, Constants.OK);
            }
        }

        #endregion

        // Logic
        #region MyRegion

        partial void OnCountRepositioningChanged(bool value) => ChangeCountRepositioningSettingCommand.Execute(null);

        #endregion
    }
}
