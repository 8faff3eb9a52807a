/*
 * Drives the subscription screen by buying or restoring an in-app subscription for one product id.
 * Either way the session is marked subscribed, the page returns to the previous one, and the
 * review interval is recorded. Appearing runs Methods.ExecutePurchasedRecordsCommand, and only
 * when that returns true does it query the store for an existing subscription or queue the annual
 * review. A purchase goes through PurchaseAsync instead. Both paths share
 * GlobalVariables.PurchasedRecords, the SubscriptionStartDate preference and
 * SetStartAndEndDatesOfReviewOfRecordsInterval. Each path connects the billing client before its
 * work and disconnects it in a finally block.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using ObleVel.Models;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using Plugin.InAppBilling;

namespace ObleVel.ViewModels
{
    public class PurchaseSubscriptionViewModel : BaseViewModel
    {
        /// <summary>
        /// Product id used both to match restored purchases and to start a new purchase; it is set
        /// once, from Constants.SubscriptionId, in the constructor.
        /// </summary>
        private string productId;
        private readonly Command InitializePurchasedRecordsCommand, ReviewEditRecordsCommand;
        private Command purchaseSubscriptionCommand;
        private string subscriptionDetails;

        /// <summary>
        /// The lambda is async, so Execute returns before the browser call completes.
        /// </summary>
        public Command ShowPrivacyPolicyCommand { get; } = new(async () => await Browser.OpenAsync(Constants.PrivacyPolicyUrl, BrowserLaunchMode.SystemPreferred));

        public Command ShowTermsConditionsCommand { get; } = new(async () => await Browser.OpenAsync(Constants.TermsConditionsUrl, BrowserLaunchMode.SystemPreferred));

        public PurchaseSubscriptionViewModel()
        {
            ReviewEditRecordsCommand = new Command(ExecuteReviewEditRecordsCommand);
            InitializePurchasedRecordsCommand = new Command(InitializeExecutePurchasedRecords);
            PurchaseSubscriptionCommand = new Command(PurchaseSubscriptionCommandAsync);

            productId = Constants.SubscriptionId;
        }

        public string SubscriptionDetails
        {
            set
            {
                subscriptionDetails = value;
                OnPropertyChanged(nameof(SubscriptionDetails));
            }
        }

        public Command PurchaseSubscriptionCommand
        {
            get => purchaseSubscriptionCommand;
            set => purchaseSubscriptionCommand = value;
        }

        /// <summary>Checks the purchased records when the screen appears.</summary>
        public void Appearing() => InitializePurchasedRecordsCommand.Execute(null);

        /// <summary>
        /// Does nothing unless Methods.ExecutePurchasedRecordsCommand returns true. Otherwise it
        /// sets the subscribed flag and then either queues the annual review (when the SettingsKey
        /// preference exists) or re-reads the store purchases, and finally pops the page.
        /// </summary>
        async void InitializeExecutePurchasedRecords()
        {
            if (await Methods.ExecutePurchasedRecordsCommand())
            {
                GlobalVariables.PurchasedRecords = true;

                if (Preferences.ContainsKey("SettingsKey"))
                {
                    App.Instance.Handler.PostAction(async () => await Methods.ExecuteAnnualReviewInAppPurchaseCommand());
                }
                else
                {
                    // This is async void and not awaited, so the navigation below does not wait
                    // for the store query to finish.
                    ExecuteReviewEditRecordsCommand();
                }

                await Shell.Current.GoToAsync("..");
            }
        }

        /// <summary>
        /// Restores an existing subscription by taking the first subscription-type purchase whose
        /// ProductId equals productId; with no match nothing changes. The match is finalized first,
        /// so an exception from FinalizePurchaseAsync skips the flag, navigation and dates and
        /// lands in a catch.
        /// </summary>
        async void ExecuteReviewEditRecordsCommand()
        {
            IInAppBilling billing = CrossInAppBilling.Current;

            try
            {
                // A failed connection returns early; the finally block still disconnects.
                if (!await billing.ConnectAsync()) { return; }
                var results = await billing.GetPurchasesAsync(ItemType.Subscription);
                var purchase = results.FirstOrDefault(p => p.ProductId == productId);

                if (purchase != null)
                {
                    await billing.FinalizePurchaseAsync(purchase.TransactionIdentifier);

                    GlobalVariables.PurchasedRecords = true;

                    await Shell.Current.GoToAsync("..");

                    // Overwrites any earlier start date with today, whereas the purchase path
                    // keeps an existing one. It must run before the interval call, which reads
                    // this preference back.
                    Preferences.Set("SubscriptionStartDate", DateTime.Now.ToString("dd/MM/yyyy"));
                    // Not awaited, so the annual review below is posted without waiting for the
                    // app meta settings to be written.
                    SetStartAndEndDatesOfReviewOfRecordsInterval();

                    App.Instance.Handler.PostAction(async () => await Methods.ExecuteAnnualReviewInAppPurchaseCommand());
                }
            }
            catch (InAppBillingPurchaseException exception)
            {
                // Billing exceptions carry a PurchaseError code, which goes into both the debug
                // log and the alert; the general catch below reports only the message.
                Debug.WriteLine($"[ReviewEditRecordsCommandAsync] [{exception.PurchaseError}] Issue connecting: {exception.Message}");

                await Methods.DisplayAlert(Constants.Error, $"[ReviewEditRecordsCommandAsync] [{exception.PurchaseError}] Issue connecting: {exception.Message}", Constants.OK);
            }
            catch (Exception exception)
            {
                string message = $"[ReviewEditRecordsCommandAsync] Issue connecting: {exception.Message}";

                Debug.WriteLine(message);
                await Methods.DisplayAlert(Constants.Error, message, Constants.OK);
            }
            finally
            {
                // Runs on every exit, including the early return after a failed connect.
                await billing.DisconnectAsync();
            }
        }

        /// <summary>
        /// Stores the review interval in app meta settings: a month limit of 11, the current year,
        /// the start date read back from the SubscriptionStartDate preference, and now as the end
        /// date. The start-date steps run only when that preference exists.
        /// </summary>
        async void SetStartAndEndDatesOfReviewOfRecordsInterval()
        {
            await Methods.SetAppMetaSettings(Constants.AppMetaMonthLimit, 11);

            await Methods.SetAppMetaSettings(Constants.AppMetaYearLimit, DateTime.Now.Year);

            if (Preferences.ContainsKey("SubscriptionStartDate"))
            {
                // ParseExact throws FormatException if the stored text does not match
                // Constants.DateFormat exactly under the invariant culture.
                DateTime lastSubscriptionStartDate = DateTime.ParseExact(Preferences.Get("SubscriptionStartDate", DateTime.MinValue.ToString()), Constants.DateFormat, CultureInfo.InvariantCulture);

                await Methods.SetAppMetaSettings(Constants.AppMetaStartDate, lastSubscriptionStartDate);

                await Methods.SetAppMetaSettings(Constants.AppMetaEndDate, DateTime.Now);

                // Only calendar dates are compared, so time of day does not count. Example: with a
                // start on the 1st of a 31-day month, the 31st gives 30 days and the start resets
                // to today, while the 30th gives 29 and keeps it.
                if ((DateTime.Now.Date - lastSubscriptionStartDate.Date).TotalDays >= 30)
                {
                    Preferences.Set("SubscriptionStartDate", DateTime.Now.ToString(Constants.DateFormat));

                    await Methods.SetAppMetaSettings(Constants.AppMetaEndDate, DateTime.Now);
                }
            }
        }

        /// <summary>
        /// Buys the subscription. A null result shows an alert and changes nothing. Otherwise it
        /// sets the flag, pops the page, keeps or sets the start date, refreshes the interval and
        /// annual review, and sends the push notification request.
        /// </summary>
        async void PurchaseSubscriptionCommandAsync()
        {
            IInAppBilling billing = CrossInAppBilling.Current;

            try
            {
                if (!await billing.ConnectAsync()) { return; }

                var purchase = await billing.PurchaseAsync(productId, ItemType.Subscription);

                if (purchase == null)
                {
                    await Methods.DisplayAlert(Constants.Error, "An error ocurred with your purchase. Try later", Constants.OK);
                }
                else
                {
                    GlobalVariables.PurchasedRecords = true;

                    await Shell.Current.GoToAsync("..");

                    // An existing start date survives a new purchase, so the 30-day check measures
                    // from the stored start rather than from today.
                    if (!Preferences.ContainsKey("SubscriptionStartDate"))
                    {
                        Preferences.Set("SubscriptionStartDate", DateTime.Now.ToString(Constants.DateFormat));
                    }

                    SetStartAndEndDatesOfReviewOfRecordsInterval();

                    App.Instance.Handler.PostAction(async () => await Methods.ExecuteAnnualReviewInAppPurchaseCommand());

                    // Awaited inside the try, so an HTTP exception here is reported through the
                    // general catch even though the purchase itself went through.
                    await SentPurchasedRecordsMessage(purchase);
                }
            }
            catch (InAppBillingPurchaseException exception)
            {
                Debug.WriteLine($"[PurchaseSubscriptionCommandAsync] [{exception.PurchaseError}] Issue connecting: {exception.Message}");

                await Methods.DisplayAlert(Constants.Error, $"[PurchaseSubscriptionCommandAsync] [{exception.PurchaseError}] Issue connecting: {exception.Message}", Constants.OK);
            }
            catch (Exception exception)
            {
                string message = $"[PurchaseSubscriptionCommandAsync] Issue connecting: {exception.Message}";

                Debug.WriteLine(message);
                await Methods.DisplayAlert(Constants.Error, message, Constants.OK);
            }
            finally
            {
                await billing.DisconnectAsync();
            }
        }

        /// <summary>
        /// Posts a PushNotificationModel built from the purchased product id as UTF-8 JSON. The
        /// response status is not examined, so the result is true whenever SendAsync completes, and
        /// exceptions propagate to the caller.
        /// </summary>
        async Task<bool> SentPurchasedRecordsMessage(InAppBillingPurchase purchase)
        {
            using HttpClient httpClient = new HttpClient();
            HttpRequestMessage requestMessage = new(HttpMethod.Post, Constants.SendPushNotificationFunction)
            {
                Content = new StringContent(JsonConvert.SerializeObject(new PushNotificationModel(purchase.ProductId)), Encoding.UTF8, Constants.TextJson)
            };

            var response = await httpClient.SendAsync(requestMessage);

            return true;
        }
    }
}
