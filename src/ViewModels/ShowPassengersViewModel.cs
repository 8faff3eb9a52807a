/*
 * Fetches passenger details from the backend and shows them to a bound view as a list, together
 * with the year of the passenger's flight. UpdateResults runs the request with a new HTTP client
 * each time. On success the list is replaced, and the returned item, if any, is added to it.
 * CurrentYear is then set, and it is an empty string when nothing was parsed. A failure status
 * returns before the list changes, and any exception ends in an alert.
 */
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using ObleVel.Models;
using ObleVel.Views;
using System.Text.Json;
using Newtonsoft.Json;

namespace ObleVel.ViewModels
{
    public class ShowPassengersViewModel : BaseViewModel
    {
        public Command UpdateResults { get; }
        private readonly Command _toggleSearchBoxCommand;


        private string currentYear;
        ObservableCollection<Passengers2> passengersResultsList;



        public ShowPassengersViewModel()
        {

            // The command awaits the task, so exceptions are caught by PassengersDetailsReceive's
            // own try block.
            UpdateResults = new Command(async () => await PassengersDetailsReceive());

            


        }

        public string CurrentYear { get => currentYear; set { currentYear = value; OnPropertyChanged(); } }

        public ObservableCollection<Passengers2> PassengersResultsList
        {
            get => passengersResultsList;
            set
            {
                passengersResultsList = value;
                OnPropertyChanged();
            }
        }

        


        async Task PassengersDetailsReceive()
        {
            try
            {
                //JSON Response for the PassengersResults
                using HttpClient client = new();
                // The route is appended straight to Constants.BackendUrl, so that base string must
                // end where the path can be joined.
                var responseData = await client.GetAsync(Constants.BackendUrl + "getPassengersDetails");
                if (!responseData.IsSuccessStatusCode)
                {
                    Methods.DisplayAlert(Constants.Error, $"{responseData.StatusCode}", Constants.OK);
                    return;
                }

                // The collection is replaced through the property so that the view rebinds to the
                // empty list first; the Add below then raises the collection's own change event.
                PassengersResultsList = new ObservableCollection<Passengers2>();

                //Converting response to JSON string & deserializing string into the necessary model
                string json = await responseData.Content.ReadAsStringAsync();
                // The response is read as a single Passengers2 object, and that one item, when there
                // is one, is added to the list.
                var jsonApiResponse = JsonConvert.DeserializeObject<Passengers2>(json);
                if (jsonApiResponse != null)
                    passengersResultsList.Add(jsonApiResponse);
                // The year of the passenger's flight.
                CurrentYear = jsonApiResponse?.Date.Year.ToString() ?? "";
            }
            catch (Exception e)
            {
                // Only the message text is shown. When the body read or the parse threw, the list
                // may already have been replaced by an empty one.
                Methods.DisplayAlert(Constants.Error, e.Message, Constants.OK);
            }
        }


    }
}
