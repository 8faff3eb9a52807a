/*
 * Tests the subscription purchase screens, running UI commands through the shared app fixture and
 * checking the alerts, the global purchase flag, the server's stored settings and the requests
 * sent. The flag in GlobalVariables and any purchase given to InAppBillingStandIn outlive a test,
 * so each test resets the flag first, and the test that gives a purchase clears it in a finally
 * block. The theory calls PurchaseSubscriptionDirectValidator directly, with expiry years worked
 * out from today's date.
 */
using ObleVel.Validators;
using Plugin.InAppBilling;

namespace ObleVel.Tests;

[Collection("app")]
public class PurchaseTests(AppFixture app)
{
    [Fact]
    public void PurchaseThroughTheUnpaidStoreShowsThePurchaseErrorAndChangesNothing()
    {
        app.NewUser();
        // The flag is global and shared by every test in the "app" collection, so it is reset
        // before the tap that should leave it false.
        GlobalVariables.PurchasedRecords = false;

        string shown = app.Type("go PurchaseSubscriptionPage", "tap Purchase");

        Assert.Contains("[alert] Error: An error ocurred with your purchase. Try later", shown);
        Assert.False(GlobalVariables.PurchasedRecords);
        Assert.Contains("[browser] opens " + Constants.PrivacyPolicyUrl, app.Type("", "tap Privacy Policy"));
        Assert.Contains("[browser] opens " + Constants.TermsConditionsUrl, app.Type("tap Terms & Conditions"));
    }

    [Fact]
    public void APurchaseTheStoreHoldsSetsTheRecordsSendsTheDatesAndTheNotificationAndCloses()
    {
        string email = app.NewUser();
        GlobalVariables.PurchasedRecords = false;
        app.Type("go PurchaseSubscriptionPage");
        // The purchase is given after the page opens and before the tap; the finally block removes
        // it so later tests see an empty store.
        InAppBillingStandIn.GivePurchaseForTest(Constants.SubscriptionId);
        try
        {
            var requests = app.RequestsDuring(() => app.Type("tap Purchase"));

            Assert.True(GlobalVariables.PurchasedRecords);
            Assert.StartsWith("== LormeVia ==", app.Page);
            Assert.Contains(requests, r => r.EndsWith("/api/sendpushnotification"));
            var settings = app.Server.FindUser(u => u.Email == email).Settings;
            Assert.Equal(DateTime.Now.Year.ToString(), settings[Constants.AppMetaYearLimit]);
            // The month limit is checked as the literal string the code stores, not one derived
            // from today's date.
            Assert.Equal("11", settings[Constants.AppMetaMonthLimit]);
            Assert.True(settings.ContainsKey(Constants.AppMetaStartDate) && settings.ContainsKey(Constants.AppMetaEndDate));
        }
        finally
        {
            InAppBillingStandIn.ClearPurchasesForTest();
        }
    }

    [Fact]
    public void AnInvalidCardIsRefusedOnThePageAndAValidOneIsDeclinedByTheStandIn()
    {
        app.NewUser();
        // Month 13 fails validation while the other fields pass, so the later change to 12 is the
        // only thing that changes between the two taps.
        app.Type("go PurchaseSubscriptionDirectPage", "type CreditCardNumber 4242424242424242", "type CardExpMonth 13",
            $"type CardExpYear {DateTime.Now.Year + 1}", "type CardCVC 123");

        var requests = app.RequestsDuring(() => Assert.Contains("[alert] Card Payment: Please check the card number", app.Type("tap Pay")));
        // The number alert is raised on the page, so no receipt request leaves the app.
        Assert.DoesNotContain(requests, r => r.EndsWith("/api/stripereceipts"));

        Assert.Contains("[alert] Card Payment: Your card was declined. No payment was taken.", app.Type("", "type CardExpMonth 12", "tap Pay"));
    }

    [Theory]
    [InlineData("4242424242424242", "12", "+1", "123", true)]
    [InlineData("4242 4242 4242 4242", "1", "+0", "1234", true)]
    [InlineData("42424242424", "12", "+1", "123", false)]
    [InlineData("4242424242424a42", "12", "+1", "123", false)]
    [InlineData("4242424242424242", "0", "+1", "123", false)]
    [InlineData("4242424242424242", "13", "+1", "123", false)]
    [InlineData("4242424242424242", "12", "-1", "123", false)]
    [InlineData("4242424242424242", "12", "+1", "12", false)]
    [InlineData("4242424242424242", "12", "+1", "12345", false)]
    public void TheValidatorChecksNumberMonthYearAndCVC(string number, string month, string yearOffset, string cvc, bool valid)
    {
        // int.Parse accepts the leading sign, so "+1" gives next year and "-1" last year, which
        // must be refused as past.
        int year = DateTime.Now.Year + int.Parse(yearOffset);
        // With the current year, the current month is the earliest unexpired month; a fixed month
        // could already be past and fail the row that expects success.
        if (yearOffset == "+0")
            month = DateTime.Now.Month.ToString();
        var validator = new PurchaseSubscriptionDirectValidator();

        validator.Validate(number, month, year.ToString(), cvc);

        Assert.Equal(valid, validator.ValidateErrorInfo().success);
    }
}
