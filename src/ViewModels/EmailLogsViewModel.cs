/*
 * Gathers the flight and passenger lists for a chosen year and posts one of them as JSON to the
 * flight-log API. Two screen view models do the loading. When each one raises a CurrentYear
 * change, its results are copied into FlightDataForEmail or PassengerDataForEmail. Setting
 * CurrentYear here saves it under Constants.UserPerspective and reloads both lists. SendEmailLogs
 * uses PassengersOrFlights to choose the payload and endpoint, then shows the server's reply or
 * the exception message in an alert.
 */
using System.Net.Http.Headers;
using ObleVel.Models;
using ObleVel.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using System.Text;
using System.Net.Http;

namespace ObleVel.ViewModels;

public partial class EmailLogsViewModel : ObservableObject
{
    [ObservableProperty] private List<Flights> flightDataForEmail;
    [ObservableProperty] private List<Passengers2> passengerDataForEmail;
    [ObservableProperty] private string currentYear;
    [ObservableProperty] private string emailAddress;
    [ObservableProperty] private string advisorEmailAddress;
    [ObservableProperty] private string passengersOrFlights;

    // The lists that the Flights and Passengers screens show; what is sent is taken from them.
    readonly ShowFlightsViewModel flights = new ShowFlightsViewModel();
    readonly ShowPassengersViewModel passengers = new ShowPassengersViewModel();

    public EmailLogsViewModel()
	{
        // Each of the two sets its CurrentYear last, once its list is in.
        flights.PropertyChanged += (_, e) =>
        {
            // ToList hands the property a new list reference, so the generated setter raises its
            // own change notification. A null result list leaves the property null.
            if (e.PropertyName == nameof(ShowFlightsViewModel.CurrentYear))
                FlightDataForEmail = flights.FlightsResultsList?.ToList();
        };
        passengers.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(ShowPassengersViewModel.CurrentYear))
                PassengerDataForEmail = passengers.PassengersResultsList?.ToList();
        };
    }

    /// <summary>Loads the flights of the year picked and the passengers, as their screens do.</summary>
    public void LoadLogs()
    {
        // An empty or null year is not written, so the preference keeps its previous value while
        // both lists still reload.
        if (!string.IsNullOrEmpty(CurrentYear))
            Preferences.Set(Constants.UserPerspective, CurrentYear);
        // Results are not read here; they arrive later through the handlers wired in the
        // constructor.
        flights.UpdateResults.Execute(null);
        passengers.UpdateResults.Execute(null);
    }

    /// <summary>
    /// The generated hook runs only when the value actually changes, so picking a year saves it and
    /// reloads, while setting the same year again does nothing.
    /// </summary>
    partial void OnCurrentYearChanged(string value) => LoadLogs();

    /// <summary>
    /// The generated command wraps this async void method, so a failed request is caught here and
    /// shown, as the caller does not await it.
    /// </summary>
    [RelayCommand]
    public async void SendEmailLogs()
    {
        try
        {
            // This is an exact, case-sensitive match; any other value, including null, sends the
            // passenger payload instead.
            if (PassengersOrFlights == "Flights")
            {
                FlightRootObject flightRoot = new FlightRootObject();
                flightRoot.FailedEmail = EmailAddress;
                flightRoot.Flights = FlightDataForEmail;
                // The year and advisor are sent only with flights; the passenger payload carries
                // neither.
                flightRoot.Year = CurrentYear;
                flightRoot.Advisor = AdvisorEmailAddress;

                string jsonString = JsonConvert.SerializeObject(flightRoot);
                StringContent content = new StringContent(jsonString, Encoding.UTF8, Constants.TextJson);

                // Each send creates its own client. A response body over 256,000 bytes makes the
                // request throw, and the catch below reports it.
                using (var httpClient = new HttpClient() { MaxResponseContentBufferSize = 256000 })
                {
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(Constants.TextJson));

                    // send POST request
                    using (var response = await httpClient.PostAsync(Constants.FlightLogApiUrl + "EmailFlights", content))
                    {
                        // The body is read before the status check, so success and failure both
                        // show the server's own text.
                        string apiResponse = await response.Content.ReadAsStringAsync();
                        if (response.IsSuccessStatusCode)
                        {
                            await App.Current.MainPage.DisplayAlert("LormeVia", apiResponse, "Ok");
                        }
                        else
                        {
                            await App.Current.MainPage.DisplayAlert("LormeVia", apiResponse, "Ok");
                        }
                    }
                }
            }
            else
            {
                PassengerRootObject passengerRoot = new PassengerRootObject();
                // Here the address goes in Person, whereas the flights payload uses FailedEmail.
                passengerRoot.Person = EmailAddress;
                passengerRoot.Passengers = PassengerDataForEmail;

                string jsonString = JsonConvert.SerializeObject(passengerRoot);
                StringContent content = new StringContent(jsonString, Encoding.UTF8, Constants.TextJson);

                using (var httpClient = new HttpClient() { MaxResponseContentBufferSize = 256000 })
                {
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(Constants.TextJson));

                    // send POST request
                    using (var response = await httpClient.PostAsync(Constants.FlightLogApiUrl + "EmailLogs", content))
                    {
                        string apiResponse = await response.Content.ReadAsStringAsync();
                        if (response.IsSuccessStatusCode)
                        {
                            await App.Current.MainPage.DisplayAlert("Welcome To LormeVia", apiResponse, "Ok");
                        }
                        else
                        {
                            await App.Current.MainPage.DisplayAlert("Welcome To LormeVia", apiResponse, "Ok");
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Network, serialization and response-size failures all end here, and only the
            // exception message is shown.
            await App.Current.MainPage.DisplayAlert("LormeVia", "The log was not sent: " + e.Message, "Ok");
        }
    }
}
