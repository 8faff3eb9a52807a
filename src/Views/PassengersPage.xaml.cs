/*
 * Binds the XAML to a fresh PassengersViewModel and publishes two fixed flight type strings.
 */
using ObleVel.ViewModels;

namespace ObleVel.Views;

public partial class PassengersPage : ContentPage
{
	public static readonly string[] FlightTypes = { "Business", "Personal" };

	public PassengersPage()
	{
		InitializeComponent();
		BindingContext = new PassengersViewModel();
	}
}
