/*
 * Fetches SIFL details from the backend and exposes them to a bound view as a list and the year of
 * the flight. The UpdateResults command runs the request, and each run builds its own HTTP client.
 * A run replaces the list and sets CurrentYear, and both raise change notifications. A failed
 * status shows the status code and returns before the list is touched. Any thrown error is caught
 * and shown as an alert.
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
    public class SIFLDetailsMainViewModel : BaseViewModel
    {
        public Command UpdateResults { get; }
        private readonly Command _toggleSearchBoxCommand;


        private string currentYear;
        ObservableCollection<SIFLDetails> siflResultsList;



        public SIFLDetailsMainViewModel()
        {

            // The lambda awaits the task, so errors are handled inside SIFLDetailsReceive's own
            // try block.
            UpdateResults = new Command(async () => await SIFLDetailsReceive());




        }

        public string CurrentYear { get => currentYear; set { currentYear = value; OnPropertyChanged(); } }

        public ObservableCollection<SIFLDetails> SIFLResultsList
        {
            get => siflResultsList;
            set
            {
                siflResultsList = value;
                OnPropertyChanged();
            }
        }




        async Task SIFLDetailsReceive()
        {
            try
            {
                //JSON Response for the SIFLResults
                using HttpClient client = new();
                // The endpoint name is joined to Constants.BackendUrl by plain string
                // concatenation, so that base value must already end where the path can follow.
                var responseData = await client.GetAsync(Constants.BackendUrl + "getSIFLDetails");
                if (!responseData.IsSuccessStatusCode)
                {
                    Methods.DisplayAlert(Constants.Error, $"{responseData.StatusCode}", Constants.OK);
                    return;
                }

                // The new list is set through the property so the view is notified of it before
                // the item is added; the later Add notifies through the collection itself.
                SIFLResultsList = new ObservableCollection<SIFLDetails>();

                //Converting response to JSON string & deserializing string into the necessary model
                string json = await responseData.Content.ReadAsStringAsync();
                // The response is read as one SIFLDetails object and, when there is one, added as
                // the only item of a fresh list.
                var jsonApiResponse = JsonConvert.DeserializeObject<SIFLDetails>(json);
                if (jsonApiResponse != null)
                    siflResultsList.Add(jsonApiResponse);
                // The year of the flight.
                CurrentYear = jsonApiResponse?.FlightDate.Year.ToString() ?? "";
            }
            catch (Exception e)
            {
                // Only the message is shown. If reading or parsing the body threw, the list has
                // already been swapped for an empty one.
                Methods.DisplayAlert(Constants.Error, e.Message, Constants.OK);
            }
        }


    }
}
