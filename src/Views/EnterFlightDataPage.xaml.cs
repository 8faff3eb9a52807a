using ObleVel.Models;
using ObleVel.ViewModels;

namespace ObleVel.Views;

public partial class EnterFlightDataPage : ContentPage
{
	readonly EnterFlightDataViewModel viewModel = new EnterFlightDataViewModel();
	bool backFromPassengers;

	public EnterFlightDataPage()
	{
		InitializeComponent();
		BindingContext = viewModel;
		MessagingCenter.Subscribe<EnterFlightDataViewModel, InputValidationException>(this, "InputValidationFailed",
			(_, error) => MainThread.BeginInvokeOnMainThread(async () => await DisplayAlert("Flight Entry", error.Message, "OK")));
	}

	/// <summary>Loads the user's aircraft each time the page appears, but not on return from Passengers, which keeps what was entered.</summary>
	protected override async void OnAppearing()
	{
		base.OnAppearing();
		if (!backFromPassengers)
			await viewModel.LoadDataAsync();
		backFromPassengers = false;
	}

	async void OnPassengersClicked(object sender, EventArgs e)
	{
		backFromPassengers = true;
		await Navigation.PushModalAsync(new PassengersPage());
	}
}
