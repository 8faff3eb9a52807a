using ObleVel.Models;
using ObleVel.ViewModels;
using Plugin.InAppBilling;

namespace ObleVel.Tests;

[Collection("app")]
public class AccountTests(AppFixture app)
{
    [Fact]
    public void AccountShowsTheSignedInUsersEmailNameAndStatus()
    {
        string email = app.NewUser();

        app.Type("tap Get Started");

        Assert.Contains(email, app.Page);
        Assert.Contains("Ann Pilot", app.Page);
        Assert.Contains("Your subscription status is: Active", app.Page);
    }

    [Fact]
    public void WithNoStoredNameAccountSignsInAndSaysSoWhenThatFails()
    {
        app.NewUser();
        // The test expects Account, finding no stored first name, to sign in again to fetch it:
        // the name must reappear and Shell.Current.IsBusy must be false once that is done.
        App.LocalStorage.FirstName = null;

        app.Type("tap Get Started");
        Assert.Contains("Ann Pilot", app.Page);
        Assert.False(app.Run(() => Shell.Current.IsBusy), "the spinner is still shown");

        app.Type("back");
        // The first visit stored the name again, so it is cleared once more; with a wrong stored
        // password the repeated sign-in must fail and raise the warning alert.
        App.LocalStorage.FirstName = null;
        App.LocalStorage.Password = "wrong";

        Assert.Contains("[alert] Warning: Failed to login.", app.Type("tap Get Started"));
    }

    [Theory]
    [InlineData("Privacy Policy", "privacy-policy.html")]
    [InlineData("Terms & Conditions", "terms-and-conditions.html")]
    [InlineData("Help", "Applications/FuelTax/")]
    public void LinksOpenInTheBrowser(string button, string address)
    {
        app.NewUser();

        // The expected address drops the folder from the data row, so "Help" expects exactly
        // .../Applications/FuelTax/ and "Privacy Policy" expects
        // .../Applications/FuelTax/privacy-policy.html.
        Assert.Contains("[browser] opens https://www.vendor-site.example/Applications/FuelTax/" + address.Replace("Applications/FuelTax/", ""),
            app.Type("tap Get Started", "tap " + button));
    }

    [Fact]
    public void CheckSubscriptionShowsInactiveWhenTheStoreHasNoPurchase()
    {
        app.NewUser();

        // The trailing empty command answers the status alert with its first button, so its text
        // is among what was printed.
        string shown = app.Type("tap Get Started", "tap Check Subscription", "");

        Assert.Contains("Subscription Status: <span style=\"color:red\">Inactive</span>", shown);
        Assert.Contains("Your subscription status is: Inactive", app.Page);
        // canConfigure is static, so an inactive result has to turn configuring off for every view
        // model.
        Assert.False(BaseViewModel.canConfigure);
    }

    [Fact]
    public void ChangePasswordSignsInAndSaysWhereToChangeIt()
    {
        app.NewUser();

        var requests = app.RequestsDuring(() =>
            Assert.Contains("[alert] Message: In order to change your password", app.Type("tap Get Started", "tap Change Password")));
        // None of the request strings the server recorded may contain the password the user signed
        // up with.
        Assert.DoesNotContain(requests, r => r.Contains("secret123"));
    }

    [Theory]
    [InlineData("Purchase Subscription")]
    [InlineData("Restore Subscription")]
    public void PurchaseOpensTheOrderPageForAnUnsubscribedUserAndAlertsWhenSignInFails(string button)
    {
        string email = app.NewUser();
        // Checking first leaves the user inactive, so the purchase and restore buttons go to the
        // order page; the empty command dismisses the status alert.
        app.Type("tap Get Started", "tap Check Subscription", "");

        Assert.Contains($"[browser] opens https://www.vendor-site.example/order/?lic=SUBSCRIPTION&id={email}", app.Type("tap " + button));

        App.LocalStorage.Password = "wrong";
        // A wrong stored password makes the sign-in that these buttons start fail, and the account
        // alert is expected instead of the order page.
        Assert.Contains("[alert] Account: Login failed please try refreshing the pages", app.Type("tap " + button));
    }

    [Fact]
    public void DeleteAccountAsksAndOnYesDeletesResetsTheDataAndQuits()
    {
        string email = app.NewUser();
        app.Type("tap Get Started");

        // Answering No must leave the user on the server.
        Assert.Contains("[alert] DELETE ACCOUNT?", app.Type("tap Delete Account", "No"));
        Assert.NotNull(app.Server.FindUser(u => u.Email == email));

        string shown = null;
        // The printed text is captured inside the action because RequestsDuring returns only the
        // requests.
        var requests = app.RequestsDuring(() => shown = app.Type("tap Delete Account", "Yes", ""));

        Assert.Contains("deleted successfully", shown);
        Assert.DoesNotContain(requests, r => r.Contains("secret123"));
        Assert.Null(app.Server.FindUser(u => u.Email == email));
        Assert.Null(App.LocalStorage.Email);
        Assert.True(app.Host.QuitRequested);
    }

    [Fact]
    public void DeleteAccountWithAStoreSubscriptionAttachedIsRefused()
    {
        string email = app.NewUser();
        // With a purchase of the subscription product in the store, deleting must be refused and
        // the user kept.
        InAppBillingStandIn.GivePurchaseForTest(Constants.SubscriptionId);
        try
        {
            // The two empty commands answer the dialogs that follow the tap, each with its first
            // button.
            string shown = app.Type("tap Get Started", "tap Delete Account", "", "");

            Assert.Contains("already exists", shown);
            Assert.Contains("may have a subscription attached", shown);
            Assert.NotNull(app.Server.FindUser(u => u.Email == email));
        }
        finally
        {
            InAppBillingStandIn.ClearPurchasesForTest();
        }
    }

    [Fact]
    public async Task PaidStatusLetsTheAppBeConfiguredOnlyWhenAllowed()
    {
        var application = app.Run(() => (App)Application.Current);

        // The LoginSuccess overload is expected to copy SubStart into local storage and allow
        // configuring; the string overload below turns it off for "Prevent".
        await application.PaidStatus(new LoginSuccess { SubStatus = "Allow", SubStart = "2026-01-02" });
        Assert.True(BaseViewModel.canConfigure);
        Assert.Equal("2026-01-02", App.LocalStorage.SubStart);

        await application.PaidStatus("Prevent");
        Assert.False(BaseViewModel.canConfigure);
    }

    [Fact]
    public void SettingsReadsTheSwitchAndSavesOnlyOnAChange()
    {
        string email = app.NewUser();
        app.Type("tap Get Started", "tap FAA SIFL Settings");

        var saves = app.RequestsDuring(() => app.Type("toggle CountRepositioning"));
        // Toggling the switch once must send exactly one save request.
        Assert.Single(saves, r => r.EndsWith("/api/aircraftaccesscsv?"));
        Assert.Equal("True", app.Server.FindUser(u => u.Email == email).Settings["count_repositioning"]);

        app.Type("back", "tap FAA SIFL Settings");
        Assert.Contains("[switch CountRepositioning] on", app.Page);

        var model = app.Run(() => (SettingsViewModel)app.Screen.CurrentPage.BindingContext);
        // Setting the property to the value it already holds must send no save request.
        Assert.DoesNotContain(app.RequestsDuring(() => app.Run(() => model.CountRepositioning = true)), r => r.EndsWith("/api/aircraftaccesscsv?"));
    }
}
