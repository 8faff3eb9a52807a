/*
 * Takes card details through write-only properties, checks them with
 * PurchaseSubscriptionDirectValidator, and if they pass, posts them with the stored user email and
 * token to the receipts endpoint. Each outcome is reported through MessagingCenter with a distinct
 * message string.
 */
using System;
using ObleVel.Validators;
using Microsoft.Maui.Controls;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;


namespace ObleVel.ViewModels
{
    public class PurchaseSubscriptionDirectViewModel : BaseViewModel
    {
        public Command PurchaseSubscriptionStripe { get; }

        public PurchaseSubscriptionDirectViewModel()
        {
            PurchaseSubscriptionStripe = new Command(Purchase);
        }
        private string creditCardNumber;
        public string CreditCardNumber
        {
            set
            {
                creditCardNumber = value;
            }
        }

        private string cardExpMonth;
        public string CardExpMonth
        {
            set
            {
                cardExpMonth = value;
            }
        }

        private string cardCVC;
        public string CardCVC
        {
            set
            {
                cardCVC = value;
            }
        }

        private string cardExpYear;
        public string CardExpYear
        {
            set
            {
                cardExpYear = value;
            }
        }
        /// <summary>
        /// A validation failure sends "PurchaseSubscriptionDirectOn" and stops. Only input that
        /// passes reaches CallWebAPI, which is started without being waited on.
        /// </summary>
        public void Purchase()
        {
            var Validator = new PurchaseSubscriptionDirectValidator();
            Validator.Validate(creditCardNumber, cardExpMonth, cardExpYear, cardCVC);
            ValidationResult validationResult = new ValidationResult();
            validationResult = Validator.ValidateErrorInfo();
            // The result comes from ValidateErrorInfo after Validate has run on the four stored
            // fields.
            if (validationResult.success == false)
            {
                MessagingCenter.Send<PurchaseSubscriptionDirectViewModel>(this, "PurchaseSubscriptionDirectOn");
                return;
            }
            CallWebAPI();
        }
        /// <summary>
        /// The email and token are read from secure storage on each call. The token goes as-is into
        /// the Authorization header.
        /// </summary>
        public async void CallWebAPI()
        {
            String Email = await SecureStorage.GetAsync(Constants.USERNAME);
            String Token = await SecureStorage.GetAsync(Constants.TOKEN_SETTING);
            String StripeBody = "{\"email\":\"" + Email + "\",\"creditcardnumber\":\"" + creditCardNumber + "\",\"cardcvc\":\"" + cardCVC + "\",\"cardexpmonth\":\"" + cardExpMonth + "\",\"cardexpyear\":\"" + cardExpYear + "\"}";
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Add("Authorization", Token);
            HttpRequestMessage httpRequest = new HttpRequestMessage(HttpMethod.Post, APIConstants.StripeReceipts);
            var payload1 = StripeBody;
            var content1 = new StringContent(payload1, Encoding.UTF8, "application/json");
            httpRequest.Content = content1;
            var vResponse = await client.SendAsync(httpRequest);
            var responseContent = await vResponse.Content.ReadAsStringAsync();
            string vJSON = await vResponse.Content.ReadAsStringAsync();
            JArray vJsonArray = new JArray();
            // The response body must be a JSON array with at least two elements. The second
            // element is checked first, and anything other than an empty array reports
            // "PurchaseStripeNoResponse".
            vJsonArray = JArray.Parse(vJSON);
            if (vJsonArray[1].ToString() != "[]")
            {
                MessagingCenter.Send<PurchaseSubscriptionDirectViewModel>(this, "PurchaseStripeNoResponse");
            }
            else if (vJsonArray[0].ToString().Contains("\"statusCode\": 400"))
            {
                MessagingCenter.Send<PurchaseSubscriptionDirectViewModel>(this, "PurchaseStripeLate");
            }
            else
            {
                MessagingCenter.Send<PurchaseSubscriptionDirectViewModel>(this, "PurchaseStripeOn");
            }
        }
    }
}
