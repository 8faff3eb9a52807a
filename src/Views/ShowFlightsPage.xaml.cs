/*
 * Binds a new ShowFlightsViewModel and runs its UpdateResults command every time the page appears.
 */
using ObleVel.ViewModels;

namespace ObleVel.Views;

public partial class ShowFlightsPage : ContentPage
{
	public ShowFlightsPage()
	{
		InitializeComponent();
		BindingContext = new ShowFlightsViewModel();
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		((ShowFlightsViewModel)BindingContext).UpdateResults.Execute(null);
	}
}
