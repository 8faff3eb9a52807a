using System.Globalization;
using Microsoft.Maui.Dispatching;
using Newtonsoft.Json;

namespace ObleVel
{
    /// <summary>
    /// The app's fixed values and the base address of each outside service. When the environment
    /// variable LORMEVIA_SERVER is set (http://127.0.0.1:PORT/), every base address becomes that
    /// address followed by the service's host name; unset, the addresses are the real ones.
    /// </summary>
    public static class Constants
    {
        public static readonly string BackendUrl = ServiceUrl("https://backend.example/");
        public static readonly string AccountServiceUrl = ServiceUrl("https://www.account-service.example/includes/");
        /// <summary>The account service under its host name without "www.", as the delete page is called.</summary>
        public static readonly string AccountServiceRootUrl = ServiceUrl("https://account-service.example/includes/");
        public static readonly string FlightLogApiUrl = ServiceUrl("https://flight-log-api.example/");
        public static readonly string APIBaseUrl = ServiceUrl("https://app-api.example/");
        public static readonly string BaseUrl = APIBaseUrl;

        public const string APIKey = "ObleVelAppKey";
        /// <summary>The secure storage key under which the signed-in user's token is kept.</summary>
        public const string KeyDefaultValue = TOKEN_SETTING;
        public const string UserPerspective = "UserPerspective";
        public const string Error = "Error";
        public const string OK = "OK";
        public const string TextJson = "application/json";
        public const string DateFormat = "dd/MM/yyyy";
        public const string SubscriptionId = "FuelTaxMonthlySubscription";
        public const string PrivacyPolicyUrl = "https://www.vendor-site.example/Applications/FuelTax/privacy-policy.html";
        public const string TermsConditionsUrl = "https://www.vendor-site.example/Applications/FuelTax/terms-and-conditions.html";
        public const string FAQUrl = "https://www.vendor-site.example/Applications/FuelTax/faq.html";
        public const string UserManualUrl = "https://www.vendor-site.example/Applications/FuelTax/user-manual.html";
        public const string LearningCenterUrl = "https://www.vendor-site.example/Applications/FuelTax/learning-center.html";
        public const string SupportEmail = "support@account-service.example";
        public static readonly string SendPushNotificationFunction = APIBaseUrl + "api/sendpushnotification";
        public const string USERNAME = "Username";
        public const string TOKEN_SETTING = "UserToken";
        public const string AppMetaMonthLimit = "AppMetaMonthLimit";
        public const string AppMetaYearLimit = "AppMetaYearLimit";
        public const string AppMetaStartDate = "AppMetaStartDate";
        public const string AppMetaEndDate = "AppMetaEndDate";

        /// <summary>
        /// Escapes serialized settings so that they fit inside the quoted values that the callers
        /// build around them ({"settings":"..."}).
        /// </summary>
        public static string ConvertDefaultValues(string json) => json.Replace("\\", "\\\\").Replace("\"", "\\\"");

        static string ServiceUrl(string address)
        {
            string server = Environment.GetEnvironmentVariable("LORMEVIA_SERVER");
            if (string.IsNullOrEmpty(server))
                return address;
            Uri uri = new Uri(address);
            return server.TrimEnd('/') + "/" + uri.Host + uri.AbsolutePath;
        }
    }

    public static class APIConstants
    {
        public static readonly string StripeReceipts = Constants.APIBaseUrl + "api/stripereceipts";
    }

    public static class GlobalVariables
    {
        public static bool PurchasedRecords { get; set; }
    }

    public static class Methods
    {
        public static Task DisplayAlert(string title, string message, string cancel) =>
            MainThread.InvokeOnMainThreadAsync(() => Shell.Current.DisplayAlert(title, message, cancel));

        /// <summary>Stores one of the app's meta settings for the signed-in user at the app API.</summary>
        public static async Task SetAppMetaSettings(string name, object value)
        {
            using HttpClient httpClient = new HttpClient();
            string usertoken = await UserToken();
            string text = value is DateTime date ? date.ToString(Constants.DateFormat, CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
            using StringContent content = new(JsonConvert.SerializeObject(new { code = Constants.APIKey, usertoken, name, value = text }), System.Text.Encoding.UTF8, Constants.TextJson);
            await httpClient.PostAsync(Constants.APIBaseUrl + "api/appmetasettings", content);
        }

        /// <summary>True when the store holds the subscription for this app.</summary>
        public static async Task<bool> ExecutePurchasedRecordsCommand()
        {
            var billing = Plugin.InAppBilling.CrossInAppBilling.Current;
            try
            {
                if (!await billing.ConnectAsync(Plugin.InAppBilling.ItemType.Subscription))
                    return false;
                var purchases = await billing.GetPurchasesAsync(Plugin.InAppBilling.ItemType.Subscription);
                return purchases.Any(p => p.ProductId == Constants.SubscriptionId);
            }
            finally
            {
                await billing.DisconnectAsync();
            }
        }

        /// <summary>Records at the app API that the purchased annual review of the records starts today.</summary>
        public static Task ExecuteAnnualReviewInAppPurchaseCommand() => SetAppMetaSettings("AppMetaAnnualReview", DateTime.Now);

        internal static async Task<string> UserToken() =>
            Preferences.ContainsKey("Key") ? await SecureStorage.Default.GetAsync(Preferences.Get("Key", Constants.KeyDefaultValue)) ?? "" : "";
    }

    public static class HandlerExtensions
    {
        /// <summary>Runs the action on the app's main thread.</summary>
        public static void PostAction(this IElementHandler handler, Func<Task> action) =>
            MainThread.BeginInvokeOnMainThread(async () => await action());
    }
}
