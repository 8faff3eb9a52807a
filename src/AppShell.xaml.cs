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

    }
}
