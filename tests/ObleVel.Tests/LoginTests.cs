using ObleVel.Models;
using ObleVel.ViewModels;

namespace ObleVel.Tests;

[Collection("app")]
public class LoginTests(AppFixture app)
{
    /// <summary>
    /// Eight hex characters of a new GUID keep each email unused on the server.
    /// </summary>
    static string NewEmail() => "new" + Guid.NewGuid().ToString("N")[..8] + "@example.com";

    /// <summary>
    /// The repeat argument goes into Password1, so passing another value than secret123 gives a
    /// mismatched repeat.
    /// </summary>
    string[] SignUp(string firstName, string email, string repeat = "secret123") =>
        ["go LogIn", "tap Sign Up", "type FirstName " + firstName, "type LastName Pilot", "type Email " + email,
         "type Password secret123", "type Password1 " + repeat, "toggle IsTermsToggled", "tap Sign Up"];

    [Fact]
    public void SignUpRegistersAndHandsTheCredentialsToLogIn()
    {
        string email = NewEmail();
        app.Home();

        string shown = app.Type(SignUp("Ann", email));

        Assert.Contains("== Login ==", shown);
        // After sign-up the Login page's email entry must already hold the new email.
        Assert.Contains($"[entry email] \"{email}\"", app.Page);
        Assert.NotNull(app.Server.FindUser(u => u.Email == email && u.FirstName == "Ann"));
    }

    [Theory]
    [InlineData("", "secret123")]
    [InlineData("Ann", "secret124")]
    public void SignUpWithAnEmptyFirstNameOrAMismatchedRepeatStaysOnSignUpAndSendsNothing(string firstName, string repeat)
    {
        string email = NewEmail();
        app.Home();

        // Invalid input must keep the page on Sign Up and send no request ending in "/register".
        var requests = app.RequestsDuring(() => app.Type(SignUp(firstName, email, repeat)));

        Assert.StartsWith("== Sign Up ==", app.Page);
        Assert.DoesNotContain(requests, r => r.EndsWith("/register"));
    }

    [Fact]
    public void SignUpWithARegisteredEmailOrNoServiceShowsTheSignUpError()
    {
        string email = app.NewUser();

        // The email already belongs to the user made above, so registering it again must fail.
        string shown = app.Type(SignUp("Ann", email));

        Assert.Contains("[alert] SignUp Error: Invalid Details", shown);

        app.Home();
        app.Server.Down = true;
        try
        {
            shown = app.Type(SignUp("Ann", NewEmail()));
        }
        finally
        {
            app.Server.Down = false;
        }
        Assert.Contains("[alert] SignUp Error:", shown);
    }

    [Fact]
    public void LogInStoresTheUserChecksTheSubscriptionAndReturnsToTheOpener()
    {
        string email = NewEmail();
        app.Type(SignUp("Ann", email));
        app.Home();
        // LoggedIn is static, so it is reset first to show that this log-in sets it.
        LoginViewModel.LoggedIn = false;

        // Log In is opened from Account, so after signing in the app must return to Account.
        app.Type("tap Get Started", "go LogIn", "type email " + email, "type password secret123", "tap Log In");

        Assert.StartsWith("== Account ==", app.Page);
        Assert.True(LoginViewModel.LoggedIn);
        Assert.Equal((email, "Ann"), (App.LocalStorage.Email, App.LocalStorage.FirstName));
        Assert.Equal("Allow", App.LocalStorage.SubStatus); // the account service's sign-in, as SubscriptionCheck reads it
    }

    [Fact]
    public void LogInWithAWrongPasswordAlertsAndStaysOnLogIn()
    {
        string email = app.NewUser();

        string shown = app.Type("go LogIn", "type email " + email, "type password wrongpass", "tap Log In");

        Assert.Contains("[alert] Log In: Login failed", shown);
        Assert.StartsWith("== Login ==", app.Page);
    }

    [Fact]
    public void LostPasswordShowsTheResetAnswer()
    {
        string email = app.NewUser();

        string shown = app.Type("go LogIn", "type email " + email, "tap Lost Password");

        string password = app.Server.FindUser(u => u.Email == email).Password;
        Assert.Contains($"Your temporary password is {password}.", shown);
        // The empty command dismisses the reset alert before an unknown email is tried.
        Assert.Contains("No account is registered", app.Type("", "type email " + NewEmail(), "tap Lost Password"));
    }

    [Fact]
    public void RememberMeKeepsTheCredentialsForTheNextLogInAndForgetsThemWhenOff()
    {
        string email = app.NewUser();

        // With remember on, reopening Log In must show the email again; toggling it off and
        // logging in again must clear it.
        app.Type("go LogIn", "type email " + email, "type password secret123", "toggle remember", "tap Log In", "go LogIn");
        Assert.Contains($"[entry email] \"{email}\"", app.Page);

        app.Type("toggle remember", "tap Log In", "go LogIn");
        Assert.Contains("[entry email] \"\"", app.Page);
    }

    /// <summary>
    /// Each row makes one field invalid, and failing is the index of the one slot that must be
    /// false: row 2's "not-an-email" expects true, true, false, true, true.
    /// </summary>
    [Theory]
    [InlineData("", "Pilot", "a@b.co", "secret123", true, 0)]
    [InlineData("Ann", "", "a@b.co", "secret123", true, 1)]
    [InlineData("Ann", "Pilot", "not-an-email", "secret123", true, 2)]
    [InlineData("Ann", "Pilot", "a@b.co", "short", true, 3)]
    [InlineData("Ann", "Pilot", "a@b.co", "secret123", false, 4)]
    public void EachUserPromptSlotFailsOnlyForItsOwnField(string first, string last, string email, string password, bool terms, int failing)
    {
        var prompt = new User { FirstName = first, LastName = last, Email = email, Password = password, TermsAccepted = terms }.UserPrompt();

        // Builds the expected five booleans, false only at the failing index.
        Assert.Equal(Enumerable.Range(0, 5).Select(i => i != failing), prompt);
    }

    [Fact]
    public void PasswordPromptKeepsALongPasswordAndOnlyAMatchingRepeat()
    {
        // The first slot keeps the password only when it is long enough, the second keeps the
        // repeat only when it matches: "short" fails on length but still matches, giving null and
        // "short".
        Assert.Equal(["secret123", "secret123"], new User { Password = "secret123", Password1 = "secret123" }.PasswordPrompt());
        Assert.Equal(["secret123", null], new User { Password = "secret123", Password1 = "secret124" }.PasswordPrompt());
        Assert.Equal([null, "short"], new User { Password = "short", Password1 = "short" }.PasswordPrompt());
    }
}
