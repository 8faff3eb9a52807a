namespace ObleVel;

public partial class AppShell : Shell
{
	public AppShell()
	{
		InitializeComponent();

        // These names must match the GoToAsync route strings in MainPage, or navigation will fail.
        Routing.RegisterRoute(nameof(AddEditAircraft), typeof(AddEditAircraft));
        Routing.RegisterRoute(nameof(Calculations), typeof(Calculations));
        Routing.RegisterRoute(nameof(ContactUs), typeof(ContactUs));
        Routing.RegisterRoute(nameof(Account), typeof(Account));
        Routing.RegisterRoute("LogIn", typeof(LoginPage));
        Routing.RegisterRoute(nameof(Views.SignUpPage), typeof(Views.SignUpPage));
        Routing.RegisterRoute(nameof(Views.SettingsPage), typeof(Views.SettingsPage));
        Routing.RegisterRoute(nameof(Views.SIFLDetailsPage), typeof(Views.SIFLDetailsPage));
        Routing.RegisterRoute(nameof(Views.SECIncrementalCostsPage), typeof(Views.SECIncrementalCostsPage));
        Routing.RegisterRoute(nameof(Views.PurchaseSubscriptionPage), typeof(Views.PurchaseSubscriptionPage));
        Routing.RegisterRoute(nameof(Views.PurchaseSubscriptionDirectPage), typeof(Views.PurchaseSubscriptionDirectPage));

    }

    /// <summary>Shows or hides the busy indicator while a request runs; callable from any thread.</summary>
    public void ShowLoading(bool show) => MainThread.BeginInvokeOnMainThread(() => IsBusy = show);

    /// <summary>Refreshes the menu for the signed-in user: the Log In entry names who is signed in.</summary>
    public void ReloadMenuItems() => MainThread.BeginInvokeOnMainThread(() =>
        LogInMenuItem.Text = string.IsNullOrEmpty(App.LocalStorage.Email) ? "Log In" : "Log In (" + App.LocalStorage.Email + ")");

    /// <summary>A menu entry opens the route that it names over the current screen.</summary>
    async void OnMenuRouteClicked(object sender, EventArgs e) => await GoToAsync((string)((MenuItem)sender).CommandParameter);
}
