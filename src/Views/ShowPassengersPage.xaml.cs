/*
 * Binds a new ShowPassengersViewModel and runs its UpdateResults command every time the page
 * appears.
 */
using ObleVel.ViewModels;

namespace ObleVel.Views;

public partial class ShowPassengersPage : ContentPage
{
	public ShowPassengersPage()
	{
		InitializeComponent();
		BindingContext = new ShowPassengersViewModel();
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		((ShowPassengersViewModel)BindingContext).UpdateResults.Execute(null);
	}
}
